/*
 * Ending screen: each frame Update fades the FadeScreen overlay out and watches the next button,
 * then the LoadScene coroutine blinks that button, sets loadscene so Update fades the overlay back
 * in, and opens the highscore scene.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable()]
public class EndingScene : MonoBehaviour {
	public GUITexture next;
	private bool loadscene;
	/// <summary>
	/// Set on the first hit, so repeated taps cannot start LoadScene twice.
	/// </summary>
	private bool nextPressed;
	
	public GUITexture FadeScreen;
	public AudioSource sound;
	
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
		// Mouse clicks are read only on frames with no active touches.
		if(Input.touchCount > 0){
			for(int i = 0; i < Input.touches.Length; i++) {
				if(Input.touches[i].phase == TouchPhase.Began){
					if(!nextPressed && next.HitTest(Input.touches[i].position)){
						nextPressed = true;
						sound.Play();
						StartCoroutine(LoadScene("highscore",next));
					}
				}
			}
		}else if(Input.GetMouseButtonDown(0)){
		
			if(!nextPressed && next.HitTest(Input.mousePosition)){
				nextPressed = true;
				sound.Play();
				StartCoroutine(LoadScene("highscore",next));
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
		// With alpha rising by deltaTime per second, one second takes the overlay from 0 to fully
		// opaque before the scene changes.
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(scene);
	}
}
