/*
 * Game-over screen: Update fades the overlay out, slides the blood transform down, and handles the
 * Retry and GiveUp buttons, which set state for the next run before LoadScene blinks the button,
 * fades the overlay in and switches scene.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable()]
public class GameoverScene : MonoBehaviour {
	public GUITexture Retry;
	public GUITexture GiveUp;
	public Transform blood;
	private bool loadscene;
	
	public GUITexture FadeScreen;
	public AudioSource SFX;
	public AudioClip[] ClickSound;
	private bool setScore;
	/// <summary>
	/// Shared by both buttons, so only the first hit on either one acts.
	/// </summary>
	private bool buttonPressed;


	// Update is called once per frame
	public virtual void  Update () {
		if(!loadscene){
			if(FadeScreen.color.a > 0){
				Color fade = FadeScreen.color;
				fade.a = fade.a - Time.deltaTime;
				FadeScreen.color = fade;
			}
		}
		else{
			if(FadeScreen.color.a < 1){
				Color fade = FadeScreen.color;
				fade.a = fade.a + Time.deltaTime;
				FadeScreen.color = fade;
			}
		}
		
		// Moves down half a unit per second and stops once y is at or below 1.3.
		if(blood.position.y > 1.3f){
			Vector3 bloodPosition = blood.position;
			bloodPosition.y -= Time.deltaTime/2;
			blood.position = bloodPosition;
		}
		
		if(Input.touchCount > 0){
			for(int i = 0; i < Input.touches.Length; i++) {
				if(Input.touches[i].phase == TouchPhase.Began){
					if(!buttonPressed && Retry.HitTest(Input.touches[i].position)){
						buttonPressed = true;
						SFX.clip = ClickSound[0];
						SFX.Play();

						// The retry cost is taken once: 5000 off the score with a floor of zero,
						// e.g. 7200 becomes 2200 and 3000 becomes 0, then saved under "score".
						if(!setScore){
							if(SystemLib.score > 5000){ 
								SystemLib.score -= 5000;
							}
							else{           
								SystemLib.score = 0;
							}
							PlayerPrefs.SetInt("score",SystemLib.score);
							setScore = true;
						}
						
						// Reloads the current level's scene by name, e.g. Level 2 gives
						// "gameplay2".
						StartCoroutine(LoadScene("gameplay"+SystemLib.Level,Retry));
				}
				if(!buttonPressed && GiveUp.HitTest(Input.touches[i].position)){
						buttonPressed = true;
						SFX.clip = ClickSound[1];
						SFX.Play();
						
						// Giving up clears the saved upgrade and resume keys, saves the final
						// score and resets SystemLib before the highscore scene loads.
						PlayerPrefs.DeleteKey("HealLevel");
						PlayerPrefs.DeleteKey("SummonSlow");
						PlayerPrefs.DeleteKey("SummonFreeze");
						PlayerPrefs.DeleteKey("ChargeSpell");
						PlayerPrefs.DeleteKey("Barrier");
						PlayerPrefs.DeleteKey("Resume");
						PlayerPrefs.SetInt("score",SystemLib.score);
						SystemLib.reset();
						StartCoroutine(LoadScene("highscore",GiveUp));
					}
				}
			}
		}else if(Input.GetMouseButtonDown(0)){
		
			// The mouse path only plays the click and switches scene; it changes no score and no
			// saved keys.
			if(!buttonPressed && Retry.HitTest(Input.mousePosition)){
				buttonPressed = true;
				SFX.clip = ClickSound[0];
				SFX.Play();

				StartCoroutine(LoadScene("loaddata",Retry));
			}
			if(!buttonPressed && GiveUp.HitTest(Input.mousePosition)){
				buttonPressed = true;
				SFX.clip = ClickSound[1];
				SFX.Play();

				StartCoroutine(LoadScene("highscore",GiveUp));
			}
		}
	   
	}
	public virtual IEnumerator  LoadScene ( string scene ,   GUITexture button  )   {
		var color = button.color;
		color.a = 0.2f;
		button.color = color;
		yield return new WaitForSeconds(0.1f);
		color.a = 0.5f;
		button.color = color;
		yield return new WaitForSeconds(0.1f);
		color.a = 0.2f;
		button.color = color;
		yield return new WaitForSeconds(0.1f);
		color.a = 0.5f;
		button.color = color;
		loadscene = true;
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(scene);
	}
}
