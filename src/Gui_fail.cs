/*
 * Stops the background music and shows a two-choice prompt. After 0.3 seconds, vertical input
 * moves an "r" marker between two texts, and Jump either reloads the current level, counting a
 * retry, or returns to the menu after a 0.5-second wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Gui_fail : MonoBehaviour {

	public int num;
	public Text msgText;
	public Text msgText2;
	float h = 0;
	float v = 0;

	/// <summary>
	/// True while the upper choice (msgText2) is marked; it starts false, so Jump before any
	/// vertical input picks the menu.
	/// </summary>
	public bool next;
	public bool on = true;

	// Use this for initialization
	void Start () {
		StartCoroutine("WaitForJumpT");
		SoundManager.Instance.StopBGM();
	}

	private IEnumerator WaitForJumpT(){
		yield return new WaitForSeconds(0.3f);
		on = false;
	}

	// Update is called once per frame
	void Update () {

		if(on == false){

			h = Input.GetAxis ("Horizontal");
			v = Input.GetAxis ("Vertical");

			if (v>0 && h>=0) 
			{
				msgText2.text = "r";
				msgText.text = string.Empty;
				next = true;

			}else if(v<0 && h>=0){
				msgText.text = "r";
				msgText2.text = string.Empty;
				next = false;
			}else if (Input.GetButtonDown("Jump")){
				if(next){
					// The retry count starts at 0 when the key is absent.
					int i = PlayerPrefs.GetInt("retry", 0);
					PlayerPrefs.SetInt("retry", i + 1);
					SoundManager.Instance.PlaySE(2);
					StartCoroutine("Sample");
				}
				else{
					SoundManager.Instance.PlaySE(3);
					StartCoroutine("Sample2");
				}
			}
		}
	}

	private IEnumerator Sample(){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(Application.loadedLevel);
	}
	private IEnumerator Sample2(){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("menu");
	}
}
