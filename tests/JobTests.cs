/*
 * Checks the game end to end: each test drives scene run1 through Run1.Command lines and reads the
 * results from Run1.Describe, MenuRun1Script fields, PlayerPrefs and the captured console. The
 * constructor redirects Console into log, clears PlayerPrefs and then loads the scene, so each
 * test starts from a fresh scene with freshly seeded prefs. That order matters because loading
 * already prints lines and writes prefs, both of which the first test checks. Do fails the test on
 * any line Run1.Command rejects, and Race repeats taps until Cam.KetThuc turns true or 1000 rounds
 * pass.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, each through the scene and the commands of the example.
public class JobTests {
	/// <summary>
	/// Collects everything written to Console, including every Debug.Log line from the stubs, so
	/// tests can assert on ads, reports and sign-in.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests() {
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Run1.Load();
	}

	/// <summary>
	/// Looked up on each use because Run1.Load builds a new scene whose objects replace the old
	/// ones.
	/// </summary>
	static MenuRun1Script Cam { get { return GameObject.Find("Main Camera").GetComponent<MenuRun1Script>(); } }

	static void Do(params string[] lines) {
		foreach (string line in lines) {
			Assert.True(Run1.Command(line), line);
		}
	}

	// Picks the distance and taps every interval until the finish, then lets the runner coast to a
	// stop; returns the clock at the finish.
	static float Race(string distance, string interval) {
		Do(distance);
		// The cap of 1000 rounds stops a race that never finishes from looping forever.
		for (int i = 0; i < 1000 && !Cam.KetThuc; i++) {
			Do("tap", "wait " + interval);
		}
		// Read before the six-second coast, so the caller gets DemTg as it was when KetThuc turned
		// true.
		float finish = Cam.DemTg;
		Do("wait 6");
		return finish;
	}

	[Fact]
	public void LoadSeedsThePrefsShowsTheStartAndAsksForSignIn() {
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("SoLanPlay") });
		Assert.All(new[] { "HS100", "HS200", "HS1500", "HS30000" }, key => Assert.Equal(999999, PlayerPrefs.GetFloat(key)));
		Assert.Equal("Met: 0 M | time: .000 | record:  | shown: CanvasStart | sound: SpriteNoS", Run1.Describe());
		Assert.Equal(0.02f, Cam.SoundEdm.volume);
		// The stub's sign-in callback always gets false, so the game's failure line follows
		// "Sign-in asked".
		Assert.Equal(new[] { "Banner ad shown", "Play Games activated", "Sign-in asked", "Login failed for some reason" },
			log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
		Assert.Equal(Cam.ChonRoad == 1 ? "Road2" : "Road1", GameObject.Find("Road1").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(-4000, GameObject.Find("Guide").transform.position.y);
		Assert.True(GUI.color.a < 1);
		// "wait 2" runs round(120) - 1 = 119 frames in its loop plus one frame after it: 120
		// frames, 2 s of Time.
		Do("wait 2");
		Assert.Equal(0, GUI.color.a);
	}

	[Fact]
	public void EveryFourthLoadShowsAnInterstitialAndMutedMusicStaysSilent() {
		// Set after the constructor's load, so only the second Run1.Load reads these values.
		PlayerPrefs.SetInt("SoLanPlay", 3);
		PlayerPrefs.SetInt("Sound", 0);
		Run1.Load();
		Assert.Contains("Interstitial ad shown", log.ToString());
		Assert.Equal(0, Cam.SoundEdm.volume);
	}

	[Fact]
	public void PickingADistanceShowsReadyAndArmsTheTrack() {
		Do("tap", "onInstruction", "on1500");
		Assert.False(Cam.batdau);
		Assert.Contains("| shown: CanvasReady |", Run1.Describe());
		Assert.Equal(1500, Cam.QuangDuong);
		Assert.True(Cam.chuanbi);
	}

	[Fact]
	public void TapsRunTheClockAndEachTileWrapAddsFiveMetres() {
		Do("on100", "tap");
		Assert.Equal("Met: 0 M | time: .000 | record:  | shown:  | sound: SpriteNoS", Run1.Describe());
		// The wait and the tap's own frame put the taps 25 frames apart: 2 / (25 / 60 s) = 4.8.
		Do("wait 0.4", "tap");
		Assert.Equal(4.8f, Cam.speedsau, 2);
		for (int i = 0; i < 100 && Run1.Describe().StartsWith("Met: 0 M"); i++) {
			Do("tap", "wait 0.1");
		}
		// Format "##.000" gives no leading zero below 1 s, as ".000" in the first test shows.
		Assert.StartsWith("Met: 5 M | time: " + Cam.DemTg.ToString("##.000"), Run1.Describe());
		Assert.True(Cam.DemTg > 1);
		// 3.1 s without a tap is 185 loop frames plus one, 186 frames.
		Do("wait 3.1");
		Assert.Contains("| shown: CanvasGiveUp |", Run1.Describe());
	}

	[Fact]
	public void AFasterFinishIsStoredReportedAndShownAsANewRecord() {
		float finish = Race("on100", "0.1");
		Assert.Equal(finish, PlayerPrefs.GetFloat("HS100"));
		Assert.Equal("Met: 100 M | time: " + finish.ToString("##.000") + " | record: NEW RECORD | shown: CanvasGO | sound: SpriteNoS", Run1.Describe());
		Assert.True(Cam.SoundHS.isPlaying);
		Assert.False(Cam.SoundNoHS.isPlaying);
		string output = log.ToString();
		Assert.Contains("Vibrate", output);
		Assert.Contains("Score " + (long)(1000 * finish) + " reported to LEADERBOARD_ID_100", output);
		// Split yields one more piece than there are matches, so this counts four score reports.
		Assert.Equal(4, output.Split("reported to LEADERBOARD_ID_").Length - 1);
		Assert.Contains("Leaderboard LEADERBOARD_ID_100 shown", output);
	}

	[Fact]
	public void RetryLoadsANewRaceAndASlowerRunIsNoRecord() {
		float best = Race("on100", "0.1");
		Do("onRetry", "wait 3");
		// The constructor's load left SoLanPlay at 1, and the retry's load raises it to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("SoLanPlay"));
		Assert.Equal("Met: 0 M | time: .000 | record:  | shown: CanvasStart | sound: SpriteNoS", Run1.Describe());
		// Taps 0.2 s apart finish later, so HS100 must keep the earlier best.
		Race("on100", "0.2");
		Assert.True(Cam.SoundNoHS.isPlaying);
		Assert.False(Cam.SoundHS.isPlaying);
		Assert.Equal(best, PlayerPrefs.GetFloat("HS100"));
		Assert.StartsWith("Met: 100 M | time: " + Cam.DemTg.ToString("##.000") + " | record:  | shown: CanvasGO |", Run1.Describe());
	}

	[Fact]
	public void BlocksWrapIntoALaneAndATapOnOneStopsTheRunner() {
		Do("on100");
		Transform block = GameObject.Find("Block1").transform;
		// Block1 starts at y 10 in Run1.Build, so the loop taps until it has wrapped above that.
		for (int i = 0; i < 100 && block.position.y <= 10; i++) {
			Do("tap", "wait 0.1");
		}
		Assert.InRange(block.position.y, 25f, 27.5f);
		Assert.Equal(.83f, Math.Abs(block.position.x));
		Do("block");
		Assert.InRange(Cam.Speed, 0, 0.3f);
		Assert.True(Cam.SoundBup.isPlaying);
		Assert.Contains("Vibrate", log.ToString());
	}

	[Fact]
	public void TapsAfterTheFinishOrAGiveUpChangeNothing() {
		Race("on100", "0.1");
		// chamsau serves as the witness: if a later tap were handled, its value would change.
		float lastTap = Cam.chamsau;
		Do("tap", "block");
		Assert.Equal(lastTap, Cam.chamsau);
		Assert.False(Cam.SoundBup.isPlaying);

		Do("onRetry", "wait 3", "on200", "tap");
		lastTap = Cam.chamsau;
		Do("onGiveUp", "tap", "block");
		Assert.Equal(lastTap, Cam.chamsau);
		Assert.False(Cam.SoundBup.isPlaying);
	}

	[Fact]
	public void GivingUpShowsTheEndAndRampsTheMusicUp() {
		Do("on100", "tap", "onGiveUp", "wait 1");
		Assert.Contains("| shown: CanvasGO |", Run1.Describe());
		Assert.True(Cam.SoundOh.isPlaying);
		// 0.001 a frame for 61 frames.
		Assert.Equal(0.081f, Cam.SoundEdm.volume, 3);

		// Loads again without clearing prefs, so the onSound below turns Sound from 1 to 0 for the
		// second run.
		Run1.Load();
		Do("onSound", "on100", "tap", "onGiveUp", "wait 1");
		Assert.Equal(0, Cam.SoundEdm.volume);
	}

	[Fact]
	public void SoundFlipsTheSettingTheMusicAndTheButtonUntilADistanceIsPicked() {
		Do("onSound");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0, Cam.SoundEdm.volume);
		Assert.EndsWith("sound: SpriteS", Run1.Describe());
		Do("on100", "onSound");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0.02f, Cam.SoundEdm.volume);
		Assert.EndsWith("sound: SpriteS", Run1.Describe());
	}

	[Fact]
	public void TheGuideTogglesAndItsPanelSlidesBack() {
		// The guide panel starts at y -4000; 0.6 s lets it slide to 0.
		Do("onInstruction", "wait 0.6");
		Assert.Contains("| shown: CanvasStart CanvasGuide |", Run1.Describe());
		Assert.Equal(0, GameObject.Find("Guide").transform.position.y);
		Do("onInstruction");
		Assert.Contains("| shown: CanvasStart |", Run1.Describe());
	}

	[Fact]
	public void EscapeHomeNoAndYesDriveTheExitDialog() {
		Do("esc");
		Assert.Contains("CanvasExit", Run1.Describe());
		Do("esc");
		Assert.DoesNotContain("CanvasExit", Run1.Describe());
		Do("onHomeClick");
		Assert.Contains("CanvasExit", Run1.Describe());
		Do("onNOClick");
		Assert.DoesNotContain("CanvasExit", Run1.Describe());
		Do("onYESClick");
		// The stub's Application.Quit sets this flag, which also ends Run1.Main's read loop.
		Assert.True(Engine.quit);
		Assert.EndsWith("Quit" + Environment.NewLine, log.ToString());
	}

	[Fact]
	public void ShareStartsAChooserWithTheSubjectAndText() {
		Do("onShare");
		// The stub prints startActivity's argument through ToString, which lists the calls made on
		// that object; the chooser's createChooser call nests the intent's own call list.
		Assert.Matches(@"^startActivity createChooser\(setAction\(ACTION_SEND\) setType\(text/plain\) putExtra\(EXTRA_SUBJECT, .+\) putExtra\(EXTRA_TEXT, .+\), Share Via\)$",
			log.ToString().Split(Environment.NewLine).Last(l => l.Length > 0));
	}

	[Fact]
	public void RateOpensTheStore() {
		Do("onRate");
		Assert.Contains("Open URL market://details?id=APP_PACKAGE_ID", log.ToString());
	}

	[Fact]
	public void TopReportsTheFourBestsAndOpensTheLeaderboards() {
		// Only HS200 changes from the seed; 999999 as a float times 1000 rounds to 999998976,
		// while 21.5 gives 21500.
		PlayerPrefs.SetFloat("HS200", 21.5f);
		Do("onTop");
		Assert.EndsWith(string.Join(Environment.NewLine, "Score 999998976 reported to LEADERBOARD_ID_100", "Score 21500 reported to LEADERBOARD_ID_200",
			"Score 999998976 reported to LEADERBOARD_ID_1500", "Score 999998976 reported to LEADERBOARD_ID_30000", "Leaderboard list shown", ""), log.ToString());
	}

	[Fact]
	public void AchievementsReportExactlyTheThresholdsTheBestsMeet() {
		// With these bests the expected lines name ID_100_12, both ID_200 thresholds and
		// ID_30000_6000; HS1500 keeps its 999999 seed and yields nothing.
		PlayerPrefs.SetFloat("HS100", 10);
		PlayerPrefs.SetFloat("HS200", 20);
		PlayerPrefs.SetFloat("HS30000", 5500);
		Do("onArchive");
		Assert.EndsWith(string.Join(Environment.NewLine, "Progress 100% reported to ACHIEVEMENT_ID_100_12", "Progress 100% reported to ACHIEVEMENT_ID_200_26",
			"Progress 100% reported to ACHIEVEMENT_ID_200_20", "Progress 100% reported to ACHIEVEMENT_ID_30000_6000", "Achievements list shown", ""), log.ToString());
	}
}
