/*
 * Runs the title menu. Start loads the score and time tables from PlayerPrefs, filling defaults
 * for missing slots, and hides the four buttons. Update fades the overlay out and reveals the
 * buttons after six seconds; Resume appears only when a saved run exists. Taps arrive through
 * FingerGestures. Picking a button sets loadscene, which blocks further taps and makes Update fade
 * the overlay back in, while LoadScene flashes the button and then switches scenes. New Game
 * deletes the progress keys first, so the loaddata scene writes fresh defaults and starts the
 * story.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{

	public GUITexture newgame;
	public GUITexture resume;
	public GUITexture leaderboard;
	public GUITexture howToPlay;
	public GameObject title;

	/// <summary>
	/// Once true it stays true for this menu's life: taps are ignored and the overlay fades toward
	/// opaque.
	/// </summary>
	private bool loadscene;
	public GUITexture FadeScreen;
	/// <summary>
	/// Set only when the buttons are revealed; it gates the Resume tap.
	/// </summary>
	private bool canResume;

	/// <summary>
	/// Counts up in waitTime until the six-second reveal, then is cleared for good.
	/// </summary>
	private bool waitForStartGame = true;
	private float waitTime;
	
    public AudioSource SFX;
    public AudioClip[] ClickSound;



	public void Start ()
	{

		HighscoreManager.newHigh = -1;
        // Time.deltaTime and WaitForSeconds both scale with timeScale, so at 0 the fade, the
        // reveal timer and LoadScene would all stall.
        Time.timeScale=1;
        SystemLib.highscore = new int[10];
        SystemLib.hightime = new float[10];
		// Both animations start at 83% of their length rather than from the beginning.
		animation["menu"].normalizedTime = 0.83f;
		title.animation["header"].normalizedTime = 0.83f;
		
		PlayerPrefs.SetInt("fullstory",1);
		
		if(PlayerPrefs.HasKey("fullstory")==false)
		{
			PlayerPrefs.SetInt("fullstory",0);
		}
		
		
		if(PlayerPrefs.HasKey("score")==false)
		{
			PlayerPrefs.SetInt("score",0);
			SystemLib.score=0;
		}
		else SystemLib.score=PlayerPrefs.GetInt("score");
		
		
		// Default scores fall by 500 per slot, from 5000 in slot 0 to 500 in slot 9; a stored
		// value always wins over its default.
		if(PlayerPrefs.HasKey("highscore0")==false)
        {
			PlayerPrefs.SetInt("highscore0", 5000);
            SystemLib.highscore[0]= 5000;
        }
		else SystemLib.highscore[0] = PlayerPrefs.GetInt("highscore0");
		
		if(PlayerPrefs.HasKey("highscore1")==false)
        {
            PlayerPrefs.SetInt("highscore1", 4500);
            SystemLib.highscore[1]=  4500;
        }
		else SystemLib.highscore[1] = PlayerPrefs.GetInt("highscore1");
		
		if(PlayerPrefs.HasKey("highscore2")==false)
        {
            PlayerPrefs.SetInt("highscore2", 4000);
            SystemLib.highscore[2]= 4000;
        }
		else SystemLib.highscore[2] = PlayerPrefs.GetInt("highscore2");
		
		if(PlayerPrefs.HasKey("highscore3")==false)
        {
            PlayerPrefs.SetInt("highscore3", 3500);
            SystemLib.highscore[3]= 3500;
        }
		else  SystemLib.highscore[3]= PlayerPrefs.GetInt("highscore3");
		
		if(PlayerPrefs.HasKey("highscore4")==false)
        {
            PlayerPrefs.SetInt("highscore4",3000);
            SystemLib.highscore[4]= 3000;
        }
		else SystemLib.highscore[4] = PlayerPrefs.GetInt("highscore4");
		
		if(PlayerPrefs.HasKey("highscore5")==false)
        {
            PlayerPrefs.SetInt("highscore5",  2500);
            SystemLib.highscore[5]=  2500;
        }
		else SystemLib.highscore[5] = PlayerPrefs.GetInt("highscore5");
		
		if(PlayerPrefs.HasKey("highscore6")==false)
        {
            PlayerPrefs.SetInt("highscore6", 2000);
            SystemLib.highscore[6]= 2000;
        }
		else SystemLib.highscore[6] = PlayerPrefs.GetInt("highscore6");
		
		if(PlayerPrefs.HasKey("highscore7")==false)
        {
            PlayerPrefs.SetInt("highscore7", 1500);
            SystemLib.highscore[7]=  1500;
        }
		else SystemLib.highscore[7] = PlayerPrefs.GetInt("highscore7");
		
		if(PlayerPrefs.HasKey("highscore8")==false)
        {
            PlayerPrefs.SetInt("highscore8",  1000);
            SystemLib.highscore[8]=  1000;
        }
		else SystemLib.highscore[8] = PlayerPrefs.GetInt("highscore8");
		
		if(PlayerPrefs.HasKey("highscore9")==false)
        {
            PlayerPrefs.SetInt("highscore9", 500);
            SystemLib.highscore[9]=  500;
        }
		else SystemLib.highscore[9]= PlayerPrefs.GetInt("highscore9");
		
		
		
		
		// Default times rise by 500 per slot, from 1000 in slot 0 to 5500 in slot 9.
		if(PlayerPrefs.HasKey("hightime0")==false)
        {
            PlayerPrefs.SetFloat("hightime0", 1000f);
            SystemLib.hightime[0]= 1000f;
        }
		else SystemLib.hightime[0] = PlayerPrefs.GetFloat("hightime0");
		
		if(PlayerPrefs.HasKey("hightime1")==false)
        {
            PlayerPrefs.SetFloat("hightime1", 1500f);
            SystemLib.hightime[1]=  1500f;
        }
		else SystemLib.hightime[1] = PlayerPrefs.GetFloat("hightime1");
		
		if(PlayerPrefs.HasKey("hightime2")==false)
        {
            PlayerPrefs.SetFloat("hightime2", 2000f);
            SystemLib.hightime[2]= 2000f;
        }
		else SystemLib.hightime[2] = PlayerPrefs.GetFloat("hightime2");
		
		if(PlayerPrefs.HasKey("hightime3")==false)
        {
            PlayerPrefs.SetFloat("hightime3", 2500f);
            SystemLib.hightime[3]= 2500f;
        }
		else  SystemLib.hightime[3]= PlayerPrefs.GetFloat("hightime3");
		
		if(PlayerPrefs.HasKey("hightime4")==false)
        {
            PlayerPrefs.SetFloat("hightime4",3000f);
            SystemLib.hightime[4]= 3000f;
        }
		else SystemLib.hightime[4] = PlayerPrefs.GetFloat("hightime4");
		
		if(PlayerPrefs.HasKey("hightime5")==false)
        {
            PlayerPrefs.SetFloat("hightime5",  3500f);
            SystemLib.hightime[5]=  3500f;
        }
		else SystemLib.hightime[5] = PlayerPrefs.GetFloat("hightime5");
		
		if(PlayerPrefs.HasKey("hightime6")==false)
        {
            PlayerPrefs.SetFloat("hightime6", 4000f);
            SystemLib.hightime[6]= 4000f;
        }
		else SystemLib.hightime[6] = PlayerPrefs.GetFloat("hightime6");
		
		if(PlayerPrefs.HasKey("hightime7")==false)
        {
            PlayerPrefs.SetFloat("hightime7", 4500f);
            SystemLib.hightime[7]=  4500f;
        }
		else SystemLib.hightime[7] = PlayerPrefs.GetFloat("hightime7");
		
		if(PlayerPrefs.HasKey("hightime8")==false)
        {
            PlayerPrefs.SetFloat("hightime8",  5000f);
            SystemLib.hightime[8]=  5000f;
        }
		else SystemLib.hightime[8] = PlayerPrefs.GetFloat("hightime8");
		
		if(PlayerPrefs.HasKey("hightime9")==false)
        {
            PlayerPrefs.SetFloat("hightime9", 5500f);
            SystemLib.hightime[9]=  5500f;
        }
		else SystemLib.hightime[9]= PlayerPrefs.GetFloat("hightime9");
		
		
		
		
		
		
		
		

		// Hidden until Update's six-second wait ends.
		newgame.enabled=false;
		resume.enabled=false;
		leaderboard.enabled=false;
		howToPlay.enabled=false;

		
		// Game Center sign-in is tried only when the service exists and some network is reachable.
		if(GameCenterBinding.isGameCenterAvailable() && Application.internetReachability != NetworkReachability.NotReachable)
		{
			GameCenterBinding.authenticateLocalPlayer();
			GameCenterBinding.playerIdentifier();
			GameCenterBinding.playerAlias();
		}
		
		
		
		

	}

	public void OnEnable()
	{
		// The handler is removed again in OnDisable, so a disabled menu no longer receives taps
		// from the static event.
		FingerGestures.OnTap += FingerGestures_OnTap;

	}
	
	public void OnDisable()
	{
		FingerGestures.OnTap -= FingerGestures_OnTap;
	}

	public void Update ()
	{
		Color fade;
		if(loadscene == false)
		{
			// Fading out at half of deltaTime takes about two seconds from full alpha; fading in
			// at full deltaTime takes about one.
			if (FadeScreen.color.a > 0)
			{
				fade = FadeScreen.color;
				fade.a = fade.a-Time.deltaTime/2;
				FadeScreen.color = fade;
			}
		}
		else if (FadeScreen.color.a < 1)
		{
			fade = FadeScreen.color;
			fade.a = fade.a+Time.deltaTime;
			FadeScreen.color = fade;
		}


		if(waitForStartGame == true)
		{
			waitTime += Time.deltaTime;
			if (waitTime > 6)
			{
				waitForStartGame = false;
				newgame.enabled=true;
				leaderboard.enabled=true;
				howToPlay.enabled=true;
			
				// LoadData writes the Resume key when a new run starts, and New Game deletes it,
				// so Resume shows only after a run has begun.
				if(PlayerPrefs.HasKey("Resume")==false)
				{
					resume.enabled=false;
					canResume=false;
				}
				else
				{
					resume.enabled=true;
					canResume=true;
				}
			}
		}

		
		
	}

	public void FingerGestures_OnTap (Vector2 fingerPos, int tapCount)
	{

        // Taps are ignored until the buttons have been shown, and once a choice is loading.
        if(waitForStartGame == false && loadscene == false)
        {
            if(newgame.HitTest(fingerPos)==true)
            {
				loadscene=true;
				SystemLib.reset();
				// With these keys gone, LoadData falls into its default branches: heal level 1,
				// all spells off, level 1 and the story scene.
				PlayerPrefs.DeleteKey("HealLevel");
				PlayerPrefs.DeleteKey("SummonSlow");
				PlayerPrefs.DeleteKey("SummonFreeze");
				PlayerPrefs.DeleteKey("ChargeSpell");
				PlayerPrefs.DeleteKey("Barrier");
				PlayerPrefs.DeleteKey("Resume");
				PlayerPrefs.DeleteKey("Level");
				PlayerPrefs.DeleteKey("totalTime");
				PlayerPrefs.SetInt("score", 0);
                SystemLib.score = 0;
				SFX.clip=ClickSound[0];
				SFX.Play();
				SystemLib.HowToPlay=false;
				StartCoroutine(LoadScene("loaddata",newgame));
            
            }
    
            
            // canResume is true only once the buttons are revealed and a saved run exists.
            if(resume.HitTest(fingerPos)==true && canResume==true)
            {
				loadscene=true;
				// Takes the stored score, which New Game would have zeroed.
				SystemLib.score =PlayerPrefs.GetInt("score");
				SFX.clip=ClickSound[1];
				SFX.Play();
				StartCoroutine(LoadScene("loaddata",resume));

            }
            
            
            // loadscene stays false here, so the menu keeps accepting taps after the leaderboard
            // closes.
            if(leaderboard.HitTest(fingerPos)==true)
            {
				GameCenterBinding.showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope.Today,"com.example.game.leaderboard");
            }
			
			
			
			if(howToPlay.HitTest(fingerPos)==true)
            {
				SystemLib.HowToPlay=true;
				loadscene=true;
				SFX.clip=ClickSound[1];
				SFX.Play();
				StartCoroutine(LoadScene("how_to_play",howToPlay));

            }
            

		}
	}
	
	
		/// <summary>
		/// Blinks the button's alpha 0.2, 0.5, 0.2, 0.5 at 0.1 s steps, then waits one second, so
		/// the scene changes about 1.3 s after the tap, roughly as the overlay reaches full alpha.
		/// </summary>
		public IEnumerator  LoadScene (string scene, GUITexture button)
		{

			Color c;
			
				
			c = button.color;
			c.a = 0.2f;
			button.color = c;
			yield return new WaitForSeconds(0.1f);

			c = button.color;
			c.a = 0.5f;
			button.color = c;
			yield return new WaitForSeconds(0.1f);
			
			c = button.color;
			c.a = 0.2f;
			button.color = c;
			yield return new WaitForSeconds(0.1f);

			c = button.color;
			c.a = 0.5f;
			button.color = c;

			yield return new WaitForSeconds(1);
			Application.LoadLevel(scene);
		}
}
