/*
 * Spawns one rift at this object's position and rotation on start, then another each time the
 * timer reaches f seconds.
 */
using UnityEngine;
using System.Collections;

public class rift_spawn : MonoBehaviour {
	public GameObject rift;
	public float f;
	private float timer;
	public bool on;
	// Use this for initialization
	void Start () {
		
		
		Instantiate(rift, 
                         this.gameObject.transform.position,
                         this.gameObject.transform.rotation);
		
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		
		if(timer >= f)
		{
			Instantiate(rift, 
                       this.gameObject.transform.position,
                        this.gameObject.transform.rotation);
			// Resetting to zero drops any overshoot past f, so each interval can run slightly
			// longer than f.
			timer = 0;
		}
	}
	private IEnumerator WaitForJumpT () {
		on=false;
		yield return new WaitForSeconds(f);
		
		
	}

}
