/*
 * Runs the same two-choice prompt without touching the music. After 0.3 seconds, vertical input
 * moves an "r" marker between two texts, and Jump either loads the next numbered stage or the
 * menu, each after a 0.5-second wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class gui_su : MonoBehaviour {

	public int num;
	public Text msgText;
	public Text msgText2;
	float h = 0;
	float v = 0;

	public bool next;
	public int i;
	public bool on = true;

	// Use this for initialization
	void Start () {
		StartCoroutine("WaitForJumpT");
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
				
					Debug.Log("next");
					// Reads the stage number from the level name's seventh character on, e.g.
					// "Stage_3" gives 3; a missing or non-numeric rest throws.
					i = int.Parse(Application.loadedLevelName.Substring(6));
					Debug.Log("stage_"+i);

					SoundManager.Instance.PlaySE(2);

					StartCoroutine("Sample");
					
				}
				else{
					
					StartCoroutine("Sample2");
				}
			}
		}
	}
	
	private IEnumerator Sample(){
		yield return new WaitForSeconds(0.5f);
		// ++i raises the stored number before the name is built, so stage 3 loads "Stage_4".
		Application.LoadLevel("Stage_"+(++i));
	}
	
	private IEnumerator Sample2(){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("menu");
	}
}
