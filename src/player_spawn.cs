using UnityEngine;

public class player_spawn : MonoBehaviour {
	public GameObject pla;
	public int p;//プレイヤー出現台数指定　中央から決める
	int vs;
	// Use this for initialization
	void Start () {
		vs = PlayerPrefs.GetInt("VS", 2);
		// Spawns only if the chosen player count (default 2) is at least p. With VS=2, spawners
		// with p 1 or 2 spawn.
		if(vs >= p)
		{
			Instantiate(pla, 
                          this.gameObject.transform.position,
                          this.gameObject.transform.rotation);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
