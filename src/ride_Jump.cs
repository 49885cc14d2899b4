/*
 * Reads a vertical axis for its player, and while Ground is false a positive value plays a sound
 * and sets upward velocity; touching a Ground-tagged object clears Ground.
 */
using UnityEngine;

public class ride_Jump : MonoBehaviour
{
	public float jump;
	public bool Ground;
	public int player_name;

	// Use this for initialization
	void Start()
	{
	
	}

	void Update()
	{
		float v;
		if (player_name == 1)
		{
			v = Input.GetAxis("Vertical");
			Debug.Log("1p" + player_name);
		}
		else
		{
			// Players other than 1 read axes named Vertical_ plus their number, such as
			// Vertical_2.
			v = Input.GetAxis("Vertical_" + player_name);
		}
		if (!Ground)
			
		{
			if (v > 0.0f)
				
			{
				//ジャンプする処理
				SoundManager.Instance.PlaySE(0);
				Ground = true;
				Jump();
			}
		}
		 
	}
	void Jump()
	{
		Vector2 v = rigidbody2D.velocity;
		v.y = jump;
		rigidbody2D.velocity = v;
		
	}

	//地面についたらジャンプできるようにする処理
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag == "Ground")
		{
			
			Ground = false;
		}
		
	}
}
