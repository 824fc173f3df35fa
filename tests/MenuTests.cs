/*
 * These tests drive the game through scripted "wait", "tap" and "load" lines and check the loaded
 * scene, which GUITextures are enabled, PlayerPrefs and SystemLib's static state. Each test starts
 * from a fresh main menu, because Play's constructor resets SystemLib and builds a new Host. Taps
 * are screen points: 240 165 is new game, 240 125 resume, 240 85 leaderboard and 240 45 how to
 * play, while 450 25 and 80 25 go forward and back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens around the field: main menu, new game, resume, help, leaderboard, ending and the
/// highscore table.
/// </summary>
public class MenuTests : Play
{
	[Fact]
	public void MainMenuShowsItsButtonsAfterSixSecondsAndResumeOnlyForASavedGame()
	{
		// Waits of 5.9 and then 0.2 seconds fall on either side of the six-second point where the
		// buttons appear.
		Do("wait 5.9");
		Assert.False(Shown("newgame"));
		Do("wait 0.2");
		Assert.True(Shown("newgame") && Shown("leaderboard") && Shown("howToPlay"));
		Assert.False(Shown("resume"));
		// The resume button is hidden here, so a tap on its spot must leave the menu in place.
		Do("tap 240 125", "wait 2");
		Assert.Equal("mainmenu", Scene);
		// In the default table, row 0 holds 5000 points and 1000 seconds, and row 9 holds 500
		// points and 5500 seconds.
		for (int i = 0; i < 10; i++)
		{
			Assert.Equal(5000 - 500 * i, PlayerPrefs.GetInt("highscore" + i));
			Assert.Equal(1000 + 500 * i, PlayerPrefs.GetFloat("hightime" + i));
		}

		new Host(null);
		// Resume is set after the new Host is built, so this passes only if the menu reads the
		// pref when its buttons appear.
		PlayerPrefs.SetInt("Resume", 1);
		Do("wait 6.1");
		Assert.True(Shown("resume"));
	}

	[Fact]
	public void NewGameClearsTheSavedRunAndStartsTheStoryAtLevelOne()
	{
		PlayerPrefs.SetInt("Resume", 1);
		PlayerPrefs.SetInt("Level", 4);
		PlayerPrefs.SetInt("HealLevel", 3);
		PlayerPrefs.SetInt("ChargeSpell", 1);
		PlayerPrefs.SetInt("score", 900);
		Do("wait 6.1", "tap 240 165");
		// The tapped button dims and the score pref is cleared at once, but the scene changes only
		// after more than a second.
		Assert.Equal(0.2f, Find<GUITexture>("newgame").color.a);
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
		Do("wait 1.2");
		Assert.Equal("mainmenu", Scene);
		Do("wait 0.2");
		// The screen logs each scene load; Replace removes carriage returns so the match works
		// with either newline style.
		Assert.Contains("scene loaddata\nscene story", screen.ToString().Replace("\r", ""));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(1, PlayerPrefs.GetInt("Resume"));
		Assert.Equal(1, PlayerPrefs.GetInt("HealLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("ChargeSpell"));
		Assert.Equal(0, SystemLib.score);
		Assert.False(SystemLib.Charge);
	}

	[Fact]
	public void ResumeLoadsTheSavedLevelWithTheSavedUpgrades()
	{
		PlayerPrefs.SetInt("score", 1234);
		// Only these upgrades are saved, so the others must stay off and SummonFreeze must not be
		// written.
		Resume(3, "HealLevel 2", "SummonSlow 1", "ChargeSpell 1");
		Assert.Equal(3, SystemLib.Level);
		Assert.Equal(2, SystemLib.HealLevel);
		Assert.True(SystemLib.Summon1 && SystemLib.Charge);
		Assert.False(SystemLib.Summon2 || SystemLib.Barrier);
		Assert.Equal(0, PlayerPrefs.GetInt("SummonFreeze"));
		Assert.Equal(1234, SystemLib.score);
	}

	[Fact]
	public void HowToPlayGoesBackToTheMenuOrOnToTheFirstLevel()
	{
		Do("wait 6.1", "tap 240 45", "wait 1.5");
		Assert.Equal("how_to_play", Scene);
		Assert.False(Shown("play"));
		Do("tap 450 25", "wait 1.5");
		Assert.Equal("how_to_play", Scene);
		Do("tap 80 25", "wait 1.5");
		Assert.Equal("mainmenu", Scene);

		// When reached from new game, the back button is hidden and forward leads to gameplay1.
		Do("wait 6.1", "tap 240 165", "wait 1.5", "load how_to_play", "wait 0.1");
		Assert.False(Shown("back"));
		Do("tap 450 25", "wait 1.5");
		Assert.Equal("gameplay1", Scene);
	}

	[Fact]
	public void TheLeaderboardButtonOpensTheBoardTheScoreWasReportedTo()
	{
		Do("wait 0.1");
		PlayerPrefs.SetInt("score", 987654);
		Do("load highscore", "wait 0.1", "tap 450 25", "wait 1.5");
		Assert.Equal("mainmenu", Scene);
		Do("wait 6.1", "tap 240 85");
		Assert.Contains("1. Player 987654", screen.ToString());
	}

	[Fact]
	public void TheEndingLeadsToTheHighscores()
	{
		Do("wait 0.1", "load game_end", "wait 1");
		Assert.Equal("game_end", Scene);
		Do("tap 450 25", "wait 1.5");
		Assert.Equal("highscore", Scene);
	}

	[Fact]
	public void TheHighscoreScreenShowsTheTableHighlightsTheNewestAndReportsOnce()
	{
		Do("wait 0.1");
		SystemLib.hightime[1] = 7530;
		SystemLib.score = 300;
		HighscoreManager.newHigh = 2;
		PlayerPrefs.SetInt("score", 400000);
		Do("load highscore", "wait 0.1");
		// The pref changes after the screen has loaded, so only the 400000 read at load may be
		// reported.
		PlayerPrefs.SetInt("score", 500000);
		Do("wait 0.1");
		GUIText[] rows = Enumerable.Range(1, 10).Select(i => Find<GUIText>("row" + i)).ToArray();
		// Times show as minutes:seconds: 1000 is 16:40, 7530 is 125:30 and 5500 is 91:40.
		Assert.Equal("1\t16:40\t\t5000", rows[0].text);
		Assert.Equal("2\t125:30\t\t4500", rows[1].text);
		Assert.Equal("10\t91:40\t\t500", rows[9].text);
		Assert.Equal("font_newest", rows[2].material.name);
		Assert.Equal("font", rows[3].material.name);
		Assert.False(Find<GUIText>("score").enabled);
		Do("tap 450 25");
		// This polls because the exit fade has no fixed length.
		while (Scene != "mainmenu")
			Do("wait 0.02");
		Assert.Equal(0, SystemLib.score);
		Do("wait 0.1");
		Assert.Single(screen.ToString().Split('\n'), line => line.StartsWith("score 400000 reported to com.example.game.leaderboard"));
		Assert.DoesNotContain("500000", screen.ToString());

		// With fullstory at 0, the screen shows the score in place of the table.
		PlayerPrefs.SetInt("fullstory", 0);
		Do("load highscore", "wait 0.1");
		Assert.Equal("500000", Find<GUIText>("score").text);
		Assert.False(Find<GUIText>("row1").enabled);
	}

	[Fact]
	public void CheckNewHighscoreInsertsByScoreThenTime()
	{
		Do("wait 0.1");
		SystemLib.score = 4700;
		// 4700 goes in at index 1, so the old hightime[1] of 1500 moves down to index 2.
		HighscoreManager.CheckNewHighscore(100);
		Assert.Equal(new[] { 5000, 4700, 4500, 4000, 3500, 3000, 2500, 2000, 1500, 1000 }, SystemLib.highscore);
		Assert.Equal(100, SystemLib.hightime[1]);
		Assert.Equal(1500, SystemLib.hightime[2]);
		Assert.Equal(1, HighscoreManager.newHigh);
		Assert.Equal(4700, PlayerPrefs.GetInt("highscore1"));

		SystemLib.score = 4500;
		// An equal score with a shorter time, 1200 against 1500, goes in ahead, at index 2.
		HighscoreManager.CheckNewHighscore(1200);
		Assert.Equal(2, HighscoreManager.newHigh);
		Assert.Equal(new[] { 1000f, 100, 1200, 1500 }, SystemLib.hightime.Take(4));

		SystemLib.score = 4500;
		// An equal score with a longer time, 9000, goes in after the tied rows, at index 4.
		HighscoreManager.CheckNewHighscore(9000);
		Assert.Equal(new[] { 1200f, 1500, 9000 }, SystemLib.hightime.Skip(2).Take(3));

		// 10 is below the lowest score of 1000, so the table stays unchanged.
		SystemLib.score = 10;
		int[] before = SystemLib.highscore.ToArray();
		HighscoreManager.CheckNewHighscore(50);
		Assert.Equal(before, SystemLib.highscore);
	}
}
