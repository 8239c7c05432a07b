/*
 * Checks the rules under the jobs: scene switches, score tables, point totals, hit counting,
 * unlocks and settings. Some tests call script methods directly or set GameScript statics, while
 * others play scenes the way Jobs does. Seed writes a table's slots as score,name strings, and
 * Table reads back the scores of slots 0 to 4 as one comma-joined line, so a single assertion
 * checks a whole table.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class Rules : Playing
{
	/// <summary>
	/// For example, Seed(key, 20, 15) stores key0 and key1; later slots are left as they are.
	/// </summary>
	static void Seed(string key, params int[] scores)
	{
		for (int n = 0; n < scores.Length; n++)
			PlayerPrefs.SetString(key + n, scores[n] + ",Ann");
	}

	static string Table(string key)
	{
		return string.Join(",", Enumerable.Range(0, 5).Select(n => PlayerPrefs.GetString(key + n).Split(',')[0]));
	}

	[Fact]
	public void UnlockedAdvancedPlaysTheAdvancedGame()
	{
		// AdvancedLocked 1 is expected to open advanced play: no lock is drawn, and the button
		// starts a game with GameType 1.
		PlayerPrefs.SetInt("AdvancedLocked", 1);
		Assert.DoesNotContain("lock: texture", Play("MainMenu_Scene", "look"));
		Assert.Contains("scene Game_Scene1", Run("press PlayAdvanced"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameType"));
	}

	[Theory]
	[InlineData("MainMenu_Scene", "press Settings", "Settings_Scene")]
	[InlineData("MainMenu_Scene", "press HighScores", "HiScore_Scene")]
	[InlineData("Game_Scene1", "key escape", "MainMenu_Scene")]
	[InlineData("Game_Scene1", "press exit", "MainMenu_Scene")]
	[InlineData("HiScore_Scene", "press Back", "MainMenu_Scene")]
	[InlineData("HiScore_Scene", "key escape", "MainMenu_Scene")]
	[InlineData("Settings_Scene", "press Back", "MainMenu_Scene")]
	[InlineData("Settings_Scene", "key escape", "MainMenu_Scene")]
	[InlineData("GameMode_Scene", "press GO BACK", "MainMenu_Scene")]
	[InlineData("GameMode_Scene", "press 3 POINT CHALLENGE", "Game_Scene1")]
	public void ButtonsAndEscapeOpenTheirScenes(string scene, string command, string next)
	{
		// The first second lets the scene start, and the two seconds after the command cover any
		// delay before the next scene loads.
		Play(scene, "wait 1");
		Assert.Contains("scene " + next, Run(command, "wait 2"));
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		Play("MainMenu_Scene", "key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheAdIsMadeOnceARun()
	{
		// createAds is private and static, so it is set by reflection; the reload is expected not
		// to make a second ad.
		typeof(MainMenuGUI).GetField("createAds", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		Assert.Contains("adSpace(Clone)", Play("MainMenu_Scene", "look"));
		Assert.DoesNotContain("adSpace(Clone)", Run("load MainMenu_Scene", "look"));
	}

	[Theory]
	[InlineData(0, 12, "20,15,12,10,5", 2)]
	[InlineData(0, 15, "20,15,15,10,5", 2)]
	[InlineData(0, 0, "20,15,10,5,0", -1)]
	[InlineData(1, 12, "20,15,12,10,5", 2)]
	public void AScoreGoesIntoTheFirstSlotItBeats(int gameType, int score, string table, int index)
	{
		// Starting from 20,15,10,5,0: a score of 12 takes index 2 and pushes the 0 out. A score of
		// 15 also lands at index 2, after the equal score. A score of 0 beats nothing, leaving the
		// table unchanged and the index at -1. The other type's table stays unwritten.
		string key = gameType == 0 ? " Your Best Scores score" : "Advanced score";
		PlayerPrefs.SetInt("GameType", gameType);
		Seed(key, 20, 15, 10, 5, 0);
		new GameScript().insertScore(score);
		Assert.Equal(table, Table(key));
		Assert.Equal(index, PlayerPrefs.GetInt("newScoreIndex"));
		Assert.False(PlayerPrefs.HasKey((gameType == 0 ? "Advanced score" : " Your Best Scores score") + "0"));
	}

	[Fact]
	public void MissingSlotsAreSeededWithNoScore()
	{
		// With nothing seeded, the score takes slot 0 and the other four slots become 0,No Score.
		new GameScript().insertScore(7);
		Assert.Equal("7,0,0,0,0", Table(" Your Best Scores score"));
		Assert.Equal("0,No Score", PlayerPrefs.GetString(" Your Best Scores score4"));
	}

	[Theory]
	[InlineData(995, 1005)]
	[InlineData(1000, 1000)]
	public void TotalPointsStopGrowingAt1000(int before, int after)
	{
		// Points are added only while the total is below 1000, so 995 + 10 ends at 1005 while 1000
		// stays put.
		PlayerPrefs.SetInt("TotalPoints", before);
		new GameScript().AddToTotalPoints(10);
		Assert.Equal(after, PlayerPrefs.GetInt("TotalPoints"));
	}

	[Fact]
	public void AHitNeedsAboveRimAndBothScoreTriggersAndCountsOnce()
	{
		// The first Update lacks aboveRim and counts nothing. Each loop then raises the flags
		// twice but counts once, so three shots give 3, and timeleft rises from 50 to 51.
		GameScript.consecutiveHits = 0;
		GameScript.timeleft = 50;
		BasketballScript ball = new BasketballScript { hitScore1 = true, hitScore2 = true, hitScore3 = true };
		ball.Update();
		Assert.Equal(0, GameScript.consecutiveHits);
		for (int shot = 0; shot < 3; shot++)
		{
			ball.aboveRim = ball.hitScore1 = ball.hitScore2 = true;
			ball.Update();
			ball.aboveRim = ball.hitScore1 = ball.hitScore2 = true;
			ball.Update();
			ball.unprocessball();
		}
		Assert.Equal(3, GameScript.consecutiveHits);
		Assert.Equal(51, GameScript.timeleft);
	}

	[Fact]
	public void LeavingTheFloorClearsTheScoreFlags()
	{
		// Sound is turned off, and the exit message is sent straight to a ball that is outside any
		// scene.
		GameScript.sound_setting = 0;
		BasketballScript ball = new BasketballScript { hitScore1 = true, hitScore2 = true };
		ball.OnCollisionExit(new Collision { gameObject = new GameObject("floor") });
		Assert.False(ball.hitScore1 || ball.hitScore2);
		Assert.True(ball.hitFloor);
	}

	[Fact]
	public void ARimShotPlaysItsSoundAndMissesAsABrick()
	{
		// These flags are GameScript statics that Playing does not reset. Ending the swipe at y
		// 393 rather than 401 is expected to hit the rim, leave t1 at texture 0 and count as a
		// brick, not an air ball.
		GameScript.toProcessAirBall = GameScript.toProcessBrick = false;
		PlayerPrefs.SetInt("sound_setting", 1);
		string seen = Play("Game_Scene1", "wait 7", "swipe 160 101 160 393", "wait 2.2", "look");
		Assert.Contains("rimSound(Clone)", seen);
		Assert.Contains("t1: texture 0", seen);
		Run("wait 2", "load MainMenu_Scene");
		Assert.True(GameScript.toProcessBrick);
		Assert.False(GameScript.toProcessAirBall);
	}

	// A touch's phase lasts one frame, so a swipe whose Began and Ended fall on frames without a
	// physics step still throws.
	[Fact]
	public void ASwipeThrowsAtAHigherFrameRate()
	{
		Play("Game_Scene1");
		// Set after Play, so the waits and the swipe run at 100 frames a second.
		Time.deltaTime = 0.01f;
		Assert.Contains("t1: texture 1", Run("wait 7.01", "swipe 160 101 160 401", "wait 3", "look"));
	}

	[Fact]
	public void AFingerHeldStillDropsTheBall()
	{
		// With no swipe the ball is expected to fall, leaving the lowest ball between y -10 and 5.
		Play("Game_Scene1", "wait 7", "hold 160 101 150");
		Assert.InRange(Engine.objects.Where(o => o.name == "ball").Min(o => o.transform.position.y), -10, 5);
	}

	[Fact]
	public void EachUnlockIsGrantedOnce()
	{
		PlayerPrefs.SetInt("UnLockedHands", 1);
		PlayerPrefs.SetInt("TotalPoints", 1000);
		Play("HiScore_Scene");
		HiScoreGUI scores = Find("HiScores").GetComponent<HiScoreGUI>();
		// It is called twice with 1000 total points, yet UnLockedHands is expected to end at 4
		// with hand3 shown, while Advanced50 stays 0.
		scores.CheckForUnlock(120);
		scores.CheckForUnlock(120);
		Assert.Equal(4, PlayerPrefs.GetInt("UnLockedHands"));
		Assert.Equal("hand3", scores.handImage.texture.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Advanced50"));
	}

	[Fact]
	public void AnAdvancedScoreOf50UnlocksAHand()
	{
		PlayerPrefs.SetInt("GameType", 1);
		PlayerPrefs.SetInt("UnLockedHands", 1);
		Play("HiScore_Scene");
		Find("HiScores").GetComponent<HiScoreGUI>().CheckForUnlock(100);
		Assert.Equal(2, PlayerPrefs.GetInt("UnLockedHands"));
		Assert.Equal(0, PlayerPrefs.GetInt("Noraml100"));
	}

	[Theory]
	[InlineData(80, 1)]
	[InlineData(79, 0)]
	public void AShownScoreOf80UnlocksAdvanced(int score, int unlocked)
	{
		// The score goes into the third advanced slot; 80 unlocks advanced and 79 does not.
		Seed("Advanced score", 0, 0, score);
		Play("HiScore_Scene", "press Advanced");
		Assert.Equal(unlocked, PlayerPrefs.GetInt("AdvancedLocked"));
	}

	[Fact]
	public void TheTabsSwitchTables()
	{
		// Only the advanced table is seeded, so name0 differs between the two tabs.
		Seed("Advanced score", 7);
		string seen = Play("HiScore_Scene", "press Advanced", "look");
		Assert.Contains("background: texture advancedBackground", seen);
		Assert.Contains("name0: text \"Ann\"", seen);
		seen = Run("press Normal", "look");
		Assert.Contains("background: texture normalBackground", seen);
		Assert.Contains("name0: text \"No Score\"", seen);
	}

	[Fact]
	public void TheBannerSlidesAfterTheName()
	{
		PlayerPrefs.SetInt("UnLockedHands", 1);
		Seed(" Your Best Scores score", 100);
		PlayerPrefs.SetInt("newScore", 1);
		Assert.Contains("unlock 100", Play("HiScore_Scene", "wait 2"));
		Transform bar = Find("achievmentBar").transform;
		// The bar waits at x 1.5 until a name is typed. It is at 0.5 two seconds later and at -0.5
		// after five more, checked to two decimals.
		Assert.Equal(1.5f, bar.position.x);
		Run("press Ok", "type Bo", "wait 2");
		Assert.Equal(0.5f, bar.position.x, 2);
		Run("wait 5");
		Assert.Equal(-0.5f, bar.position.x, 2);
		Assert.Equal(2, PlayerPrefs.GetInt("UnLockedHands"));
	}

	[Fact]
	public void ALockedHandOpensTheRequirementsAndIsNotChosen()
	{
		Assert.Contains("How To Unlock", Play("Settings_Scene", "press hand4", "look"));
		Assert.False(PlayerPrefs.HasKey("Hands"));
		Run("press Ok", "press hand1");
		Assert.Equal(1, PlayerPrefs.GetInt("Hands"));
	}

	[Theory]
	[InlineData("Clear Normal", false, true)]
	[InlineData("Clear Advanced", true, false)]
	[InlineData("Clear Both", false, false)]
	[InlineData("CANCEL", true, true)]
	public void ClearScoresClearsTheChosenTables(string button, bool normalKept, bool advancedKept)
	{
		// Each button removes slot 0 of the tables it names; CANCEL removes none, and no button
		// sets Hands.
		Seed(" Your Best Scores score", 5);
		Seed("Advanced score", 5);
		Play("Settings_Scene", "press ClearScores", "press " + button, "look");
		Assert.Equal(normalKept, PlayerPrefs.HasKey(" Your Best Scores score0"));
		Assert.Equal(advancedKept, PlayerPrefs.HasKey("Advanced score0"));
		Assert.False(PlayerPrefs.HasKey("Hands"));
	}

	[Fact]
	public void MusicStaysSilentWhenOff()
	{
		PlayerPrefs.SetInt("music_setting", 0);
		Play("GameMode_Scene", "wait 1");
		Assert.False(Find("GameMode").GetComponent<AudioSource>().isPlaying);
		// With music off, the music neither plays nor keeps any volume.
		Assert.Equal(0, Find("GameMode").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void CreditsGoBackByThemselvesAfter65Seconds()
	{
		// The return to the menu is expected between 64.9 and 65.1 seconds.
		Assert.DoesNotContain("scene MainMenu_Scene", Play("Credits_Scene", "wait 64.9"));
		Assert.Contains("scene MainMenu_Scene", Run("wait 0.2"));
	}
}
