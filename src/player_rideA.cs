/*
 * Moves a 2D rigidbody sideways from per-player axis input each physics step, caps its horizontal
 * speed, and removes the player through end when a jump button is pressed or it hits most objects.
 * Player 1 reads unsuffixed input names; other players read names suffixed with "_" and their
 * player_name. The check flag, set by Blink until link finishes blinking, stops the button press
 * from calling end. end plays a sound, spawns an effect and a flung object, spawns Fail when no
 * "Sucsess"-tagged object exists, then destroys the player.
 */
using UnityEngine;
using System.Collections;

public class player_rideA : MonoBehaviour
{
    protected Animator animator;    //Playerのアニメーションを管理するアニメーター

    public string moji;
    public float spd;               //playerに当たえるスピード
    public float spdM;              //playerの最高速度
    public float jump;              //ジャンプ力
    public float wait;              //ジャンプの待ち時間
    private float h, v;              //横方向と縦方向

    private bool Ground;            //ジャンプ判定

    public GameObject GO;
    public bool check;
    public int blink;

    public int player_name;
    public float time;
    public float bai;
    public string tag;

    public GameObject obj;
    public GameObject S;
    public GameObject Fail;

    void Start()
    {
        //Animatorコンポーネントを取得
        animator = GetComponent<Animator>();
    }
    /// <summary>
    /// 当たり判定のあるオブジェクトに当たった時に
    /// 点滅＆当たり判定をなくす
    /// </summary>
    public void Blink()
    {
        Debug.Log("blink = ok");
        check = true;
        // Starts link by name, and check stays true until its loop finishes.
        StartCoroutine("link");
    }
    /// <summary>
    /// 点滅処理
    /// </summary>
    public IEnumerator link()
    {
        // Toggles blink*2 times, so the renderer ends in its starting state; blink 3 gives 6
        // toggles over about 0.3 seconds, and zero clears check at once.
        for (int i = 0; blink * 2 > i; i++)
        {
            renderer.enabled = !renderer.enabled;

            //指定時間待機する
            yield return new WaitForSeconds(0.05f);
        }
        check = false;
    }
    
    void Update()
    {
        if (player_name == 1)
        {
            if (Input.GetButtonDown("Jump") && !check)
            {
                end(); 
            }
        }
        else if (Input.GetButtonDown("Jump_" + player_name) && !check)
        {
            end();
        }
    }

    void FixedUpdate()
    {
        //各方向の入力
        if (player_name == 1)
        {
            h = Input.GetAxis("Horizontal");
            v = Input.GetAxis("Vertical");
        }
        else
        {
            h = Input.GetAxis("Horizontal_" + player_name);
            v = Input.GetAxis("Vertical_" + player_name);
        }

        to_Run();
    }
    /// <summary>
    /// 横方向にplayerを動かす
    /// </summary>
    void to_Run()
    {
        // Sideways force needs v of zero or more. Run then adds spd again while under its limit,
        // so one step can apply spd twice.
        if (h > 0f && v >= 0f)
        {
            rigidbody2D.AddForce(Vector2.right * spd);

            //Run関数を呼ぶ
            Run();
        }
        else if (h < 0f && v >= 0f)
        {
            rigidbody2D.AddForce(Vector2.right * -spd);

            //Run関数を呼ぶ
            Run();
        }
        else if (v < 0f)
        { 
        }

        // Ground is set here by the up arrow and cleared by any collision.
        if (!Ground)
        {
            if (Input.GetKey(KeyCode.UpArrow))
            {
                Ground = true;
            }
        }
    }

        /// <summary>
    /// 物体にplayerが当たった時の判定
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject)
        {
            //ジャンプをfalseに
            Ground = false;
        }

        // Bullets end the player, and so does anything not tagged "Player" or matching the tag
        // field.
        if (collision.gameObject.tag == "Bullet")
        {
            end();
        }

        else if (collision.gameObject.tag != "Player" && collision.gameObject.tag != tag)
        {
            end();
        }
    }
    /// <summary>
    /// 横方向の速度調整
    /// </summary>
    void Run()
    {
        if (h > 0f)
        {
            //spdMより速度が小さければ速度加算
            if (rigidbody2D.velocity.x < spdM * bai)
            {
                rigidbody2D.AddForce(Vector2.right * spd);
            }
        }//そうでなかったら
        else if (h < 0f)
        {
            if (rigidbody2D.velocity.x < spdM)
            {
                rigidbody2D.AddForce(Vector2.right * -spd);
            }
        }

        //もしX軸の速度が最高速度を超えていたら
        if (Mathf.Abs(rigidbody2D.velocity.x) >spdM)
        {
            // Keeps the sign: x velocity -8 with spdM 5 becomes -5, and y is unchanged.
            rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * spdM, rigidbody2D.velocity.y);
        }
    }
    void sit()
    {
    }
    /// <summary>
    /// 死ぬ時エフェクト
    /// </summary>
    void end()
    {
        //オーディオ再生
        SoundManager.Instance.PlaySE(1);
        //playerがなくなる時に付くエフェクトを付ける
        S = Instantiate(GO, transform.position, Quaternion.identity) as GameObject;
        // Removes the "(Clone)" suffix Unity appends to instantiated names.
        S.name = S.name.Replace("(Clone)", string.Empty);

        GameObject over = Instantiate(obj, new Vector2(transform.position.x, transform.position.y + 0.2f), Quaternion.identity) as GameObject;
        over.name = over.name.Replace("(Clone)", string.Empty);
        // The int overload excludes the upper bound, so r is 0 or 1, flinging the object left or
        // right.
        int r = Random.Range(0, 2);
        if (r == 0)
        {
            over.rigidbody2D.AddForce(Vector2.right * -75f);
            over.rigidbody2D.AddForce(Vector2.up * 50f);
        }
        else
        {
            over.rigidbody2D.AddForce(Vector2.right * 75f);
            over.rigidbody2D.AddForce(Vector2.up * 50f);
        }

        //オブジェクトを取得
        GameObject target = GameObject.FindGameObjectWithTag("Sucsess");
        Debug.Log(target);
        // Fail is spawned at the origin only when no "Sucsess"-tagged object is found.
        if (!target)
        {
            if(Fail!=null)
            {
                Instantiate(Fail, Vector3.zero, Quaternion.identity);
            }
            
        }
        

        //自分を削除する
        Destroy(this.gameObject);
    }

    void badend()
    {

    }
}
