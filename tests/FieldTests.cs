/*
 * Exercises the gameplay field end to end through the Play base: each test resumes a level, drives
 * it with scripted command strings such as taps, holds, pinches, hits and waits, then checks the
 * scene's objects, tags, GUI elements, saved prefs and SystemLib's static fields. Some tests write
 * camp or SystemLib values directly to reach a state quickly instead of playing up to it. Engine
 * keeps its scene, clocks and prefs in static fields, so every assertion reads whatever the latest
 * frames left there.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The field: spells, heals, summons, the barrier, the charged spell, zoom, pause, the camps, the
/// end of a level and the HUD.
/// </summary>
public class FieldTests : Play
{
	[Fact]
	public void ASpellThroughACampRetagsTheEnemy()
	{
		Resume(1);
		Do("tap 100 100", "wait 0.1");
		// Before any spell the enemy still carries the Orge tag; the check after SpellAtEnemy
		// shows the spell, on its way through Camp2, changing that tag to GetHit.
		Assert.Equal("Orge", GameObject.FindWithTag("Orge").name);
		Assert.Single(GameObject.FindGameObjectsWithTag("Effect"));

		SpellAtEnemy();
		RaycastHit hit;
		// 2000 is the ray's maximum distance; the first thing it hits must be Camp2, so the
		// crosshair ray crosses a camp before it reaches the enemy.
		Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(Crosshair()), out hit, 2000));
		Assert.Equal("Camp2", hit.transform.name);
		Assert.Equal("GetHit", Find<Transform>("Orge").tag);
	}

	[Fact]
	public void AHealSendsAVillagerThatRaisesTheCampThenCoolsDown()
	{
		Resume(1);
		Camp camp = CampOf(1);
		Do("tap 30 30", "tap 160 176");
		Assert.Single(GameObject.FindGameObjectsWithTag("People"));
		Do("tap 30 30", "tap 320 176", "wait 4");
		// Camp 3 stays at 30 although a second heal was tapped while the first was cooling down,
		// and the villager sent by the first heal is gone after the 4 s wait.
		Assert.Equal(30 + camp.gainLife, camp.Life);
		Assert.Equal(30, CampOf(3).Life);
		Assert.Empty(GameObject.FindGameObjectsWithTag("People"));
		Assert.Equal(20, Find<GUITexture>("HP1").pixelInset.width);
		Assert.Equal("5", Find<GUIText>("cooldownHeal1").text);
		// The cooldown label read 5 at the 4 s mark; 6.1 s later it is hidden and the Heal1 icon
		// is back at full alpha, so the next heal works again.
		Do("wait 6.1");
		Assert.False(Find<GUIText>("cooldownHeal1").enabled);
		Assert.Equal(1, Find<GUITexture>("Heal1").color.a);
		Do("tap 30 30", "tap 160 176", "wait 4");
		Assert.Equal(30 + 2 * camp.gainLife, camp.Life);
	}

	[Fact]
	public void SummonsShowWhenUnlockedAndTheHelperGoesAfterItsLifetime()
	{
		Resume(1, "SummonSlow 1");
		Assert.True(Shown("Summon1"));
		Assert.False(Shown("Summon2"));
		GameObject helper = Camera.main.GetComponent<Player>().Summon1;
		GameObject other = Camera.main.GetComponent<Player>().Summon2;
		Do("tap 405 30");
		Assert.False(other.active);
		Do("tap 360 30");
		Assert.True(helper.active);
		Assert.NotNull(Find<Transform>("SummonSlowEffect(Clone)"));
		// 30.1 s puts the check just past the helper's life; the tap right after does nothing
		// until a further 30 s of cooldown has run out.
		Do("wait 30.1");
		Assert.False(helper.active);
		Assert.NotNull(Find<Transform>("SummonTimeOut(Clone)"));
		Do("tap 360 30");
		Assert.False(helper.active);
		Do("wait 30");
		Assert.False(Find<GUIText>("cooldownSummon1").enabled);
		Do("tap 360 30");
		Assert.True(helper.active);
	}

	[Fact]
	public void ABarrierCampTakesNoAttackForTenSeconds()
	{
		Resume(1, "Barrier 1");
		Camp camp = CampOf(1);
		// Both hits land while the barrier stands, so Life stays 30 and the camp's tag reads
		// BarrierCamp.
		Do("tap 450 30", "tap 160 176", "hit 1 OrgeATK", "hit 1 OrgeArrowATK");
		Assert.Equal("BarrierCamp", camp.tag);
		Assert.Equal(30, camp.Life);
		Do("wait 10.1");
		Assert.Equal("Camp", camp.tag);
		Do("hit 1 OrgeArrowATK");
		// Once the barrier lapses the same arrow hit costs 100: 30 - 100 = -70, as for camp 2 in
		// the camp test below.
		Assert.Equal(-70, camp.Life);
	}

	[Fact]
	public void ALongRestThenTheLiftCastsTheChargedSpellAtTheHitPoint()
	{
		Resume(1, "ChargeSpell 1");
		Do("hold 240 100 0.2");
		Assert.Null(Find<Transform>("SpellCharge(Clone)"));
		// A 0.2 s hold brings no charge but a 0.5 s hold does, so the charge threshold lies
		// between the two.
		Do("hold 240 100 0.5");
		Ray ray = Camera.main.ScreenPointToRay(Crosshair());
		Transform effect = Find<Transform>("SpellCharge(Clone)");
		// The point where the crosshair ray meets the plane y = 0: the ray runs origin.y /
		// -direction.y units, e.g. from y 10 with direction.y -0.5 it runs 20. The effect must sit
		// within 0.5 of that point on x and z.
		Vector3 ground = ray.origin + ray.direction * (ray.origin.y / -ray.direction.y);
		Assert.Equal(16.8f, effect.position.y);
		Assert.InRange(effect.position.x - ground.x, -0.5f, 0.5f);
		Assert.InRange(effect.position.z - ground.z, -0.5f, 0.5f);
		Assert.NotNull(Find<Transform>("ChargeCollision(Clone)"));
	}

	[Fact]
	public void PinchingOutZoomsInAndPinchingInZoomsBackOut()
	{
		Resume(1);
		Do("pinch 100", "wait 0.5");
		Assert.True(Camera.main.fieldOfView <= 20);
		Assert.True(Shown("crosshair_zoom") && !Shown("crosshair"));
		Do("pinch -100", "wait 1");
		// Zooming back out restores the 60 degree field of view and a camera pitch of about 20
		// degrees.
		Assert.Equal(60, Camera.main.fieldOfView);
		Assert.True(Shown("crosshair"));
		Assert.InRange(Camera.main.transform.eulerAngles.x, 19.9f, 20.1f);
	}

	[Fact]
	public void PauseStopsTimeUntilResumedOrLeftForTheMenu()
	{
		Resume(1);
		Do("tap 456 296");
		float time = Time.time;
		Do("wait 1");
		Assert.True(SystemLib.isPause);
		// Time.time stays equal across the wait only if no frame added game time; Engine.Step adds
		// FrameTime times timeScale, so timeScale was 0 while paused.
		Assert.Equal(time, Time.time);
		Assert.True(Shown("resume") && Shown("back2menu"));
		// Resuming removes the Effect objects and restores timeScale 1; leaving for the menu below
		// ends the pause the same way.
		Do("tap 100 100", "tap 260 185", "wait 0.1");
		Assert.False(SystemLib.isPause);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Effect"));
		Assert.Equal(1, Time.timeScale);
		Do("tap 456 296", "tap 260 125", "wait 0.1");
		Assert.Equal("mainmenu", Scene);
		Assert.Equal(1, Time.timeScale);
		Assert.False(SystemLib.isPause);
	}

	[Fact]
	public void ACampsLifeSetsItsBuildingAndTag()
	{
		Resume(1);
		Camp camp = CampOf(2);
		Do("hit 2 OrgeArrowATK");
		Assert.Equal(-70, camp.Life);
		Assert.Equal("CollapseCamp", camp.tag);
		Assert.Equal(0, Find<GUITexture>("HP2").pixelInset.width);
		// The wait lets the camp swap its building; a further OrgeATK on the collapsed camp leaves
		// Life at -70.
		Do("wait 0.1", "hit 2 OrgeATK");
		Assert.Equal("Building0(Clone)", GameObject.FindGameObjectsWithTag("Camp02").Single().name);
		Assert.Equal(-70, camp.Life);

		camp = CampOf(1);
		// Life is written directly; 7500 and 1500 of 20000 pick different buildings and collider
		// sizes.
		camp.MaximumLife = 20000;
		camp.Life = 7500;
		Do("wait 0.1");
		Assert.Equal("Building8(Clone)", GameObject.FindGameObjectsWithTag("Camp01").Single().name);
		Assert.Equal(new Vector3(3, 3, 2).ToString(), camp.CampCollider.size.ToString());
		camp.Life = 1500;
		Do("wait 0.1");
		Assert.Equal("Building2(Clone)", GameObject.FindGameObjectsWithTag("Camp01").Single().name);
		// Lowering MaximumLife to 80 under the current 1500 brings Life down to 80 and marks the
		// camp CompletedCamp.
		camp.MaximumLife = 80;
		Do("wait 0.1");
		Assert.Equal(80, camp.Life);
		Assert.Equal("CompletedCamp", camp.tag);
	}

	[Fact]
	public void ALevelIsWonWithThreeCompletedCampsAndNoEnemy()
	{
		Resume(2);
		Player player = Camera.main.GetComponent<Player>();
		Assert.Equal(26000, player.BonusScore(1000));
		Assert.Equal(-2000, player.BonusScore(1900));
		// Completed camps alone do not end the level: after Win and 6 s the scene is still
		// gameplay2, and it moves on only after SpellAtEnemy and 5.5 s more.
		Win();
		Do("wait 6");
		Assert.Equal("gameplay2", Scene);
		SpellAtEnemy();
		Do("wait 5.5");
		Assert.Equal("upgradeskill", Scene);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));

		// Level 3 with fullstory at 0 goes to purchase instead, and the saved Level stays 3.
		Do("load gameplay3", "wait 0.1");
		PlayerPrefs.SetInt("fullstory", 0);
		Win();
		SpellAtEnemy();
		Do("wait 5.5");
		Assert.Equal("purchase", Scene);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));

		Do("load mainmenu");
		Resume(7, "HealLevel 3");
		// Score and total time are set directly so the final saved score and high score can be
		// checked against 36000.
		SystemLib.score = 10000;
		SystemLib.totalTime = 1000;
		Win();
		SpellAtEnemy();
		Do("wait 5.5");
		Assert.Equal("game_end", Scene);
		Assert.Equal(36000, PlayerPrefs.GetInt("score"));
		Assert.Equal(36000, SystemLib.highscore[0]);
		Assert.Equal(0, HighscoreManager.newHigh);
		Assert.False(PlayerPrefs.HasKey("Resume") || PlayerPrefs.HasKey("HealLevel"));
		Assert.Equal(1, SystemLib.HealLevel);
	}

	/// <summary>
	/// Puts all three camps at Life 80 at once rather than raising them by play.
	/// </summary>
	private static void Win()
	{
		for (int n = 1; n <= 3; n++)
			CampOf(n).Life = 80;
	}

	[Fact]
	public void ALevelIsLostWithThreeCollapsedCampsThenRetriedOrGivenUp()
	{
		Resume(2, "Barrier 1");
		SystemLib.score = 6000;
		Lose();
		// The switch to gameover falls between 2.9 and 3.1 s after the third camp collapses.
		Do("wait 2.9");
		Assert.Equal("gameplay2", Scene);
		Do("wait 0.2");
		Assert.Equal("gameover", Scene);
		Do("tap 170 75", "tap 170 75", "wait 1.5");
		// The three rounds end differently: the first returns to gameplay2 with the saved score
		// cut from 6000 to 1000, the second leaves score 0 with Resume kept, the third reaches
		// highscore with Barrier and Resume deleted.
		Assert.Equal("gameplay2", Scene);
		Assert.Equal(1000, PlayerPrefs.GetInt("score"));
		Lose();
		Do("wait 3.1", "tap 170 75", "tap 330 75", "wait 1.5");
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
		Assert.True(PlayerPrefs.HasKey("Resume"));
		Lose();
		Do("wait 3.1", "tap 330 75", "wait 1.5");
		Assert.Equal("highscore", Scene);
		Assert.False(PlayerPrefs.HasKey("Barrier") || PlayerPrefs.HasKey("Resume"));
		Assert.False(SystemLib.Barrier);
	}

	private void Lose()
	{
		Do("hit 1 OrgeATK", "hit 2 OrgeATK", "hit 3 apocalypes");
	}

	[Fact]
	public void TheHudShowsTheUnlockedSkillsThePaddedScoreAndTheTime()
	{
		Resume(1, "HealLevel 3", "SummonFreeze 1", "Barrier 1");
		Assert.True(new[] { "Heal1", "Heal2", "Heal3", "Summon2", "Barrier" }.All(Shown));
		Assert.False(Shown("Summon1") || Shown("ChargeBar"));
		GUIText score = Find<GUIText>("score");
		// Each pair is a score and its six-digit text: 42 pads to 000042, -5 shows 000000, and
		// 1000000 is capped at 999999.
		foreach (var shown in new[] { Tuple.Create(42, "000042"), Tuple.Create(-5, "000000"), Tuple.Create(123456, "123456"), Tuple.Create(1000000, "999999") })
		{
			SystemLib.score = shown.Item1;
			// 0.02 s is Engine.FrameTime, one frame.
			Do("wait 0.02");
			Assert.Equal(shown.Item2, score.text);
		}
		Do("wait 65");
		// 65 s of play reads as 01:05, minutes then seconds.
		Assert.Equal("01:05", Find<GUIText>("time").text);
	}

	[Fact]
	public void ScreensScaleToTheScreenAndEffectsGoAfterTheirLifeTime()
	{
		Screen.width = 960;
		Screen.height = 640;
		Do("load how_to_play");
		// At 960 by 640 the background fills the screen, and below the HUD bar spans the full
		// width at 120 pixels high.
		Assert.Equal(new Rect(0, 0, 960, 640).ToString(), Find<GUITexture>("background").pixelInset.ToString());
		Do("load mainmenu");
		Resume(1);
		Assert.Equal(new Rect(0, 0, 960, 120).ToString(), Find<GUITexture>("hud_bar").pixelInset.ToString());
		Do("tap 100 100", "wait 0.9");
		Assert.NotNull(Find<Transform>("Spell(Clone)"));
		// The spell is gone between 0.9 and 1.1 s; Engine removes a doomed object in the first
		// frame whose Time.time has reached its due time.
		Do("wait 0.2");
		Assert.Null(Find<Transform>("Spell(Clone)"));
	}
}
