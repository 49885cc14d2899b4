/*
 * Fades the attached sprite in from transparent to opaque, waits, then loads the scene named by
 * start.
 */
using UnityEngine;
using System.Collections;

public class Surf_rogo : MonoBehaviour {
	SpriteRenderer renderer;
	public string start = "title";
	// Use this for initialization
	void Start () {
		
		renderer = this.gameObject.GetComponent<SpriteRenderer>();
		
		go();
	}
	
	public void go () {
		Debug.Log ("rogo2");
		StartCoroutine("kettei");
		
	}
	
	private IEnumerator kettei () {
	
		// Eleven steps raise alpha from 0.0 to 1.0 in 0.1 increments, taking about 0.44 seconds in
		// all.
		for(float i = 0; i < 11; i++)
		{
			float s = i*0.1f;
			renderer.color = new Color(1, 1, 1, s);
			Debug.Log (""+s+" rogo4 "+i);
			yield return new WaitForSeconds(0.04f);
		}
		yield return new WaitForSeconds(1.5f);
		
		Application.LoadLevel(start);
	}
}
