using UnityEngine;

/// <summary>
/// The game's own state, shared by every scene: the run, the unlocked skills, the tutorial pop-up
/// flags and the play state of the level being played.
/// </summary>
public static class SystemLib
{
	//run
	public static int score;
	public static int Level = 1;
	public static float totalTime;
	public static float playTime;
	public static int[] highscore = new int[10];
	public static float[] hightime = new float[10];

	//skills
	public static int HealLevel = 1;
	public static bool Summon1;
	public static bool Summon2;
	public static bool Charge;
	public static bool Barrier;

	//pop-ups
	public static bool PopUpHeal;
	public static bool PopUpSummon1;
	public static bool PopUpSummon2;
	public static bool PopUpCharge;
	public static bool PopUpBarrier;

	//play state
	public static bool HowToPlay;
	public static bool startGame;
	public static bool isPause;
	public static bool selectedCamp;
	public static bool barrierCamp;
	public static bool stopRespawn;
	public static Transform campTarget;

	//cooldown start times
	public static float CooldownTimeHeal1;
	public static float CooldownTimeHeal2;
	public static float CooldownTimeHeal3;
	public static float CooldownTimeBarrier;
	public static float CooldownTimeSummon1;
	public static float CooldownTimeSummon2;

	/// <summary>
	/// Whole minutes in the given seconds.
	/// </summary>
	public static int TimeGetMinutes(float time)
	{
		return Mathf.FloorToInt(time / 60);
	}

	/// <summary>
	/// Whole seconds left over after the whole minutes.
	/// </summary>
	public static int TimeGetSeconds(float time)
	{
		return Mathf.FloorToInt(time) % 60;
	}

	/// <summary>
	/// Back to a fresh run, as the saved keys are after a new game. The score and the highscore
	/// table are left to the callers.
	/// </summary>
	public static void reset()
	{
		HealLevel = 1;
		Summon1 = false;
		Summon2 = false;
		Charge = false;
		Barrier = false;
		Level = 1;
		totalTime = 0;
		playTime = 0;

		PopUpHeal = false;
		PopUpSummon1 = false;
		PopUpSummon2 = false;
		PopUpCharge = false;
		PopUpBarrier = false;

		HowToPlay = false;
		startGame = false;
		isPause = false;
		selectedCamp = false;
		barrierCamp = false;
		stopRespawn = false;
		campTarget = null;

		CooldownTimeHeal1 = 0;
		CooldownTimeHeal2 = 0;
		CooldownTimeHeal3 = 0;
		CooldownTimeBarrier = 0;
		CooldownTimeSummon1 = 0;
		CooldownTimeSummon2 = 0;
	}
}
