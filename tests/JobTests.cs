/*
 * Tests the game end to end by sending Player.Run command lines and then checking the scene, time
 * scale, StaticVariables, PlayerPrefs, playing clips and printed output. The constructor gives
 * each test a fresh console writer. It also puts back the prefs, sound and pony settings, time
 * scale, tilt and quit flag that earlier tests may have changed. Parallel runs are turned off
 * because the Engine, Time, Input and game state are static and shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Holoville.HOTween.Path;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of shared/JOBS.md, played through the player's scenes and commands.</summary>
public class JobTests {
	/// <summary>
	/// xUnit builds a new instance per test, so each test counts only its own output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		StaticVariables.soundsEnabled = true;
		StaticVariables.PonyId = 0;
		Time.timeScale = 1;
		Input.acceleration = Vector3.zero;
		Engine.quit = false;
	}

	static void Play(params string[] lines)
	{
		foreach(string line in lines)
			Player.Run(line);
	}
	static GameObject Get(string name) { return Player.Get(name); }
	static string Scene { get { return Player.Scenes[Application.loadedLevel]; } }
	/// <summary>
	/// Clip names come in the order of HudCamera's AudioSource components, not the order they were
	/// played, and the array comparisons rely on that.
	/// </summary>
	static string[] Playing() { return Get("HudCamera").GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray(); }
	static string Sprite() { return Get("Sound").GetComponent<SpriteRenderer>().sprite.name; }
	static bool Touchable(string name) { return Get(name).GetComponent<BoxCollider>().enabled; }
	int Printed(string text) { return Regex.Matches(output.ToString(), Regex.Escape(text)).Count; }
	static void WinTwoLaps()
	{
		// Two laps, each over two hurdles and the finish line, then one frame so the scripts'
		// Update runs.
		Play("enter Hurdle1 Pony", "enter Hurdle2 Pony", "enter FinishLine Pony", "enter Hurdle3 Pony", "enter Hurdle4 Pony", "enter FinishLine Pony", "frames 1");
	}

	[Fact]
	public void MainMenuOpens()
	{
		// Setting zero before the load checks that the menu sets the time scale back to 1.
		Time.timeScale = 0;
		Play("load MainMenuScene");
		string text = output.ToString();
		// Unity Ads must be initialised, not in test mode, before its ad is shown.
		Assert.True(text.IndexOf("test mode False") >= 0 && text.IndexOf("test mode False") < text.IndexOf("Unity Ads: ad shown"));
		Assert.Contains("StartApp: ad loaded", text);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new[] { "bgMusic" }, Playing());
		Assert.Equal("Sound", Sprite());
	}

	[Fact]
	public void SoundButtonFlipsTheSetting()
	{
		Play("load MainMenuScene", "down Sound");
		Assert.False(StaticVariables.soundsEnabled);
		Assert.Equal("SoundOff", Sprite());
		Assert.Empty(Playing());
		Play("down Sound");
		Assert.Equal("Sound", Sprite());
		Assert.Equal(new[] { "bgMusic" }, Playing());
	}

	[Fact]
	public void PlayOpensPonySelectionOnRelease()
	{
		Play("load MainMenuScene", "down Play");
		Assert.Contains("buttonClick", Playing());
		Assert.Equal("MainMenuScene", Scene);
		Play("up Play");
		Assert.Equal("PonySelection", Scene);
	}

	[Fact]
	public void RateUsOpensTheStoreOnRelease()
	{
		Play("load MainMenuScene", "down RateUs");
		Assert.Contains("buttonClick", Playing());
		Assert.Equal(0, Printed("OpenURL"));
		Play("up RateUs");
		Assert.Equal(1, Printed("OpenURL https://play.google.com/store/apps/details?id=com.example.kids.pony.horse.race"));
	}

	[Fact]
	public void EscapeQuitsTheMainMenu()
	{
		// A pressed key is read only in the frame after the press, so each check needs a frame.
		Play("load MainMenuScene", "frames 1");
		Assert.False(Engine.quit);
		Play("key escape", "frames 1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelSelectionOpens()
	{
		Play("load MainMenuScene");
		Time.timeScale = 0;
		Play("load LevelSelection");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Printed("StartApp: interstitial shown"));
		Assert.Equal(new[] { "bgMusic" }, Playing());
		// With no saved count the selection stores 1: only Level1's dark cover is hidden and only
		// its button takes touches.
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.False(Get("Dark1").activeSelf);
		Assert.True(Get("Dark2").activeSelf);
		Assert.True(Touchable("Level1"));
		Assert.False(Touchable("Level2"));
	}

	[Fact]
	public void LevelButtonLoadsItsLevel()
	{
		Play("load LevelSelection", "down Level1");
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
		Assert.Contains("buttonClick", Playing());
		Play("up Level1");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal("Level1", Scene);
		Play("load LevelSelection", "tap Back");
		Assert.Equal("PonySelection", Scene);
	}

	[Fact]
	public void LevelSelectionFollowsTheUnlockedCount()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		// Level4 lies past the three unlocked, so tapping it leaves the scene unchanged.
		Play("load LevelSelection", "tap Level4");
		Assert.Equal("LevelSelection", Scene);
		Assert.False(Get("Dark3").activeSelf);
		Assert.True(Get("Dark4").activeSelf);
		Play("tap Level3");
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal("Level3", Scene);
	}

	[Fact]
	public void RaceStartCountsDown()
	{
		// Counters left over from an earlier race must be cleared by loading a level.
		StaticVariables.CoinCounter = 3;
		StaticVariables.LapCounter = 2;
		Play("load Level1");
		Assert.Equal(1, Printed("AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID loaded"));
		Assert.Equal(0, StaticVariables.CoinCounter + StaticVariables.LapCounter);
		TextMesh time = Get("TimeText").GetComponent<TextMesh>();
		// The readings come after 0, 1, 61 and 121 frames in all: the text changes after the first
		// frame and then once a second.
		string[] shown = new[] { "frames 0", "frames 1", "frames 60", "frames 60" }.Select(f => { Play(f); return time.text; }).ToArray();
		Assert.Equal(new[] { "3", "2", "1", "GO" }, shown);
		Assert.False(Get("Buttons").activeSelf);
		// At 182 frames in all, just past the three-second countdown, the buttons appear; by 244
		// frames the time text is hidden.
		Play("frames 61");
		Assert.True(Get("Buttons").activeSelf);
		Assert.True(time.GetComponent<MeshRenderer>().enabled);
		Play("frames 62");
		Assert.False(time.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void RacersNeverShareAMaterial()
	{
		// Pony ids 0 to 3 and levels 1 to 5 run on cycles of 4 and 5, so the 20 loads cover every
		// pony and level pair exactly once.
		for(int i = 0; i < 20; i++) {
			StaticVariables.PonyId = i % 4;
			Play("load Level" + (i % 5 + 1));
			Material[] worn = new[] { "Pony", "Opponent1", "Opponent2" }.Select(n => Get(n).transform.GetChild(0).renderer.material).ToArray();
			Assert.Same(Get("Main").GetComponent<MainScript>().positionTextures[i % 4], worn[0]);
			Assert.Equal(3, worn.Distinct().Count());
		}
	}

	[Fact]
	public void PonyRunsOnlyAfterTheStart()
	{
		// 175 frames are about 2.92 s, still inside the 3 s countdown; 185 frames pass it.
		Play("load Level1", "frames 175");
		Assert.Equal(0, Get("Pony").transform.position.z);
		Play("frames 10");
		Assert.True(Get("Pony").transform.position.z > 0);
		Assert.Equal("Gallop", Get("Pony").animation.playing);
		// A second of race at 60 and at 30 frames a second (time scale 2: frames of 1/30 s)
		// covers the same ground.
		float start = Get("Pony").transform.position.z;
		Play("frames 60");
		float mid = Get("Pony").transform.position.z;
		Time.timeScale = 2;
		Play("frames 30");
		Assert.Equal(mid - start, Get("Pony").transform.position.z - mid, 3);
	}

	[Theory]
	[InlineData(0.05f, 0f)]
	[InlineData(0.2f, 0.2f)]
	[InlineData(0.45f, 0.5f)]
	[InlineData(0.8f, 1f)]
	[InlineData(1.5f, 0f)]
	public void TiltTurnsByBand(float tilt, float share)
	{
		// Each band is checked turning both ways. One frame at share s turns s × 100 × 1/60
		// degrees, so tilt 0.45 gives 0.83° one way and 359.17° the other after the wrap to 0–360.
		foreach(int side in new[] { 1, -1 }) {
			Play("tilt 0", "load Level1", "frames 185", "tilt " + tilt * side, "frames 1");
			Assert.Equal((360 + side * share * 100 * Engine.Step) % 360, Get("Pony").transform.eulerAngles.y, 2);
		}
	}

	[Fact]
	public void JumpBlocksTheButtonUntilItEnds()
	{
		// 185 frames put the race past its countdown before the jump.
		Play("load Level1", "frames 185", "down JumpButton");
		Animation a = Get("Pony").animation;
		Assert.Equal("Jump", a.playing);
		Assert.Equal(1.3f, a["Jump"].speed);
		Assert.False(Touchable("JumpButton"));
		int frames = 0;
		// The loop stops at 100 frames, so a jump that never ends fails the range check instead of
		// hanging; a one-second clip at speed 1.3 lasts about 46 frames.
		for(; a.playing == "Jump" && frames < 100; frames++)
			Play("frames 1");
		Assert.InRange(frames, 47, 49);
		Assert.Equal("Idle", a.playing);
		Assert.True(Touchable("JumpButton"));
		Play("key space", "frames 1");
		Assert.Equal("Jump", a.playing);
	}

	[Fact]
	public void CarrotsFillTheBarAtThree()
	{
		// An opponent's touch leaves the carrot alone. The pony's touch takes it, and the frame
		// then sweeps the destroyed carrot so Get finds nothing.
		Play("load Level1", "enter Carrot1 Opponent1", "enter Carrot1 Pony", "frames 1");
		Assert.Equal(1, StaticVariables.CoinCounter);
		Assert.Equal(new[] { "bgMusic", "ElementGetClip" }, Playing());
		Assert.Null(Get("Carrot1"));
		Play("enter Carrot2 Pony", "enter Carrot3 Pony", "enter Carrot4 Pony", "frames 1");
		Assert.Equal(3, StaticVariables.CoinCounter);
		Assert.Equal(1, Get("bar").transform.localScale.x);
	}

	[Fact]
	public void HurdleEmptiesTheBarAndCountsOnce()
	{
		// The opponent's hit changes nothing; only the pony's hit empties the bar and the carrot
		// count.
		Play("load Level1", "enter Carrot1 Pony", "enter Carrot2 Pony", "enter Carrot3 Pony", "frames 1", "hit Hurdle1 Opponent1");
		Assert.Equal(3, StaticVariables.CoinCounter);
		Play("hit Hurdle1 Pony", "frames 1");
		Assert.Equal(0, StaticVariables.CoinCounter);
		Assert.Equal(0, Get("bar").transform.localScale.x);
		Play("enter Hurdle1 Pony", "enter Hurdle1 Pony");
		Assert.Equal(1, StaticVariables.currentWaypoint);
		Assert.Equal(1, StaticVariables.WaypointReset);
	}

	[Fact]
	public void FinishLineCountsALap()
	{
		Play("load Level1", "enter Hurdle1 Pony", "enter Hurdle2 Pony", "enter FinishLine Pony");
		Assert.Equal(1, StaticVariables.LapCounter);
		Assert.Equal("1", Get("LapCounterText").GetComponent<TextMesh>().text);
		Assert.Equal(0, StaticVariables.WaypointReset);
	}

	[Fact]
	public void LapNeedsItsHurdlesEachTime()
	{
		// The finish line counts only after both lap hurdles since the last crossing: hurdle 1
		// alone, even twice, is not enough.
		Play("load Level1", "enter FinishLine Pony", "enter Hurdle1 Pony", "enter Hurdle1 Pony", "enter FinishLine Pony");
		Assert.Equal(0, StaticVariables.LapCounter);
		Play("enter Hurdle2 Pony", "enter FinishLine Pony", "enter FinishLine Pony");
		Assert.Equal(1, StaticVariables.LapCounter);
	}

	[Fact]
	public void WinningUnlocksTheNextLevelAndShowsTheResult()
	{
		Play("load MainMenuScene", "load LevelSelection", "tap Level1");
		WinTwoLaps();
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		// WinTwoLaps ended with one frame, so the result is still hidden 119 frames after the win
		// and shown by 123, about two seconds.
		Play("frames 118");
		Assert.False(Get("ResultScreen").activeSelf);
		Play("frames 4");
		Assert.True(Get("ResultScreen").activeSelf);
		Assert.Equal(0, Time.timeScale);
		// The ad is expected once in ten seconds of frames while the time scale stays 0.
		Play("frames 600");
		Assert.Equal(1, Printed("AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown"));
	}

	[Theory]
	[InlineData(5, 5, 5)]
	[InlineData(1, 4, 4)]
	public void WinningNeverUnlocksPastFiveOrLowers(int level, int unlocked, int expected)
	{
		PlayerPrefs.SetInt("SelectedLevel", level);
		PlayerPrefs.SetInt("UnlockedLevels", unlocked);
		Play("load Level" + level);
		WinTwoLaps();
		Assert.Equal(expected, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void PauseStopsTimeUntilNotNow()
	{
		Play("load MainMenuScene", "load Level1", "frames 185", "down Pause");
		Assert.Contains("buttonClick", Playing());
		Play("up Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Printed("StartApp: interstitial shown") > 0);
		Assert.True(Get("PauseScreen").activeSelf);
		Play("tap NotNow");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get("PauseScreen").activeSelf);
		Play("tap Pause", "tap PauseRestart");
		Assert.Equal("Level1", Scene);
		Assert.False(StaticVariables.StartGame);
		Play("frames 185", "tap Pause", "tap PauseMainMenu");
		Assert.Equal("MainMenuScene", Scene);
	}

	[Fact]
	public void PauseHoldsTheRaceClock()
	{
		Play("load Level1", "frames 185", "down JumpButton", "tap Pause");
		MainScript main = Get("Main").GetComponent<MainScript>();
		float left = main.LapStartTime;
		Vector3 opponent = Get("Opponent1").transform.position;
		// Time scale 0 gives a zero deltaTime, so the HOTween stub leaves the opponent where it
		// was; the lap clock and the jump are expected to hold too.
		Play("frames 120");
		Assert.Equal(left, main.LapStartTime);
		Assert.Equal(opponent, Get("Opponent1").transform.position);
		Assert.Equal("Jump", Get("Pony").animation.playing);
		Assert.True(Get("TimeText").GetComponent<MeshRenderer>().enabled);
		Play("tap NotNow", "frames 60");
		Assert.True(main.LapStartTime < left);
		Assert.NotEqual(opponent, Get("Opponent1").transform.position);
		Assert.Equal("Gallop", Get("Pony").animation.playing);
		Assert.False(Get("TimeText").GetComponent<MeshRenderer>().enabled);
	}

	[Theory]
	[InlineData("Next", "LevelSelection")]
	[InlineData("ResultMainMenu", "MainMenuScene")]
	[InlineData("ResultRestart", "Level2")]
	public void ResultScreenButtons(string button, string scene)
	{
		Play("load Level2");
		WinTwoLaps();
		// 130 frames is past the roughly 122 the result screen needs.
		Play("frames 130", "down " + button);
		Assert.Contains("buttonClick", Playing());
		Play("up " + button);
		Assert.Equal(scene, Scene);
		// The screen is either gone with its scene or inactive; ?. and NotEqual(true) accept both.
		Assert.NotEqual(true, Get("ResultScreen")?.activeSelf);
	}

	[Fact]
	public void OpponentsRunTheirPathsAndJump()
	{
		Play("load Level1", "frames 60");
		Transform opponent = Get("Opponent1").transform;
		Vector3[] path = opponent.GetComponent<HOPath>().points;
		float length = Enumerable.Range(1, path.Length - 1).Sum(i => (path[i] - path[i - 1]).magnitude);
		Vector3 second = opponent.position;
		// One second along a 150-second lap of 808 units is about 5.39 units, on the first
		// straight, heading 0°.
		Assert.Equal(length / 150, (second - path[0]).magnitude, 2);
		Assert.Equal(0, opponent.eulerAngles.y);
		// At 60 s the opponent is 0.4 of the way, 323 units. That is past the 300-unit straight
		// and heading towards -x, which is atan2(-1, 0) = -90°, stored as 270°.
		Play("frames 3540");
		Assert.Equal(270, opponent.eulerAngles.y, 2);
		// 151 s is one whole lap plus the first second, so the opponent is back at the one-second
		// point.
		Play("frames 5460");
		Assert.Equal(0, (opponent.position - second).magnitude, 1);
		// Only the opponent's own entry sets HurdleComes; the pony's does not.
		Play("enter JumpTrigger1 Pony");
		Assert.False(StaticVariables.HurdleComes);
		Play("enter JumpTrigger1 Opponent1");
		Assert.Equal("Jump", opponent.animation.playing);
		Assert.True(StaticVariables.HurdleComes);
		Play("exit JumpTrigger1 Opponent1");
		Assert.False(StaticVariables.HurdleComes);
	}

	[Fact]
	public void NoTranslationZoneHoldsThePony()
	{
		Play("load Level1", "enter NoTranslationZone Opponent1");
		Assert.False(StaticVariables.NoTranslation);
		Play("enter NoTranslationZone Pony");
		Assert.True(StaticVariables.NoTranslation);
		Play("exit NoTranslationZone Pony");
		Assert.False(StaticVariables.NoTranslation);
	}

	[Theory]
	[InlineData(0, "horseStandClip", true)]
	[InlineData(1, "SniffClip", false)]
	[InlineData(2, "eatingClip", false)]
	[InlineData(3, "kickGroundClip", false)]
	[InlineData(4, "lookAroundClip", false)]
	[InlineData(5, "trotClip", true)]
	[InlineData(6, "walkClip", true)]
	[InlineData(7, "runClip", true)]
	[InlineData(8, "singleWheenClip", false)]
	[InlineData(9, "crashClip", true)]
	[InlineData(11, "ElementGetClip", true)]
	[InlineData(12, "breathingClip", true)]
	public void EachSoundCodePlaysItsClip(int code, string clip, bool guarded)
	{
		Play("load PonySelection");
		AudioScript audio = Get("HudCamera").GetComponent<AudioScript>();
		audio.playMusic(code);
		Assert.Equal(new[] { clip }, Playing());
		// The second call comes 30 frames in, and the check 36 frames later, at 66 frames, after a
		// one-second clip played once has ended. A guarded code ignored the replay while the clip
		// was playing, so its clip is silent by then.
		Play("frames 30");
		audio.playMusic(code);
		Play("frames 36");
		Assert.Equal(!guarded, Playing().Contains(clip));
	}

	[Fact]
	public void SoundsOffOnlyStopTheMusic()
	{
		Play("load PonySelection");
		AudioScript audio = Get("HudCamera").GetComponent<AudioScript>();
		audio.playMusic(-1);
		audio.playMusic(-2);
		audio.playMusic(10);
		audio.playMusic(5);
		StaticVariables.soundsEnabled = false;
		audio.playMusic(6);
		audio.playButtonClickSound();
		Assert.Equal(new[] { "bgMusic", "trotClip" }, Playing());
		audio.playMusic(-2);
		Assert.Equal(new[] { "trotClip" }, Playing());
		StaticVariables.soundsEnabled = true;
		audio.playMusic(6);
		audio.playMusic(7);
		audio.stopWalkingSound();
		Assert.Empty(Playing());
	}

	[Fact]
	public void FrameTimeIsShownEachSecond()
	{
		Play("load MainMenuScene", "frames 122");
		// 122 frames span two whole seconds; the HUD box's third word is expected near 16.67, the
		// milliseconds of a 1/60 s frame.
		string box = Engine.boxes.Single(b => b.Key == Get("HudCamera")).Value;
		Assert.InRange(float.Parse(box.Split(' ')[2]), 16.2f, 17.2f);
	}
}
