/*
 * In-game HUD: Start shows or hides the skill icons and charge UI from the upgrade flags in
 * SystemLib and starts the play clock, then Update writes the zero-padded score and the elapsed
 * time each frame, storing that time back in SystemLib.playTime.
 */
using System;
using UnityEngine;

[Serializable()]
public class GUIManagers : MonoBehaviour {
	/// <summary>
	/// Needs at least six entries: 0 to 2 follow HealLevel, 3 and 4 the two summons, 5 the barrier.
	/// </summary>
	public GameObject[] Skill;
	public GameObject ChargeUI;
	public GUIText score;
	public GUIText time;
	private float startTime;
	private int minutes;
	private int seconds;
	// Use this for initialization
	public virtual void  Start () {
		// HealLevel 1 to 3 turns on that many heal icons; any other value leaves slots 0 to 2 as
		// they were set in the scene.
		if(SystemLib.HealLevel == 1){
			Skill[0].active = true;
			Skill[1].active = false;
			Skill[2].active = false;
		}
		if(SystemLib.HealLevel == 2){
			Skill[0].active = true;
			Skill[1].active = true;
			Skill[2].active = false;
		}
		if(SystemLib.HealLevel == 3){
			Skill[0].active = true;
			Skill[1].active = true;
			Skill[2].active = true;
		}
		
		if(SystemLib.Summon1)
			Skill[3].active = true;
		else
			Skill[3].active = false;
		
		if(SystemLib.Summon2)
			Skill[4].active = true;
		else
			Skill[4].active = false;
		
		if(SystemLib.Charge)
			ChargeUI.SetActiveRecursively(true);
		else
			ChargeUI.SetActiveRecursively(false);
			
		if(SystemLib.Barrier)
			Skill[5].active = true;	
		else
			Skill[5].active = false;
		
		SystemLib.playTime = 0;
		startTime = Time.time;
	}
	
	// Update is called once per frame
	public virtual void  Update () {
		// Pads to six digits, e.g. 42 becomes "000042"; negatives show "000000" and anything from
		// 1000000 up is capped at "999999".
		if(SystemLib.score < 0)
			score.text = "000000";
		else if(SystemLib.score < 10 && SystemLib.score >= 0)
			score.text = "00000" + SystemLib.score;
		else if(SystemLib.score < 100 && SystemLib.score >= 10)
			score.text = "0000" + SystemLib.score;
		else if(SystemLib.score < 1000 && SystemLib.score >= 100)
			score.text = "000" + SystemLib.score;
		else if(SystemLib.score < 10000 && SystemLib.score >= 1000)
			score.text = "00" + SystemLib.score;
		else if(SystemLib.score < 100000 && SystemLib.score >= 10000)
			score.text = "0" + SystemLib.score;
		else if(SystemLib.score < 1000000 && SystemLib.score >= 100000)
			score.text = "" + SystemLib.score;
		else if(SystemLib.score >= 1000000)
			score.text = "999999";
			
		SystemLib.playTime = Time.time - startTime;
		minutes = SystemLib.TimeGetMinutes(SystemLib.playTime);
		seconds = SystemLib.TimeGetSeconds(SystemLib.playTime);
		// Minutes and seconds get a leading zero below 10, e.g. 1 and 5 give "01:05"; from 10
		// minutes up the minutes are printed as they are.
		if(minutes == 0){
			if(seconds < 10)
				time.text = "00:0" + seconds;
			else
				time.text = "00:" + seconds;
		}else if(minutes > 0 && minutes < 10){
			if(seconds < 10)
				time.text = "0" + minutes + ":0" + seconds;
			else
				time.text = "0" + minutes + ":" + seconds;
		}else if(minutes >= 10){
			if(seconds < 10)
				time.text = "" + minutes + ":0" + seconds;
			else
				time.text = "" + minutes + ":" + seconds;
		}
	}
}
