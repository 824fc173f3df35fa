/*
 * Builds the objects and script fields of each scene when the engine loads a level, since Host
 * hands Build to Engine.LoadScene and Application.LoadLevel reaches it with the scene name. Build
 * prints the name and adds a FingerGestures object, then calls one builder per scene. Each builder
 * makes the scene's script and fills its fields from the small factories at the end, which make
 * named images, texts, sounds and blank assets. Field also fills the static camps array, which
 * Host's hit line indexes from 1, so a hit needs a gameplay scene built first.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene of the game in code, with only the objects and fields that its scripts look
/// up or act on. Textures, sounds and materials are named blanks; positions are in pixels on the
/// 480 x 320 screen, and in world units in the field.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Host registers this number under the name "Camp" in Engine.layers, so
	/// LayerMask.NameToLayer("Camp") returns 8 and a ray mask of 1 &lt;&lt; 8 meets only the camps
	/// that Field puts on it.
	/// </summary>
	public const int CampLayer = 8;

	/// <summary>
	/// The camps of the running field, for the enemy attacks that the start plays.
	/// </summary>
	public static GameObject[] camps = new GameObject[0];

	public static void Build(string scene)
	{
		Console.WriteLine("scene " + scene);
		// Each scene gets its own FingerGestures object, because its Update is what turns
		// Input.touches into the tap, drag and pinch events the scene scripts answer.
		new GameObject("FingerGestures").AddComponent<FingerGestures>();
		switch (scene)
		{
			case "mainmenu":
				MainMenu();
				break;
			case "loaddata":
				new GameObject("LoadData").AddComponent<LoadData>();
				break;
			case "how_to_play":
				HowToPlay();
				break;
			case "gameover":
				Gameover();
				break;
			case "game_end":
				EndingScene ending = new GameObject("Ending").AddComponent<EndingScene>();
				// A button is 140 x 30 from its inset, so while its transform stays at the origin
				// this one covers x 380 to 520 and y 10 to 40, and Host's "tap 400 25" lands on
				// it.
				ending.next = Button("next", 380, 10);
				ending.FadeScreen = Fade();
				ending.sound = Sound("sound");
				break;
			case "highscore":
				Highscore();
				break;
			default:
				// Any name that starts with gameplay, such as gameplay1 or gameplay3, builds the
				// same field; it differs only in the SystemLib.Level that the level text reads at
				// build time.
				if (scene.StartsWith("gameplay"))
					Field();
				else
					Console.WriteLine("  (holds none of the game's scripts: go on with a load line)");
				break;
		}
	}

	private static void MainMenu()
	{
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<Animation>();
		MainMenu script = menu.AddComponent<MainMenu>();
		script.newgame = Button("newgame", 170, 150);
		script.resume = Button("resume", 170, 110);
		script.leaderboard = Button("leaderboard", 170, 70);
		script.howToPlay = Button("howToPlay", 170, 30);
		script.title = new GameObject("title");
		script.title.AddComponent<Animation>();
		script.FadeScreen = Fade();
		script.SFX = Sound("SFX");
		script.ClickSound = Clips("click", "click2");
	}

	private static void HowToPlay()
	{
		HowToPlayScene help = new GameObject("HowToPlay").AddComponent<HowToPlayScene>();
		help.BG = Image("background", 0, 0, 1024, 768);
		help.play = Button("play", 380, 10);
		help.back = Button("back", 10, 10);
		help.FadeScreen = Fade();
		help.sound = Sound("sound");
	}

	private static void Gameover()
	{
		GameoverScene over = new GameObject("Gameover").AddComponent<GameoverScene>();
		over.Retry = Button("Retry", 100, 60);
		over.GiveUp = Button("GiveUp", 260, 60);
		over.blood = new GameObject("blood").transform;
		over.blood.position = new Vector3(0.5f, 2, 0);
		over.FadeScreen = Fade();
		over.SFX = Sound("SFX");
		over.ClickSound = Clips("retry", "giveup");
	}

	private static void Highscore()
	{
		HighscoreManager table = new GameObject("Highscore").AddComponent<HighscoreManager>();
		table.next = Button("next", 380, 10);
		table.title = Text("title", "");
		// Ten rows, row1 to row10, one for each of the ten entries of SystemLib.highscore and
		// hightime.
		table.highscore = Enumerable.Range(1, 10).Select(i => Text("row" + i, "")).ToArray();
		table.score = Text("score", "");
		// Both headers take the same rectangle, x 90 to 390 and y 260 to 300.
		table.header = new GUITexture[] { Image("header_score", 90, 260, 300, 40), Image("header_table", 90, 260, 300, 40) };
		table.FadeScreen = Fade();
		table.SFX = Sound("SFX");
		Material font = new Material();
		font.name = "font";
		Material newest = new Material();
		newest.name = "font_newest";
		// The plain font is index 0 and font_newest index 1; Look prints each text's material
		// name, so a row set with font_newest shows it.
		table.fontMatt = new Material[] { font, newest };
	}

	/// <summary>
	/// The field of every level: a camera pitched 20 degrees down along +z with Player, three camps
	/// beyond z 80 on the "Camp" layer, the ground on layer 0, one enemy, and the HUD.
	/// </summary>
	private static void Field()
	{
		GameObject eye = new GameObject("Main Camera");
		eye.tag = "MainCamera";
		eye.transform.position = new Vector3(0, 30, 0);
		eye.transform.rotation = Quaternion.Euler(20, 0, 0);
		eye.AddComponent<Camera>();
		Player player = eye.AddComponent<Player>();
		player.LookTarget = new GameObject("LookTarget").transform;
		player.LookTarget.position = eye.transform.position;

		// The ground spans y -2 to 0 and z -350 to 650 at unit scale, and it stays on layer 0,
		// which the default mask of Physics.Raycast includes and a Camp-only mask skips.
		Box(new GameObject("Ground"), new Vector3(0, -1, 150), new Vector3(1000, 2, 1000));
		GameObject orge = new GameObject("Orge");
		orge.tag = "Orge";
		Box(orge, new Vector3(0, 0, 115), new Vector3(8, 8, 8));

		//HUD
		GUIManagers hud = new GameObject("HUD").AddComponent<GUIManagers>();
		// Image order is bar, score, time, level; the bar alone scales with the screen.
		player.aaaaa = new GUITexture[] { Image("hud_bar", 0, 0, 480, 60), Image("hud_score", 330, 288, 140, 28), Image("hud_time", 10, 288, 90, 28), Image("hud_level", 190, 288, 100, 28) };
		player.aaaaa[0].gameObject.AddComponent<GUIScaleByScreen>();
		hud.score = Text("score", "");
		hud.time = Text("time", "");
		// The first two labels are the same objects as hud.score and hud.time, so a write by
		// either script shows on one label.
		player.bbbbb = new GUIText[] { hud.score, hud.time, Text("level", "Level " + SystemLib.Level) };
		player.target = Image("crosshair", 0, 0, 32, 32);
		player.target2 = Image("crosshair_zoom", 0, 0, 32, 32);
		// A size of 40 makes a square: heals at x 10, 55 and 100, skills at 340, 385 and 430, 5
		// pixels apart.
		player.Heal1 = Button("Heal1", 10, 10, 40);
		player.Heal2 = Button("Heal2", 55, 10, 40);
		player.Heal3 = Button("Heal3", 100, 10, 40);
		player.Skill1 = Button("Summon1", 340, 10, 40);
		player.Skill2 = Button("Summon2", 385, 10, 40);
		player.Skill3 = Button("Barrier", 430, 10, 40);
		// The same six buttons, as objects, in the order heal 1 to 3, summon 1, summon 2, barrier.
		hud.Skill = new GUITexture[] { player.Heal1, player.Heal2, player.Heal3, player.Skill1, player.Skill2, player.Skill3 }.Select(t => t.gameObject).ToArray();
		// Cooldown labels start disabled, so Look leaves them out until a script enables them.
		player.cooldownHeal1 = Cooldown("cooldownHeal1");
		player.cooldownHeal2 = Cooldown("cooldownHeal2");
		player.cooldownHeal3 = Cooldown("cooldownHeal3");
		player.cooldownSkill1 = Cooldown("cooldownSummon1");
		player.cooldownSkill2 = Cooldown("cooldownSummon2");
		player.cooldownSkill3 = Cooldown("cooldownBarrier");
		hud.ChargeUI = new GameObject("Charge");
		// The three charge images share one rectangle and all hang under the Charge object that
		// GUIManagers also holds.
		player.ChargeUI = Child(Image("ChargeBar", 140, 60, 200, 10), hud.ChargeUI);
		player.ChargeUI2 = Child(Image("ChargeBack", 140, 60, 200, 10), hud.ChargeUI);
		player.ChargeFrame = Child(Image("ChargeFrame", 140, 60, 200, 10), hud.ChargeUI);
		player.pause_button = Button("pause", 440, 280, 32);
		player.pause_GUI = new GameObject("PauseGUI");
		player.pause_resume = Child(Button("resume", 190, 170), player.pause_GUI);
		player.pause_back2menu = Child(Button("back2menu", 190, 110), player.pause_GUI);
		// The pause panel and both its buttons are deactivated before the first frame.
		player.pause_GUI.SetActiveRecursively(false);
		player.FadeScreen = Fade();
		player.TXT_win = Image("TXT_win", 140, 120, 200, 80);
		player.TXT_win.enabled = false;
		// Index 0 is lose and 1 is win, the same order as sound_win_lose, so one index picks both.
		player.win_lose = new Texture2D[] { Blank<Texture2D>("lose"), Blank<Texture2D>("win") };
		player.bg_win = Engine.Prefab("bg_win").transform;
		player.PopUp = new GameObject[0];

		//sound
		player.BGM = Sound("BGM");
		player.SoundEnd = Sound("SoundEnd");
		player.sound_win_lose = Clips("lose", "win");
		player.SoundAtk = Sound("SoundAtk");
		player.clip = Clips("spell", "spellCharge");
		player.SFX = Sound("SFX");

		//skills
		player.people = Villager();
		// Villagers start at z 40; the two summons stand at x -20 and 20, z 90, short of the camps
		// at z 100.
		player.peopleRespawn = new GameObject("PeopleRespawn").transform;
		player.peopleRespawn.position = new Vector3(0, 0, 40);
		player.Summon1 = new GameObject("SummonSlow");
		player.Summon1.transform.position = new Vector3(-20, 0, 90);
		player.Summon2 = new GameObject("SummonFreeze");
		player.Summon2.transform.position = new Vector3(20, 0, 90);
		player.SpellEffect = new Transform[] { Effect("Spell"), Effect("SpellCharge") };
		player.SummonEffect = new Transform[] { Effect("SummonSlowEffect"), Effect("SummonFreezeEffect") };
		player.ChargeCollision = Effect("ChargeCollision");
		player.barrierEffect = Effect("BarrierEffect");
		player.summonTimeOutEffect = Effect("SummonTimeOut");

		//camps
		Transform[] building = Enumerable.Range(0, 17).Select(i => Engine.Prefab("Building" + i).transform).ToArray();
		Transform destroyEffect = Effect("CampDestroy");
		camps = new GameObject[3];
		player.marking = new Renderer[3];
		for (int i = 0; i < 3; i++)
		{
			camps[i] = new GameObject("Camp" + (i + 1));
			camps[i].tag = "Camp";
			camps[i].layer = CampLayer;
			camps[i].transform.localScale = new Vector3(5, 5, 5);
			Camp camp = camps[i].AddComponent<Camp>();
			// With scale 5 the size-2 box is 10 wide: camp 1 spans x -35 to -25, camp 2 -5 to 5,
			// camp 3 25 to 35, all at z 95 to 105 and y -5 to 5.
			camp.CampCollider = Box(camps[i], new Vector3(30 * i - 30, 0, 100), new Vector3(2, 2, 2));
			camp.CampCollider.isTrigger = true;
			camp.Building = building;
			// tagName runs Camp01 to Camp03, while the object's tag is "Camp" for all three.
			camp.tagName = "Camp0" + (i + 1);
			camp.CampTarget = new GameObject("Marker" + (i + 1));
			camp.CampTarget.transform.parent = camps[i].transform;
			camp.CampTarget.transform.localPosition = new Vector3(0, 8, 0);
			// marking[i] belongs to camps[i], so both arrays share one index order.
			player.marking[i] = camp.CampTarget.AddComponent<Renderer>();
			camp.sound = camps[i].AddComponent<AudioSource>();
			camp.clip = Clips("down", "up", "collapse");
			camp.campDestroyEffect = destroyEffect;
			// HPback is index 0 and the bar itself index 1.
			camp.HP = new GUITexture[] { Image("HPback" + (i + 1), 0, 0, 40, 5), Image("HP" + (i + 1), 0, 0, 40, 5) };
		}
		// The player holds the same array object as Scenes.camps, not a copy.
		player.camp = camps;
	}

	/// <summary>
	/// The villager sent to heal a camp: it runs by its body until its box meets the camp's.
	/// </summary>
	private static Transform Villager()
	{
		GameObject villager = Engine.Prefab("People");
		villager.tag = "People";
		// The villager has a body, which Physics.Step needs on at least one box of a pair before
		// it sends OnTriggerEnter, so it can meet the trigger boxes of the camps.
		Box(villager, Vector3.zero, new Vector3(1, 1, 1));
		villager.AddComponent<Rigidbody>();
		villager.AddComponent<Animation>();
		People people = villager.AddComponent<People>();
		// Player points at the villager's own transform.
		people.Player = villager.transform;
		people.Character = villager;
		people.Idle = "idle";
		people.Run = "run";
		people.Dead = "dead";
		return villager.transform;
	}

	/// <summary>
	/// A spell, summon or camp effect: it goes after a second.
	/// </summary>
	private static Transform Effect(string name)
	{
		GameObject effect = Engine.Prefab(name);
		effect.tag = "Effect";
		// After one second of frames DestroyGameobjectInTime takes the effect away.
		effect.AddComponent<DestroyGameobjectInTime>().LifeTime = 1;
		return effect.transform;
	}

	private static BoxCollider Box(GameObject go, Vector3 position, Vector3 size)
	{
		// Box moves the object itself and leaves the collider's center at zero, so the box is
		// centred on the object's position.
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	private static GUITexture Image(string name, float x, float y, float width, float height)
	{
		GUITexture texture = new GameObject(name).AddComponent<GUITexture>();
		texture.pixelInset = new Rect(x, y, width, height);
		texture.texture = Blank<Texture2D>(name);
		return texture;
	}

	private static GUITexture Button(string name, float x, float y, float size = 0)
	{
		// A size of 0, the default, gives a 140 x 30 button; any positive size gives a square.
		return size > 0 ? Image(name, x, y, size, size) : Image(name, x, y, 140, 30);
	}

	/// <summary>
	/// The black overlay that scenes fade in from and out to.
	/// </summary>
	private static GUITexture Fade()
	{
		GUITexture fade = Image("FadeScreen", 0, 0, Host.Width, Host.Height);
		// Full screen and opaque black, so Look prints alpha 1.00 until a script fades it.
		fade.color = new Color(0, 0, 0, 1);
		return fade;
	}

	private static GUIText Text(string name, string text)
	{
		GUIText label = new GameObject(name).AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	private static GUIText Cooldown(string name)
	{
		GUIText label = Text(name, "");
		label.enabled = false;
		return label;
	}

	private static GUITexture Child(GUITexture texture, GameObject parent)
	{
		// Returning the texture lets a field be set and parented in one expression.
		texture.transform.parent = parent.transform;
		return texture;
	}

	private static AudioSource Sound(string name)
	{
		return new GameObject(name).AddComponent<AudioSource>();
	}

	private static AudioClip[] Clips(params string[] names)
	{
		return names.Select(Blank<AudioClip>).ToArray();
	}

	private static T Blank<T>(string name) where T : UnityEngine.Object, new()
	{
		// The name is the only content, and it is what Look prints for textures and materials.
		T blank = new T();
		blank.name = name;
		return blank;
	}
}
