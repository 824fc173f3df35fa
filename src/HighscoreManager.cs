/*
 * Highscore screen and table logic. The static CheckNewHighscore inserts the current SystemLib
 * score and time into the ten-entry lists, saves them to PlayerPrefs and records the new row in
 * newHigh. Start shows either that table, with the new row in the second font material, or only
 * the last saved score, depending on the fullstory pref. Update reports the saved score once
 * through GameCenterBinding, runs the overlay fade, and sends the next button through LoadScene to
 * the main menu.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable()]
public class HighscoreManager : MonoBehaviour {
	public GUITexture next;
	public GUIText title;
	public GUIText[] highscore;
	public GUIText score;
	public GUITexture[] header;
	private int minutes;
	private int seconds;
	private bool loadscene = false;
	public GUITexture FadeScreen;
	public AudioSource SFX;
	public Material[] fontMatt;
	/// <summary>
	/// Index of the row where the latest score was placed; Start reads it to pick that row's font
	/// material.
	/// </summary>
	static public int newHigh = -1;
	private bool scoreReported = false;
	// Use this for initialization
	
	public virtual void  Start () {
		// A value of 1 shows the ranked time and score table; any other value, including a missing
		// key read as 0, shows only the saved score.
		if(PlayerPrefs.GetInt("fullstory") == 1){
			header[0].enabled = false;
			header[1].enabled = true;
			title.text = "\t\tTime\t\t\tScore";
			for(int i = 0;i < 10;i++){
				score.enabled = false;
				minutes = SystemLib.TimeGetMinutes(SystemLib.hightime[i]);
				seconds = SystemLib.TimeGetSeconds(SystemLib.hightime[i]);
				if(i == newHigh)
					highscore[i].material = fontMatt[1];
				else
					highscore[i].material = fontMatt[0];
				// Each row is rank, time and score separated by tabs, with the time as mm:ss
				// zero-padded below 10, e.g. 1 minute 5 seconds gives "01:05".
				if(minutes == 0){
					if(seconds < 10)
						highscore[i].text = "" + (i+1) + "	00:0" + seconds + "		" + SystemLib.highscore[i];
					else
						highscore[i].text = "" + (i+1) + "	00:" + seconds + "		" + SystemLib.highscore[i];
				}else if(minutes > 0 && minutes < 10){
					if(seconds < 10)
						highscore[i].text = "" + (i+1) + "	0" + minutes + ":0" + seconds + "		" + SystemLib.highscore[i];
					else
						highscore[i].text = "" + (i+1) + "	0" + minutes + ":" + seconds + "		" + SystemLib.highscore[i];
				}else if(minutes >= 10){
					if(seconds < 10)
						highscore[i].text = "" + (i+1) + "	" + minutes + ":0" + seconds + "		" + SystemLib.highscore[i];
					else
						highscore[i].text = "" + (i+1) + "	" + minutes + ":" + seconds + "		" + SystemLib.highscore[i];
				}
			}
		}else{
			header[1].enabled = false;
			header[0].enabled = true;
			for(int i = 0;i < 10;i++){
				highscore[i].enabled = false;
			}
			score.enabled = true;
			score.text = "" + PlayerPrefs.GetInt("score");
		}
	}
	
	// Update is called once per frame
	public virtual void  Update () {
		// scoreReported makes the report happen once, on the first frame with a network connection
		// and an authenticated player.
		if(!scoreReported && Application.internetReachability != NetworkReachability.NotReachable){
			if(GameCenterBinding.isPlayerAuthenticated()){
				GameCenterBinding.reportScore(PlayerPrefs.GetInt("score"),"com.example.game.leaderboard");
				scoreReported = true;
			}
		}
		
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
		if(Input.touchCount > 0){
			for(int i = 0; i < Input.touches.Length; i++) {
				if( next.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began){
						SFX.Play();
						StartCoroutine(LoadScene("mainmenu",next));
					}
			
			}
		}else if(Input.GetMouseButtonDown(0)){
		
			if(next.HitTest(Input.mousePosition)){
					SFX.Play();
					StartCoroutine(LoadScene("mainmenu",next));
					
				}
		
		}
	   
	}
	
	/// <summary>
	/// Walks the table from the top; at each entry the carried score beats, or ties with a shorter
	/// time, the pair is swapped in and the displaced pair carried down, so lower entries shift one
	/// place and the tenth drops off. E.g. 900, 500, 300 with 600 coming in: slot 1 takes 600, then
	/// 500 and 300 each move down a slot. Afterwards SystemLib.score holds the last carried value,
	/// not the player's score.
	/// </summary>
	static public void  CheckNewHighscore ( int curTotalTime  ){
		int tmpTime;
		int tmpScr;
		var newHighSet = false;
		for(int i = 0;i < 10;i++){
			if(SystemLib.score > SystemLib.highscore[i]){
				if(!newHighSet){
					newHighSet = true;
					newHigh = i;
				}
				// The carried time is cast to int, so times that move down lose their fraction.
				tmpTime = (int)SystemLib.hightime[i];
				tmpScr = SystemLib.highscore[i];
				SystemLib.hightime[i] = curTotalTime;
				SystemLib.highscore[i] = SystemLib.score;
				curTotalTime = tmpTime;
				SystemLib.score = tmpScr;
			}else if(SystemLib.score == SystemLib.highscore[i]){
				if(curTotalTime < SystemLib.hightime[i]){
					if(!newHighSet){
						newHighSet = true;
						newHigh = i;
					}
					tmpTime = (int)SystemLib.hightime[i];
					tmpScr = SystemLib.highscore[i];
					SystemLib.hightime[i] = curTotalTime;
					SystemLib.highscore[i] = SystemLib.score;
					curTotalTime = tmpTime;
					SystemLib.score = tmpScr;
				}
			}
				
		}
		// Saves all ten entries under the keys highscore0 to highscore9 and hightime0 to
		// hightime9.
		PlayerPrefs.SetInt("highscore0",SystemLib.highscore[0]);
		PlayerPrefs.SetInt("highscore1",SystemLib.highscore[1]);
		PlayerPrefs.SetInt("highscore2",SystemLib.highscore[2]);
		PlayerPrefs.SetInt("highscore3",SystemLib.highscore[3]);
		PlayerPrefs.SetInt("highscore4",SystemLib.highscore[4]);
		PlayerPrefs.SetInt("highscore5",SystemLib.highscore[5]);
		PlayerPrefs.SetInt("highscore6",SystemLib.highscore[6]);
		PlayerPrefs.SetInt("highscore7",SystemLib.highscore[7]);
		PlayerPrefs.SetInt("highscore8",SystemLib.highscore[8]);
		PlayerPrefs.SetInt("highscore9",SystemLib.highscore[9]);
		
		PlayerPrefs.SetFloat("hightime0",SystemLib.hightime[0]);
		PlayerPrefs.SetFloat("hightime1",SystemLib.hightime[1]);
		PlayerPrefs.SetFloat("hightime2",SystemLib.hightime[2]);
		PlayerPrefs.SetFloat("hightime3",SystemLib.hightime[3]);
		PlayerPrefs.SetFloat("hightime4",SystemLib.hightime[4]);
		PlayerPrefs.SetFloat("hightime5",SystemLib.hightime[5]);
		PlayerPrefs.SetFloat("hightime6",SystemLib.hightime[6]);
		PlayerPrefs.SetFloat("hightime7",SystemLib.hightime[7]);
		PlayerPrefs.SetFloat("hightime8",SystemLib.hightime[8]);
		PlayerPrefs.SetFloat("hightime9",SystemLib.hightime[9]);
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
		// Cleared just before the switch, so the score is zero when the main menu loads.
		SystemLib.score = 0;
		Application.LoadLevel(scene);
	}
}
