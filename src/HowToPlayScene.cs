/*
 * How-to-play screen: Awake stretches the background to the screen, and Update fades the overlay
 * and, depending on SystemLib.HowToPlay, hides one of two buttons and sends the other through
 * LoadScene, which blinks it, fades the overlay in and switches scene.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable()]
public class HowToPlayScene : MonoBehaviour {
	public GUITexture play;
	public GUITexture back;
	private bool loadscene;
	public GUITexture FadeScreen;
	public AudioSource sound;
	private float timing;
	public GUITexture BG;
	private float ratioX;
	private float ratioY;
	
	/// <summary>
	/// Scales the background inset from a 1024 by 768 layout separately on each axis, e.g. on 2048
	/// by 1536 every value doubles.
	/// </summary>
	public virtual void  Awake () {
		ratioX = Screen.width/1024.0f;
		ratioY = Screen.height/768.0f;
		Rect inset = BG.pixelInset;
		inset.x = inset.x*ratioX;
		inset.y = inset.y*ratioY;
		inset.width = inset.width*ratioX;
		inset.height = inset.height*ratioY;
		BG.pixelInset = inset;
	}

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
		
		// When HowToPlay is set, play is hidden and back returns to the main menu; otherwise back
		// is hidden and play opens gameplay1.
		if(SystemLib.HowToPlay){
			play.enabled = false;
			if(Input.touchCount > 0){
			for(int i = 0; i < Input.touches.Length; i++) {
					if(Input.touches[i].phase == TouchPhase.Began){
						if(back.HitTest(Input.touches[i].position)){
							sound.Play();
							StartCoroutine(LoadScene("mainmenu",back));
						}
					}
				}
			}
			else if(Input.GetMouseButtonDown(0)){
				if(back.HitTest(Input.mousePosition)){
					sound.Play();
					StartCoroutine(LoadScene("mainmenu",back));
				}
			
			}
		}else{
			back.enabled = false;
			if(Input.touchCount > 0){
			for(int i = 0; i < Input.touches.Length; i++) {
					if(Input.touches[i].phase == TouchPhase.Began){
						if(play.HitTest(Input.touches[i].position)){
							sound.Play();
							StartCoroutine(LoadScene("gameplay1",play));
						}
					}
				}
			}
			else if(Input.GetMouseButtonDown(0)){
				if(play.HitTest(Input.mousePosition)){
					sound.Play();
					StartCoroutine(LoadScene("gameplay1",play));
				}
			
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
		// With the overlay rising by deltaTime per second, the one-second wait lets it reach full
		// opacity before the scene changes.
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(scene);
	}
}
