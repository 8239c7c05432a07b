/*
 * Plays the game's scenes through text commands and checks what they print, the objects they leave
 * and the PlayerPrefs they write. Playing empties PlayerPrefs before each test. Play starts a
 * scene on a new writer, and Run clears that writer before its commands, so each Run returns only
 * its own output.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state (PlayerPrefs, GameScript's statics), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example from its start with its own commands, on fresh PlayerPrefs.
public abstract class Playing
{
	/// <summary>
	/// Set by Play, so calling Run before any Play would fail on a null writer.
	/// </summary>
	StringWriter output;

	protected Playing()
	{
		PlayerPrefs.values.Clear();
	}

	// Starts the example on the scene, runs the commands and returns what they printed.
	protected string Play(string scene, params string[] commands)
	{
		output = new StringWriter();
		Program.Start(scene, output);
		return output + Run(commands);
	}

	protected string Run(params string[] commands)
	{
		// Without this clear, the DoesNotContain checks in the tests would also see lines printed
		// by earlier commands.
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			Program.Run(command);
		return output.ToString();
	}

	protected static GameObject Find(string name)
	{
		// Returns null when no object has the name, which is how CameraIntro checks that intro is
		// gone.
		return Engine.objects.FirstOrDefault(o => o.name == name);
	}
}

// Each job of the game, as a player would do it.
public class Jobs : Playing
{
	[Fact]
	public void MainMenu()
	{
		Play("MainMenu_Scene");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "UnLockedHands", "sound_setting", "music_setting" }.Select(PlayerPrefs.GetInt));
		Assert.Contains("GUI Box \"How To Unlock\"", Run("press PlayAdvanced", "look"));
		Assert.DoesNotContain("How To Unlock", Run("press Ok", "look"));
		Assert.Contains("scene Game_Scene1", Run("press PlayNormal"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameType"));
	}

	[Fact]
	public void ARound()
	{
		PlayerPrefs.SetInt("sound_setting", 1);
		PlayerPrefs.SetInt("Hands", 2);
		// The swipe up the middle of the screen is expected to score, so the look shows hand2
		// (from Hands 2) and the sounds of a made shot.
		string seen = Play("Game_Scene1", "wait 7", "swipe 160 101 160 401", "wait 3", "look");
		Assert.Contains("hands: texture hand2", seen);
		Assert.Contains("t1: texture 1", seen);
		Assert.Contains("s2: texture 2", seen);
		Assert.Contains("successSound(Clone)", seen);
		Assert.Contains("backboardSound(Clone)", seen);
		Assert.Contains("bounceSound1(Clone)", seen);
		// After 7 + 3 + 87 = 97 seconds the whistle has sounded; at 99.5 seconds no scene has
		// loaded yet, and at 100.5 the score screen has.
		Assert.Contains("whistleSound(Clone)", Run("wait 87", "look"));
		Assert.DoesNotContain("scene", Run("wait 2.5"));
		Assert.Contains("scene HiScore_Scene", Run("wait 1"));
		Assert.Equal("1,Player", PlayerPrefs.GetString(" Your Best Scores score0"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalPoints"));
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void AdvancedHoop(int gameType, bool moves)
	{
		// At 11.8 seconds the hoop is at z 38 for both game types; 0.4 seconds later only GameType
		// 1 has moved it.
		PlayerPrefs.SetInt("GameType", gameType);
		Play("Game_Scene1", "wait 7", "swipe 160 101 160 401", "wait 4.8");
		Assert.Equal(38, Find("hoop").transform.position.z);
		Run("wait 0.4");
		Assert.Equal(moves, Find("hoop").transform.position.z != 38);
	}

	[Fact]
	public void CameraIntro()
	{
		// The camera is checked at 2.9, 4.5 and 6.1 seconds: it starts still, is partway along z,
		// then ends at its last position with intro removed.
		Play("Game_Scene1", "wait 2.9");
		Assert.Equal("(0, 12, 0)", Find("Main Camera").transform.position.ToString());
		Run("wait 1.6");
		Assert.InRange(Find("Main Camera").transform.position.z, 4, 8);
		Run("wait 1.6");
		Assert.Equal("(0, 8, 11.5)", Find("Main Camera").transform.position.ToString());
		Assert.Null(Find("intro"));
	}

	[Fact]
	public void HighScores()
	{
		PlayerPrefs.SetString(" Your Best Scores score0", "30,Player");
		PlayerPrefs.SetInt("newScore", 1);
		PlayerPrefs.SetInt("newScoreIndex", 0);
		Assert.Contains("GUI Box \"NEW HIGHSCORE\"", Play("HiScore_Scene", "look"));
		Assert.Contains("keyboard open", Run("press Ok", "look"));
		// The expected name is the typed text cut to its first ten characters, and it is saved
		// back alongside the score.
		Assert.Contains("name0: text \"Christophe\"", Run("type Christopher Robin", "look"));
		Assert.Equal("30,Christophe", PlayerPrefs.GetString(" Your Best Scores score0"));
	}

	[Fact]
	public void Settings()
	{
		// The label follows the setting: pressing On writes 0 and shows Off, and pressing Off
		// writes 1.
		string seen = Play("Settings_Scene", "press On", "press hand1", "look");
		Assert.Equal(0, PlayerPrefs.GetInt("sound_setting"));
		Assert.Equal(1, PlayerPrefs.GetInt("Hands"));
		Assert.Contains("GUI Button \"Off\"", seen);
		Run("press Off");
		Assert.Equal(1, PlayerPrefs.GetInt("sound_setting"));
	}

	[Fact]
	public void GameMode()
	{
		PlayerPrefs.SetInt("music_setting", 1);
		// The scene is expected to load more than 0.8 and at most 1.3 seconds after the FREESTYLE
		// press, and leaving stops the music.
		Play("GameMode_Scene", "wait 1");
		AudioSource music = Find("GameMode").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.InRange(music.volume, 0.4f, 0.6f);
		Assert.DoesNotContain("scene", Run("press FREESTYLE", "wait 0.8"));
		Assert.Equal(4, PlayerPrefs.GetInt("gameMode"));
		Assert.Contains("scene Game_Scene1", Run("wait 0.5"));
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void Credits()
	{
		string seen = Play("Credits_Scene", "look");
		Assert.Equal(9, seen.Split('\n').Count(line => line.StartsWith("creditLine(Clone): text")));
		// This is the first credit line in Engine.objects, held as a reference so its position can
		// be read after the wait.
		GameObject first = Engine.objects.First(o => o.name == "creditLine(Clone)");
		Run("wait 1");
		Assert.InRange(first.transform.position.z, 17, 17.3);
		Assert.Contains("scene MainMenu_Scene", Run("press GO BACK", "wait 0.5"));
	}

	[Fact]
	public void Info()
	{
		Assert.Contains("GUI Window \"Info\"", Play("MainMenu_Scene", "press info", "look"));
		Assert.DoesNotContain("GUI Window", Run("press Ok", "look"));
	}

	[Fact]
	public void ScreenRotation()
	{
		Play("MainMenu_Scene", "press Settings", "orient upsidedown");
		Assert.Equal(iPhoneScreenOrientation.PortraitUpsideDown, iPhoneSettings.screenOrientation);
		Run("load Game_Scene1", "orient portrait");
		Assert.Equal(iPhoneScreenOrientation.Portrait, iPhoneSettings.screenOrientation);
	}
}
