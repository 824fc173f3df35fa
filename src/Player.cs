/*
 * Turns touch gestures into camera aiming, spell casts, summons, camp heals and barriers, and runs
 * the per-frame cooldown display and end-of-level flow. The FingerGestures callbacks registered in
 * OnEnable write shared flags (selectedCamp, isZoom, isCharge, ChargeCount, the can* and
 * selectedFrom* pairs) and move the crosshair. Update reads those flags to tick cooldowns, animate
 * the zoom, drift the crosshair and size the charge bar, and LateUpdate then clamps the crosshair
 * and caps the charge. Heal and barrier take two touches: finger-down on the icon selects it, and
 * a later tap on a camp applies it and starts its cooldown.
 */
using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
public  class Player : MonoBehaviour 
{
	/// <summary>
	/// Longest press, in seconds, that OnFingerUp still treats as a tap; longer presses skip
	/// button, summon, spell and camp handling.
	/// </summary>
	private	 readonly float clickTime = 0.15f;
	public	 Transform LookTarget;
	/// <summary>
	/// Crosshair shown while not zoomed; drags move it, and spells fire through its centre.
	/// </summary>
	public	 GUITexture target;
	/// <summary>
	/// Crosshair shown only while zoomed; it is re-centred on screen when a zoom-in finishes and
	/// during a zoom-out.
	/// </summary>
	public	 GUITexture target2;
	public	float rotateSpeed = 10f;
	public	 Transform people;		//respawn
	public	 Transform peopleRespawn;	//respawn
	/// <summary>
	/// Screen size is captured once in Awake and used by all the centring and clamping maths.
	/// </summary>
	private	 float widthScreen;
	private	 float heightScreen;
	/// <summary>
	/// Crosshair sizes are read from the inspector insets in Start; half of each converts between
	/// the inset corner and the crosshair centre.
	/// </summary>
	private	 float target_width;
	private	 float target_height;
	private	 float target2_width;
	private	 float target2_height;
	/// <summary>
	/// Resting corner of the crosshair; the idle drift in Update adds 0 to 8 pixels to it, and
	/// drags replace it.
	/// </summary>
	private	 float target_x;
	private	 float target_y;
	/// <summary>
	/// Spell ray; OnFingerUp rebuilds it before each normal cast, while a charged release with a
	/// camp selected reuses whatever was stored last.
	/// </summary>
	private	 Ray ray;
	/// <summary>
	/// Ray from the latest pinch-in or zoomed drag, drawn in Update for debugging.
	/// </summary>
	private	 Ray targetRay;
	private	 Vector3 baseTarget = new Vector3(0, 45, 45);
	private	 Quaternion baseRotate;
	/// <summary>
	/// World point the camera turns toward while zoomed; set by pinch-in and by accepted zoomed
	/// drags.
	/// </summary>
	private	 Vector3 lookTarget;
	/// <summary>
	/// zoomIn and zoomOut are one-shot animation flags that Update clears when the field of view
	/// reaches its limit; isZoom is the lasting zoom state that routes drags, taps and crosshair
	/// display.
	/// </summary>
	private	 bool zoomIn = false;
	private	 bool zoomOut = false;
	private	 bool isZoom = false;
	/// <summary>
	/// True during a drag; stops the idle crosshair drift so the crosshair follows the finger
	/// exactly.
	/// </summary>
	private	 bool isMove = false;
	//skill cooldown text
	public	 GUIText cooldownHeal1;
	public	 GUIText cooldownHeal2;
	public	 GUIText cooldownHeal3;
	public	 GUIText cooldownSkill1;
	public	 GUIText cooldownSkill2;
	public	 GUIText cooldownSkill3;
	//skill pic
	public	 GUITexture Heal1;
	public	 GUITexture Heal2;
	public	 GUITexture Heal3;
	public	 GUITexture Skill1;
	public	 GUITexture Skill2;
	public	 GUITexture Skill3;
	//summon
	public	 GameObject Summon1;
	public	 GameObject Summon2;
	/// <summary>
	/// False from a summon's cast until its summonCooldown seconds have passed.
	/// </summary>
	private	 bool canSummon1 = true;
	private	 bool canSummon2 = true;
	public	 float summonCooldown1 = 60;
	public	 float summonCooldown2 = 60;
	public	 float summonLifeTime1 = 30;
	public	 float summonLifeTime2 = 30;
	/// <summary>
	/// Cast time of each summon, used to time out the summoned object after its summonLifeTime.
	/// </summary>
	private	 float SummonTime1;
	private	 float SummonTime2;
	//barrier
	private	 bool canBarrier = true;
	private	 readonly float barrierCooldown = 30;
	//camp
	private	 bool canHeal1 = true;
	private	 bool canHeal2 = true;
	private	 bool canHeal3 = true;
	/// <summary>
	/// Set on finger-down over a heal or barrier icon and cleared once a camp is tapped; while set,
	/// the matching cooldown neither counts nor shows, because its start time is written only when
	/// the camp is chosen.
	/// </summary>
	private	 bool selectedFromHeal1 = false;
	private	 bool selectedFromHeal2 = false;
	private	 bool selectedFromHeal3 = false;
	private	 bool selectedFromBarrier = false;
	public	 float healCooldown = 10;
	/// <summary>
	/// True between picking a heal or barrier icon and tapping a camp; it hides both crosshairs,
	/// blocks spells, pinch zoom and charge growth, and routes the next tap to camp picking.
	/// </summary>
	private	 bool selectedCamp = false;
	//move
	private	 float LastMoveTime;		//for camera shake time count
	private	 float ReleaseTime;
	//charge	
	public	 GUITexture ChargeUI;
	public	 GUITexture ChargeUI2;
	public	 GUITexture ChargeFrame;
	/// <summary>
	/// Charge units gained per second of holding still; 100 units is a full charge, so filling
	/// takes 0.2 s once charging starts.
	/// </summary>
	private	 readonly int chargeSpeed = 500;
	private	bool isCharge = false;
	/// <summary>
	/// Ranges 0 to 100 while charging, and is -10 after a diagonal drag cancels it; OnFingerUp
	/// fires the charged spell when it is at least 100.
	/// </summary>
	private	 float ChargeCount = 0;
	/// <summary>
	/// Full-size bar rectangle captured in Start; the live bar width is scaled from it each frame.
	/// </summary>
	private	 Rect ChargeUIRect;
	//effect
	public	Transform[] SpellEffect;
	public	Transform[] SummonEffect;
	public	 Transform ChargeCollision;
	//gamedata
	private	 bool isEndGame;
	/// <summary>
	/// Seconds since an end condition first held; drives the fade timing and the scene change.
	/// </summary>
	private	 float dampEndGameTime;
	public	 GUITexture FadeScreen;
	public	 GameObject[] PopUp;
	public	 GUITexture TXT_win;
	public	 Texture2D[] win_lose;
	public	 Transform bg_win;

	public	 AudioSource BGM;
	public	 AudioSource SoundEnd;
	public	 AudioClip[] sound_win_lose;
	/// <summary>
	/// Ensures the end background, music stop and end sound happen once per scene.
	/// </summary>
	private bool havePlayEnd = false;

	//sound
	public	 AudioSource SoundAtk;		//use to input sound to object from script 
	public	AudioClip[] clip;
	//check point
	public	 GameObject[] camp;
	public	 Renderer[] marking;
	//effect
	public	 Transform barrierEffect;
	public	 Transform summonTimeOutEffect;
	//pause
	public	 GUITexture pause_button;
	public	 GUITexture pause_resume;
	public	 GUITexture pause_back2menu;
	public	 GameObject pause_GUI;

	public	 AudioSource SFX;

	//hide GUI
	public	 GUITexture[] aaaaa;
	public	 GUIText[] bbbbb;

	/// <summary>
	/// Subscribes to the static FingerGestures events; OnDisable removes the same six handlers, so
	/// a disabled or destroyed player receives no more touches.
	/// </summary>
	public	void 	 OnEnable()
	{
		FingerGestures.OnFingerDown+= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp+= FingerGestures_OnFingerUp;
		FingerGestures.OnFingerStationary+= FingerGestures_OnFingerStationary;
		FingerGestures.OnPinchMove+= FingerGestures_OnPinchMove;
		FingerGestures.OnFingerDragMove+= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd+= FingerGestures_OnFingerDragEnd;

	}

	public	void 	 OnDisable()
	{
		FingerGestures.OnFingerDown-= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp-= FingerGestures_OnFingerUp;
		FingerGestures.OnFingerStationary-= FingerGestures_OnFingerStationary;
		FingerGestures.OnPinchMove-= FingerGestures_OnPinchMove;
		FingerGestures.OnFingerDragMove-= FingerGestures_OnFingerDragMove;
		FingerGestures.OnFingerDragEnd-= FingerGestures_OnFingerDragEnd;

	}	

	public	void 	 Awake() 
	{
		dampEndGameTime = 0;
		LastMoveTime = Time.time;
		ReleaseTime = Time.time;
		widthScreen = Screen.width;
		heightScreen = Screen.height;
		// Only the first true SystemLib.PopUp flag in this order spawns its PopUp prefab, so at
		// most one popup appears per scene load.
		if(SystemLib.PopUpHeal)
			Instantiate (PopUp[0], new Vector3(0.5f,0.55f,11), Quaternion.identity);
		else if(SystemLib.PopUpSummon1)
			Instantiate (PopUp[1], new Vector3(0.5f,0.55f,11), Quaternion.identity);
		else if(SystemLib.PopUpSummon2)
			Instantiate (PopUp[2], new Vector3(0.5f,0.55f,11), Quaternion.identity);
		else if(SystemLib.PopUpCharge)
			Instantiate (PopUp[3], new Vector3(0.5f,0.55f,11), Quaternion.identity);
		else if(SystemLib.PopUpBarrier)
			Instantiate (PopUp[4], new Vector3(0.5f,0.55f,11), Quaternion.identity);
	}

	// Use this for initialization
	public	void 	 Start() 
	{
		//GUITexture
		target_width = target.pixelInset.width;
		target_height = target.pixelInset.height;
		target2_width = target2.pixelInset.width;
		target2_height = target2.pixelInset.height;
		isEndGame = false;
		//Ray
		ray = new Ray(transform.position, transform.forward);
		//set GUITexture
		var x = widthScreen/2 - target_width/2;
		target.pixelInset = new Rect(x, target.pixelInset.y, target.pixelInset.width, target.pixelInset.height);
		var y = heightScreen/2 - target_height/2;
		target.pixelInset = new Rect(target.pixelInset.x, y, target.pixelInset.width, target.pixelInset.height);
		// The centred corner becomes the first drift base.
		target_x = target.pixelInset.x;
		target_y = target.pixelInset.y ;
		x = widthScreen/2 - target2_width/2;
		target2.pixelInset = new Rect(x, target2.pixelInset.y, target2.pixelInset.width, target2.pixelInset.height);
		y = heightScreen/2 - target2_height/2;
		target2.pixelInset = new Rect(target2.pixelInset.x, y, target2.pixelInset.width, target2.pixelInset.height); 
		ChargeCount = 0;
		// Must be captured before Update starts resizing the bar.
		ChargeUIRect = ChargeUI.pixelInset;
		
		// Summons stay inactive until cast in OnFingerUp.
		Summon1.SetActiveRecursively(false);
		Summon2.SetActiveRecursively(false);
		//LevelUp ---------------------
		if(SystemLib.HealLevel == 1)
		{
			// HealLevel 1 shows only the first heal icon, 2 shows two, and any other value falls
			// to the else and shows all three.
			Heal1.enabled = true;
			Heal2.enabled = false;
			Heal3.enabled = false;
		}
		else if(SystemLib.HealLevel == 2)
		{
			Heal1.enabled = true;
			Heal2.enabled = true;
			Heal3.enabled = false;
		}
		else
		{
			Heal1.enabled = true;
			Heal2.enabled = true;
			Heal3.enabled = true;
		}
		// Summon and charge controls appear only when SystemLib marks them unlocked.
		if(SystemLib.Summon1)
			Skill1.enabled = true;
		else
			Skill1.enabled = false;
		if(SystemLib.Summon2)
			Skill2.enabled = true;
		else
			Skill2.enabled = false;
		if(SystemLib.Charge){
			ChargeUI.enabled = true;
			ChargeUI2.enabled = true;
			ChargeFrame.enabled = true;
		}
		else{
			ChargeUI.enabled = false;
			ChargeUI2.enabled = false;
			ChargeFrame.enabled = false;
		}
		
		// While any Balloon-tagged object exists, time is frozen and most of the HUD is hidden,
		// and SystemLib.startGame makes OnFingerUp ignore play taps. Update restores the HUD and
		// clears startGame on the first frame with no Balloon left.
		if(GameObject.FindGameObjectsWithTag("Balloon").Length>0)
		{
			Time.timeScale = 0;
			aaaaa[0].enabled = false;
			aaaaa[1].enabled = false;
			aaaaa[2].enabled = false;
			aaaaa[3].enabled = false;
			bbbbb[0].enabled = false;
			bbbbb[1].enabled = false;
			bbbbb[2].enabled = false;
			pause_button.enabled = false;
			target.enabled = false;
			SystemLib.startGame = true;
		}
		
	}
	
	// Update is called once per frame
	public	void 	 Update () 
	{
		// Runs every frame, so once no Balloon remains the HUD is forced back on each frame.
		if(GameObject.FindGameObjectsWithTag("Balloon").Length==0)
		{
			aaaaa[0].enabled = true;
			aaaaa[1].enabled = true;
			aaaaa[2].enabled = true;
			aaaaa[3].enabled = true;
			bbbbb[0].enabled = true;
			bbbbb[1].enabled = true;
			bbbbb[2].enabled = true;
			pause_button.enabled = true;
			target.enabled = true;
			SystemLib.startGame = false;
		}

		if(!SystemLib.isPause)
		{
			// Camp markers show on camps not tagged CompletedCamp while at least one unlocked heal
			// is ready; each case checks only the heals its level unlocks. A HealLevel outside 1
			// to 3 matches no case and leaves the markers as they are.
			switch(SystemLib.HealLevel)
			{
				case 1:
					if(canHeal1)
					{
						if(camp[0].tag=="CompletedCamp")
							marking[0].enabled = false;
						else
							marking[0].enabled = true;
						if(camp[1].tag=="CompletedCamp")
							marking[1].enabled = false;
						else
							marking[1].enabled = true;
						if(camp[2].tag=="CompletedCamp")
							marking[2].enabled = false;
						else
							marking[2].enabled = true;
					}
					else
					{
						marking[0].enabled = false;
						marking[1].enabled = false;
						marking[2].enabled = false;
					}
					
					break;
				case 2:
					if(canHeal1 || canHeal2)
					{
						if(camp[0].tag=="CompletedCamp")
							marking[0].enabled = false;
						else
							marking[0].enabled = true;
						if(camp[1].tag=="CompletedCamp")
							marking[1].enabled = false;
						else
							marking[1].enabled = true;
						if(camp[2].tag=="CompletedCamp")
							marking[2].enabled = false;
						else
							marking[2].enabled = true;
					}
					else
					{
						marking[0].enabled = false;
						marking[1].enabled = false;
						marking[2].enabled = false;
					}
					break;
				case 3:
					if(canHeal1 || canHeal2 || canHeal3)
					{
						if(camp[0].tag=="CompletedCamp")
							marking[0].enabled = false;
						else
							marking[0].enabled = true;
						if(camp[1].tag=="CompletedCamp")
							marking[1].enabled = false;
						else
							marking[1].enabled = true;
						if(camp[2].tag=="CompletedCamp")
							marking[2].enabled = false;
						else
							marking[2].enabled = true;
					}
					else
					{
						marking[0].enabled = false;
						marking[1].enabled = false;
						marking[2].enabled = false;
					}
					break;
			}
		//debug
		Debug.DrawRay(ray.origin, ray.direction*1000, Color.yellow);  
		Debug.DrawRay(targetRay.origin,targetRay.direction*1000,Color.red);
		
		//cooldown
		if(!canHeal1 && !selectedFromHeal1)
		{
			// Remaining seconds, floored: with healCooldown 10 and 3.4 s since the heal was
			// placed, 10 - 3.4 = 6.6 shows 6. Once more than healCooldown seconds pass, the icon
			// returns to full alpha and the text hides.
			cooldownHeal1.text = ""+Mathf.FloorToInt((healCooldown-(Time.time-SystemLib.CooldownTimeHeal1)));
			if (Time.time-SystemLib.CooldownTimeHeal1 > healCooldown) 
			{
				canHeal1 = true;
				var tempColor1 = Heal1.color;
				tempColor1.a = 1;
				Heal1.color = tempColor1;
				cooldownHeal1.enabled = false;
			}
		}		
		if(!canHeal2 && !selectedFromHeal2)
		{
			cooldownHeal2.text = ""+Mathf.FloorToInt((healCooldown-(Time.time-SystemLib.CooldownTimeHeal2)));
			if (Time.time-SystemLib.CooldownTimeHeal2 > healCooldown) 
			{
				canHeal2 = true;
				var tempColor2= Heal2.color;
				tempColor2.a = 1;
				Heal2.color = tempColor2;
				cooldownHeal2.enabled = false;
			}
		}
		if(!canHeal3 && !selectedFromHeal3)
		{
			cooldownHeal3.text = ""+Mathf.FloorToInt((healCooldown-(Time.time-SystemLib.CooldownTimeHeal3)));
			if (Time.time-SystemLib.CooldownTimeHeal3 > healCooldown) 
			{
				canHeal3 = true;
				var tempColor3= Heal3.color;
				tempColor3.a = 1;
				Heal3.color = tempColor3;
				cooldownHeal3.enabled = false;
			}
		}
		// Same countdown for the barrier, using the fixed 30 s barrierCooldown and the Skill3
		// icon.
		if(!canBarrier && !selectedFromBarrier)
		{
			cooldownSkill3.text = ""+Mathf.FloorToInt((barrierCooldown-(Time.time-SystemLib.CooldownTimeBarrier)));
			if (Time.time-SystemLib.CooldownTimeBarrier > barrierCooldown) 
			{
				canBarrier = true;
				var tempColor5= Skill3.color;
				tempColor5.a = 1;
				Skill3.color = tempColor5;
				cooldownSkill3.enabled = false;
			}
		}
		// Summons have no selection step, so their cooldown starts at the cast. The lifetime check
		// sits inside this block, so it runs only while the summon is still cooling down; with the
		// default 30 s lifetime and 60 s cooldown, the object is switched off with a timeout
		// effect at 30 s.
		if(!canSummon1)
		{
			cooldownSkill1.text = ""+Mathf.FloorToInt((summonCooldown1-(Time.time-SystemLib.CooldownTimeSummon1)));
			if (Time.time-SystemLib.CooldownTimeSummon1 > summonCooldown1) 
			{
				canSummon1 = true;
				var tempColor6= Skill1.color;
				tempColor6.a = 1;
				Skill1.color = tempColor6;
				cooldownSkill1.enabled = false;
				
			}
			if ((Time.time-SummonTime1 > summonLifeTime1) && Summon1.active)
			{
				Instantiate (summonTimeOutEffect, Summon1.transform.position, Quaternion.identity);
				Summon1.SetActiveRecursively(false);
			}
		}
		if(!canSummon2)
		{
			cooldownSkill2.text = ""+Mathf.FloorToInt((summonCooldown2-(Time.time-SystemLib.CooldownTimeSummon2)));
			if (Time.time-SystemLib.CooldownTimeSummon2 > summonCooldown2) 
			{
				canSummon2 = true;
				var tempColor7= Skill2.color;
				tempColor7.a = 1;
				Skill2.color = tempColor7;
				cooldownSkill2.enabled = false;
			}
			if ((Time.time-SummonTime2 > summonLifeTime2) && Summon2.active)
			{
				Instantiate (summonTimeOutEffect, Summon2.transform.position, Quaternion.identity);
				Summon2.SetActiveRecursively(false);
			}
		}
		//setting guitexture postion (zoom or not)
		if (zoomIn) {
			if (Camera.main.fieldOfView > 20 ) 
			{
				Camera.main.fieldOfView -= Time.deltaTime*200;
			}
			else {
				var x = widthScreen/2 - target2_width/2;
				target2.pixelInset = new Rect(x, target2.pixelInset.y, target2.pixelInset.width, target2.pixelInset.height);
				var y = heightScreen/2 - target2_height/2;
				target2.pixelInset = new Rect(target2.pixelInset.x, y, target2.pixelInset.width, target2.pixelInset.height);
				zoomIn = false;
			}
		}
		else if(zoomOut) {
			// Zoom-out turns the camera back toward pitch 20, yaw 0 and widens the view to 60; the
			// flag clears only once the field of view has reached 60 and the yaw reads exactly 0.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(20,0,0), Time.deltaTime*10);
			if (Camera.main.fieldOfView < 60 ) 
			{
				var x1 = widthScreen/2 - target2_width/2;
				target2.pixelInset = new Rect(x1, target2.pixelInset.y, target2.pixelInset.width, target2.pixelInset.height);
				var y1 = heightScreen/2 - target2_height/2;
				target2.pixelInset = new Rect(target2.pixelInset.x, y1, target2.pixelInset.width, target2.pixelInset.height);
				Camera.main.fieldOfView +=Time.deltaTime*200;
			}
			else {
				if(transform.eulerAngles.y == 0)
					zoomOut = false;
			}
		}
		
		//the place to look
		LookTarget.LookAt(lookTarget);
		//Check Selected Camp --------------
		if(selectedCamp){
			target.enabled = false;
			target2.enabled = false;
		}
		else{//---------------
			if(isZoom)
			{
				// While zoomed, the camera eases toward LookTarget, which Update points at
				// lookTarget every frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, LookTarget.rotation, Time.deltaTime*5);
				target.enabled = false;
				target2.enabled = true;
			}
			else
			{
				// Caps any overshoot from the zoom-out step, which can pass 60 by one frame's
				// increment.
				if(Camera.main.fieldOfView > 60)
					Camera.main.fieldOfView = 60;
				if(GameObject.FindGameObjectsWithTag("Balloon").Length==0)
					target.enabled = true;
				target2.enabled = false;
				if(!isMove)
				{
					// Idle drift: PingPong keeps each offset between 0 and 8 pixels. 1.5 s after a
					// drag ends, the x offset is PingPong(10.5, 8) = 5.5 and the y offset is
					// PingPong(7.5, 8) = 7.5. Because the timer restarts from ReleaseTime, the
					// crosshair sits on its base when a drag ends.
					LastMoveTime = Time.time - ReleaseTime;
					var x = target_x + Mathf.PingPong (LastMoveTime*7, 8);
					target.pixelInset = new Rect(x, target.pixelInset.y, target.pixelInset.width, target.pixelInset.height);
					var y = target_y + Mathf.PingPong (LastMoveTime*5, 8);
					target.pixelInset = new Rect(target.pixelInset.x, y, target.pixelInset.width, target.pixelInset.height);
				}
			}
			if(isCharge){
				// Bar width grows linearly: ChargeCount 50 on a 200-pixel bar gives 100 pixels.
				// The bar is only resized while no camp is selected.
				ChargeUI.pixelInset = new Rect(ChargeUIRect.x, ChargeUIRect.y, ChargeCount*(ChargeUIRect.width/100f), ChargeUIRect.height);
			}
			else{
				ChargeUI.pixelInset = new Rect(ChargeUIRect.x, ChargeUIRect.y, 0, ChargeUIRect.height);
			}
		}
		
		//EndGameCondition -------------------------------------
		if(GameObject.FindGameObjectsWithTag("CollapseCamp").Length>=3)
		{
			
			// Three or more CollapseCamp objects take priority over the completed check. Respawn
			// stops, the first end texture and clip are used, the screen fades in from 2 s, and
			// after 3 s play time is banked and the gameover scene loads.
			SystemLib.stopRespawn = true;
			
			dampEndGameTime += Time.deltaTime;
			TXT_win.texture = win_lose[0];
			TXT_win.enabled = true;
			if(!havePlayEnd)
			{
				Instantiate (bg_win, new Vector3(0.5f,0.5f, -1), Quaternion.identity);
				BGM.Stop();
				havePlayEnd = true;
				
				SoundEnd.clip = sound_win_lose[0];
				SoundEnd.Play();
				
			}
			//Check Game Data
			if(dampEndGameTime > 3){ // Check GameData
				SystemLib.totalTime += SystemLib.playTime;
				PlayerPrefs.SetFloat("totalTime", SystemLib.totalTime);
				
				Application.LoadLevel("gameover");
			}
			else if(dampEndGameTime > 2){
				FadeScreen.color = new Color(FadeScreen.color.r, FadeScreen.color.g, FadeScreen.color.b, FadeScreen.color.a + Time.deltaTime);
			}
		}
		else if(GameObject.FindGameObjectsWithTag("CompletedCamp").Length>=3)
		{
			
			// Three completed camps end the level only after no Orge, OrgeFreeze or OrgeSlow
			// objects remain; until then, only respawn stops.
			SystemLib.stopRespawn = true;
			
			if(GameObject.FindGameObjectsWithTag("Orge").Length == 0 && GameObject.FindGameObjectsWithTag("OrgeFreeze").Length == 0 && GameObject.FindGameObjectsWithTag("OrgeSlow").Length == 0){
				
				
				dampEndGameTime += Time.deltaTime;
				TXT_win.texture = win_lose[1];
				TXT_win.enabled = true;
				if(!havePlayEnd)
				{
					Instantiate (bg_win, new Vector3(0.5f,0.5f, -1), Quaternion.identity);
					BGM.Stop();
					havePlayEnd = true;
					
					SoundEnd.clip = sound_win_lose[1];
					SoundEnd.Play();
				}
				
				//Check Game Data
				if(dampEndGameTime > 5){  
					// Split over two frames: the first frame past 5 s raises Level and banks time
					// once, guarded by isEndGame, and a later frame picks the next scene from the
					// new Level.
					if(!isEndGame)
					{
						isEndGame = true;
						
						SystemLib.Level += 1;
						SystemLib.totalTime += SystemLib.playTime;
						PlayerPrefs.SetFloat("totalTime", SystemLib.totalTime);
					}
					else
					{
						if(SystemLib.Level <= 7)
						{
							// Finishing level 3 without the fullstory flag (a missing key reads as
							// 0) rolls Level back to 3, saves it and loads purchase, so the saved
							// progress stays at 3.
							if(SystemLib.Level == 4 && PlayerPrefs.GetInt("fullstory") == 0)
							{
								SystemLib.Level = 3;
								PlayerPrefs.SetInt("Level", SystemLib.Level);
								Application.LoadLevel("purchase");
							}
							else
							{
								PlayerPrefs.SetInt("Level", SystemLib.Level);
								PlayerPrefs.SetInt("score", SystemLib.score);
								Application.LoadLevel("upgradeskill");
							}
						}
						else
						{
							// Past level 7 the run ends: upgrade and resume keys are removed, the
							// time bonus is added to the score, and SystemLib is reset before
							// game_end loads.
							PlayerPrefs.DeleteKey ("HealLevel");
							PlayerPrefs.DeleteKey ("SummonSlow");
							PlayerPrefs.DeleteKey ("SummonFreeze");
							PlayerPrefs.DeleteKey ("ChargeSpell");
							PlayerPrefs.DeleteKey ("Barrier");
							PlayerPrefs.DeleteKey ("Resume");
							
							SystemLib.score = SystemLib.score + BonusScore(SystemLib.totalTime);
							// Saved first: the check carries displaced rows down through SystemLib.score.
							PlayerPrefs.SetInt("score", SystemLib.score);
							HighscoreManager.CheckNewHighscore((int)SystemLib.totalTime);
							
							SystemLib.reset();
							Application.LoadLevel("game_end");
						}
					}
				}
				else if(dampEndGameTime > 4){
					// Fade alpha grows by one unit per second between 4 s and 5 s.
					FadeScreen.color = new Color(FadeScreen.color.r, FadeScreen.color.g, FadeScreen.color.b, FadeScreen.color.a + Time.deltaTime);
				}
				//----------------
			}
		}
		else {
			//set the value to false or it never spam
			SystemLib.stopRespawn = false;
			//set alpha to false when level restart
			if(FadeScreen.color.a > 0)
				FadeScreen.color = new Color(FadeScreen.color.r, FadeScreen.color.g, FadeScreen.color.b, FadeScreen.color.a - 0.015f); 
		}
		}
	}
	/// <summary>
	/// Runs after every Update and keeps the crosshair centre on screen: the inset corner stays
	/// between minus half the size and the screen size minus half, e.g. x in [-32, 992] for a
	/// 64-pixel crosshair on a 1024-wide screen. It also caps ChargeCount at 100, since the
	/// stationary handler can step past it.
	/// </summary>
	public	void 	 LateUpdate() 
	{
		if(!SystemLib.isPause)
		{
			//to clamp position of targetCamera
			if(target.pixelInset.x > widthScreen - (target_width/2)){
				var x = widthScreen - (target_width/2);
				target.pixelInset = new Rect(x, target.pixelInset.y, target.pixelInset.width, target.pixelInset.height);
			}
			else if(target.pixelInset.x < 0-(target_width/2)){
				var x1 = 0-(target_width/2);
				target.pixelInset = new Rect(x1, target.pixelInset.y, target.pixelInset.width, target.pixelInset.height);
			}
			
			if(target.pixelInset.y > heightScreen - (target_height/2)){
				var y = heightScreen - (target_height/2);
				target.pixelInset = new Rect(target.pixelInset.x, y, target.pixelInset.width, target.pixelInset.height);
			}
			else if(target.pixelInset.y < 0-(target_height/2)){
				var y1 = 0-(target_height/2);
				target.pixelInset = new Rect(target.pixelInset.x, y1, target.pixelInset.width, target.pixelInset.height);
			}
			//charge count
			if(isCharge && ChargeCount > 100){
				ChargeCount = 100;
			}
		}
	}
	
	/// <summary>
	/// Starts a touch by resetting the hold timer. Unless the game is paused, a Balloon exists or a
	/// camp is already selected, a press on the first ready, unlocked icon in the order Heal1,
	/// Heal2, Heal3, Skill3 selects it, dims it to alpha 0.2 and leaves zoom. Icon selection is
	/// skipped once three camps are completed.
	/// </summary>
	public	void 	 FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos) 
	{
		stationaryTime = 0;
		if(!SystemLib.isPause)
		{
			if(GameObject.FindGameObjectsWithTag("Balloon").Length==0 && !selectedCamp)
			{
				if(GameObject.FindGameObjectsWithTag("CompletedCamp").Length<3)
				{
					if((Heal1.HitTest(fingerPos)&& canHeal1)&& SystemLib.HealLevel >=1)
					{
						selectedCamp = true;
						SystemLib.selectedCamp = true;
						selectedFromHeal1 = true;
						canHeal1 = false;
						var tempColor1 = Heal1.color;
						tempColor1.a = 0.2f;
						Heal1.color = tempColor1;
						if(isZoom)
						{
							zoomIn = false;
							zoomOut = true;
							isZoom = false;
						}
					}
					else if((Heal2.HitTest(fingerPos)&& canHeal2)&& SystemLib.HealLevel >=2)
					{
						selectedCamp = true;
						SystemLib.selectedCamp = true;
						selectedFromHeal2 = true;
						canHeal2 = false;
						var tempColor2 = Heal2.color;
						tempColor2.a = 0.2f;
						Heal2.color = tempColor2;
						if(isZoom)
						{
							zoomIn = false;
							zoomOut = true;
							isZoom = false;
						}
					}
					else if((Heal3.HitTest(fingerPos)&& canHeal3)&& SystemLib.HealLevel >=3)
					{
						selectedCamp = true;
						SystemLib.selectedCamp = true;
						selectedFromHeal3 = true;
						canHeal3 = false;
						var tempColor3= Heal3.color;
						tempColor3.a = 0.2f;
						Heal3.color = tempColor3;
						if(isZoom)
						{
							zoomIn = false;
							zoomOut = true;
							isZoom = false;
						}
					}
					else if((Skill3.HitTest(fingerPos)&& canBarrier) && SystemLib.Barrier)
					{
						
						// Barrier selection sets SystemLib.barrierCamp rather than
						// SystemLib.selectedCamp, and its cooldown starts only when a camp is
						// tapped.
						selectedCamp = true;
						selectedFromBarrier= true;
						SystemLib.barrierCamp = true;
						canBarrier = false;
						var tempColor5= Skill3.color;
						tempColor5.a = 0.2f;
						Skill3.color = tempColor5;
						if(isZoom)
						{
							zoomIn = false;
							zoomOut = true;
							isZoom = false;
						}
					}
					
				}
				// Charge is armed even when an icon was hit, but OnFingerStationary will not grow
				// it while a camp is selected.
				if(SystemLib.Charge){
					isCharge = true;
					ChargeCount = 0;
				}
			}
		}
	}

	/// <summary>
	/// Seconds of stationary events since the last finger-down or drag; charging waits until this
	/// passes 0.2.
	/// </summary>
	private float stationaryTime = 0;
	/// <summary>
	/// Each stationary event adds deltaTime to the hold timer and, after 0.2 s, chargeSpeed ×
	/// deltaTime to ChargeCount, so a full 100 needs about 0.4 s of holding still. The bar stays
	/// hidden while the count is 0 or below, so after a drag sets it to -10 the bar returns only
	/// once the count climbs back above 0.
	/// </summary>
	public	void 	 FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
	{	
		stationaryTime+=Time.deltaTime;
		if(!SystemLib.isPause && !selectedCamp && isCharge && ChargeCount <= 100 && SystemLib.Charge && stationaryTime > 0.2f)
		{
			if(ChargeCount > 0)
				ChargeUI.enabled = true;
			else
				ChargeUI.enabled = false;
			ChargeCount+=Time.deltaTime*chargeSpeed;
			
		}
	}

	/// <summary>
	/// Handles one-finger drags only, so a pinch never moves the crosshair. Unzoomed, the crosshair
	/// follows the finger and its new corner becomes the drift base. Zoomed, a ray through the
	/// screen centre, offset by ten times the drag delta, picks a new look point.
	/// </summary>
	public	void 	 FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		stationaryTime = 0;
		if(!SystemLib.isPause && Input.touchCount <=1)
		{
			
			//calculate the clamp of targetCamera
			if(!isZoom)
			{
				var x = target.pixelInset.x+delta.x;
				target.pixelInset = new Rect(x, target.pixelInset.y, target.pixelInset.width, target.pixelInset.height);
				var y = target.pixelInset.y+delta.y;
				target.pixelInset = new Rect(target.pixelInset.x, y, target.pixelInset.width, target.pixelInset.height);
				target_x = target.pixelInset.x;
				target_y = target.pixelInset.y ;
				isMove = true;
			}
			else {
				//calculate hittest for lookTarget
				targetRay =this.camera.ScreenPointToRay(new Vector2 (widthScreen/2+delta.x*10, heightScreen/2+delta.y*10));
				RaycastHit hit;
				if(Physics.Raycast (targetRay, out hit, 2000))
				{
					// Accepts the hit only if atan2(z, x) lies strictly between 45 and 135 degrees
					// and z exceeds 80: a hit at x 0, z 100 gives 90 degrees and is used, while
					// one at x 100, z 50 gives about 26.6 degrees and is ignored. Accepted hits
					// also move the crosshair by half the delta.
					if(Mathf.Atan2(hit.point.z,hit.point.x)* Mathf.Rad2Deg >45 && Mathf.Atan2(hit.point.z,hit.point.x)* Mathf.Rad2Deg < 135)
					{
						if(hit.point.z > 80)
						{
							print (Mathf.Atan2(hit.point.z,hit.point.x)* Mathf.Rad2Deg);
							lookTarget = hit.point;
							var x3 = target.pixelInset.x+delta.x/2;
							target.pixelInset = new Rect(x3, target.pixelInset.y, target.pixelInset.width, target.pixelInset.height);
							var y3 = target.pixelInset.y+delta.y/2;
							target.pixelInset = new Rect(target.pixelInset.x, y3, target.pixelInset.width, target.pixelInset.height);
							target_x = target.pixelInset.x;
							target_y = target.pixelInset.y ;
						}
					}
				}
			}
			// A drag that moves more than 0.2 on both axes cancels any charge by setting -10; a
			// purely horizontal or vertical drag does not.
			if(Mathf.Abs(delta.x) > 0.2f && Mathf.Abs(delta.y) > 0.2f)
			{
				ChargeUI.enabled = false;
				ChargeCount = -10;
			}
		}
	}

	/// <summary>
	/// Restarting ReleaseTime makes the idle drift start again from zero offset at the crosshair's
	/// new base.
	/// </summary>
	public	void 	 FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
	{
		if(!SystemLib.isPause)
		{
			isMove = false;
			ReleaseTime = Time.time;
		}
	}
	
	/// <summary>
	/// Taps shorter than clickTime outside startGame handle the pause button first. They then cast
	/// spells or summons when no camp is selected, or pick a camp when one is. For any hold time,
	/// charging then ends and a full charge fires the charged spell. While paused, only the resume
	/// and menu buttons respond to taps.
	/// </summary>
	public	void 	 FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) 
	{
		if(!SystemLib.isPause)
		{
			if (timeHeldDown < clickTime && !SystemLib.startGame) 
			{
				if( pause_button.HitTest(fingerPos))
				{
					SFX.Play();
					pause_GUI.SetActiveRecursively(true);
					SystemLib.isPause = true;
					Time.timeScale = 0;
				}
				// Skips play handling on the tap that just paused the game, since pausing sets
				// timeScale to 0.
				if(Time.timeScale > 0 )
				{
					// Spells aim through the crosshair centre, or through the screen centre when
					// zoomed, never through the finger position.
					if(!selectedCamp)
					{
						//calculate spawnPoint of spell
						if(!isZoom)
							ray = this.camera.ScreenPointToRay(new Vector3(target.pixelInset.x +(target_width/2),target.pixelInset.y +(target_height/2)));
						else
							ray = this.camera.ScreenPointToRay (new Vector2(widthScreen/2,heightScreen/2));
					//skill
					if((Skill1.HitTest(fingerPos)&& canSummon1 ) && SystemLib.Summon1)
					{
						// A summon icon tap casts that summon instead of a spell; its cooldown and
						// lifetime both start now and are checked in Update.
						cooldownSkill1.enabled = true;
						canSummon1 = false;
						var tempColor6= Skill1.color;
						tempColor6.a = 0.2f;
						Skill1.color = tempColor6;
						SystemLib.CooldownTimeSummon1 = Time.time;
						SummonTime1 = Time.time;
						Summon1.SetActiveRecursively(true);
						Instantiate (SummonEffect[0], Summon1.transform.position, Quaternion.identity);
					}
					else if((Skill2.HitTest(fingerPos)&& canSummon2) && SystemLib.Summon2)
					{
						cooldownSkill2.enabled = true;
						canSummon2 = false;
						var tempColor7= Skill2.color;
						tempColor7.a = 0.2f;
						Skill2.color = tempColor7;
						SystemLib.CooldownTimeSummon2 = Time.time;
						SummonTime2 = Time.time;
						Summon2.SetActiveRecursively(true);
						Instantiate (SummonEffect[1], Summon2.transform.position, Quaternion.identity);
					}
					else
					{
						// Any other tap fires the basic spell; the mask ~(1 << Camp layer) lets
						// the ray pass through camps. A hit on an Orge, OrgeFreeze or OrgeSlow
						// object is retagged GetHit.
						RaycastHit hit;
						if(Physics.Raycast (ray, out hit, 2000, ~(1<<LayerMask.NameToLayer("Camp"))))
						{	
							SoundAtk.clip = clip[0];
							SoundAtk.Play();
							Instantiate (SpellEffect[0], hit.point, Quaternion.identity);
							if(hit.transform.tag == "Orge" || hit.transform.tag == "OrgeFreeze" || hit.transform.tag == "OrgeSlow")
								hit.transform.tag = "GetHit";
						}
					}
				}
				else
				{
					// With a camp selected, the tap is aimed by the finger itself.
					ray = this.camera.ScreenPointToRay(fingerPos);
					RaycastHit hit1;
					if(Physics.Raycast (ray, out hit1, 2000))
					{
						// A barrier applies only to Camp, CollapseCamp or CompletedCamp objects,
						// retagging them BarrierCamp; a tap anywhere else keeps the selection
						// pending.
						if(selectedFromBarrier)
						{
							if(hit1.transform.tag == "Camp" || hit1.transform.tag == "CollapseCamp" || hit1.transform.tag == "CompletedCamp")
							{
								hit1.transform.tag = "BarrierCamp";
								Instantiate (barrierEffect, hit1.transform.position, Quaternion.identity);
								selectedFromBarrier = false;
								selectedCamp = false;
								SystemLib.barrierCamp = false;
								SystemLib.CooldownTimeBarrier = Time.time;
								cooldownSkill3.enabled = true;
							}
						}
						else
						{
							// A heal also accepts BarrierCamp. It stores the camp in
							// SystemLib.campTarget, starts the chosen heal's cooldown and spawns
							// the people prefab at the respawn point.
							if(hit1.transform.tag == "Camp" || hit1.transform.tag == "CollapseCamp" || hit1.transform.tag == "CompletedCamp" || hit1.transform.tag == "BarrierCamp")
							{
								SystemLib.campTarget = hit1.transform;
								if(selectedFromHeal1)
								{
									selectedFromHeal1 = false;
									SystemLib.CooldownTimeHeal1 = Time.time;
									cooldownHeal1.enabled = true; 
									
								}
								if(selectedFromHeal2)
								{
									selectedFromHeal2 = false;
									SystemLib.CooldownTimeHeal2 = Time.time;
									cooldownHeal2.enabled = true;
								}
								if(selectedFromHeal3)
								{
									selectedFromHeal3 = false;
									SystemLib.CooldownTimeHeal3 = Time.time;
									cooldownHeal3.enabled = true;
								}
								Instantiate (people, peopleRespawn.position, peopleRespawn.rotation);
								selectedCamp = false;
								SystemLib.selectedCamp = false;
							}
						}
					}
				}
				}
			}
		
			// Runs on every release, short or long.
			isCharge = false;
			//spell
			if(ChargeCount >= 100 && SystemLib.Charge)
			{
				// A charged release with a camp selected reuses the ray stored last.
				if(!selectedCamp)
				{
					//calculate spawnPoint of spell
					if(!isZoom)
						ray = this.camera.ScreenPointToRay(new Vector3(target.pixelInset.x +(target_width/2),target.pixelInset.y +(target_height/2)));
					else
						ray = this.camera.ScreenPointToRay (new Vector2(widthScreen/2,heightScreen/2));
				}
				RaycastHit hit;
				// Layer mask 1 limits the charged spell to layer 0. Effects are placed at the
				// hit's x and z but at a fixed height of 16.8, and enemies hit are retagged
				// GetHitCharge.
				if(Physics.Raycast (ray, out hit, 2000, 1))
				{
					SoundAtk.clip = clip[1];
					SoundAtk.Play();
					Instantiate (SpellEffect[1], new Vector3(hit.point.x, 16.8f, hit.point.z), Quaternion.identity);
					Instantiate (ChargeCollision, new Vector3(hit.point.x, 16.8f, hit.point.z), Quaternion.identity);
					
					if(hit.transform.tag == "Orge" || hit.transform.tag == "OrgeFreeze" || hit.transform.tag == "OrgeSlow")
						hit.transform.tag = "GetHitCharge";
				}
				ChargeCount = 0;
			}
			else
				ChargeCount = 0;
		}
		else if (timeHeldDown < clickTime)
		{
			// Resume restores timeScale 1 and hides the pause GUI; back-to-menu also restores
			// timeScale before loading mainmenu, since the time scale persists across scene loads.
			if( pause_resume.HitTest(fingerPos))
			{
				SFX.Play();
				pause_GUI.SetActiveRecursively(false);
				SystemLib.isPause = false;
				Time.timeScale = 1;
			}
			if( pause_back2menu.HitTest(fingerPos))
			{
				SFX.Play();
				SystemLib.isPause = false;
				Time.timeScale = 1;
				Application.LoadLevel ("mainmenu");
			}
			
		}
	}
	
	/// <summary>
	/// Works only when no Balloon objects exist. Spreading the fingers while unzoomed, with no camp
	/// selected, aims the look point through the crosshair centre and starts zoom-in; pinching in
	/// starts zoom-out only while the view is narrower than 60.
	/// </summary>
	public	void 	 FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta) 
	{
		
		if(!SystemLib.isPause)
		{
			if(GameObject.FindGameObjectsWithTag("Balloon").Length==0)
			{
				if(delta > 0 && !isZoom &&!selectedCamp) 
				{
					//calculate hittest of lookTarget
					targetRay = this.camera.ScreenPointToRay (new Vector2(target.pixelInset.x + target_width/2,target.pixelInset.y+target_height/2));
					RaycastHit hit;
					if(Physics.Raycast (targetRay, out hit, 2000))
						lookTarget = hit.point;
					//baseRotate for camera after zoom and target.rotation
					baseRotate.eulerAngles = new Vector3(20, baseRotate.eulerAngles.y, baseRotate.eulerAngles.z);
					if(transform.eulerAngles.y > 360)
					{
						baseRotate.eulerAngles = new Vector3(baseRotate.eulerAngles.x, transform.eulerAngles.y-360, baseRotate.eulerAngles.z);
					}
					else if(transform.eulerAngles.y < 0)
					{
						baseRotate.eulerAngles = new Vector3(baseRotate.eulerAngles.x, transform.eulerAngles.y+360, baseRotate.eulerAngles.z);
					}
					else
					{
						baseRotate.eulerAngles = new Vector3(baseRotate.eulerAngles.x, transform.eulerAngles.y, baseRotate.eulerAngles.z);
					}
					// zoom and zoomOut  true/false
					zoomIn = true;
					zoomOut = false;
					isZoom = true;
				}
				else if(delta < 0 && Camera.main.fieldOfView < 60)
				{
					baseRotate.eulerAngles = new Vector3(20, baseRotate.eulerAngles.y, baseRotate.eulerAngles.z);
					baseRotate.eulerAngles = new Vector3(baseRotate.eulerAngles.x, 0, baseRotate.eulerAngles.z);
					zoomIn = false;
					zoomOut = true;
					isZoom = false;
				}
			}
		}
	}

	/// <summary>
	/// Integer maths: whole minutes under 1800 s, times 2000. 1000.4 s rounds to 1000, 800 / 60 =
	/// 13, giving a bonus of 26000; 1799 s gives 0; 2000 s gives -200 / 60 = -3, so -6000 is added.
	/// </summary>
	public	 int BonusScore (float time) {
        return ((1800 - Mathf.RoundToInt (time)) / 60) * 2000;
    }
}
