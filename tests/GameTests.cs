/*
 * Plays the game through Program.Command as a player would type it, then checks panel flags,
 * stored prefs, the time scale, and the advert, link and share lines the stubs print. Nearly all
 * of this state is static, so test parallelization is turned off. The constructor resets the
 * console capture, PlayerPrefs (and its file), the time scale and the scripts' static flags, then
 * calls Begin. Each test therefore starts at the main menu with an empty store. Menu and Game read
 * the panel arrays in the order the example builds them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job, played through the example's scenes and commands, each from a fresh start.
public class GameTests
{
	/// <summary>
	/// The store link that the rate and share tests expect to find in the captured output.
	/// </summary>
	const string Store = "https://play.google.com/store/apps/details?id=com.example.parkinggame";
	/// <summary>
	/// Collects every Console line, including the stubs' "Ad:", "Open:" and "Share:" lines.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (output);
		// DeleteAll also rewrites PlayerPrefs.txt, so nothing stored by an earlier test or run
		// carries over.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		// These statics outlive a scene load and a Begin, so each one is reset by hand.
		AudioListener.pause = Gamemanager.nextl = CarScript.levelFail = CarScript.levelCom = RCC_UIDashboardButton.gearD = Program.ended = false;
		// Pins the starting value, so the skip test sees the same advert order on every run.
		TypeWriter.adTurn = 2;
		Program.Begin ();
	}

	/// <summary>
	/// Only the screen of the last command is returned; the earlier screens are dropped.
	/// </summary>
	static string Do (params string[] commands)
	{
		var screen = "";
		foreach (var command in commands)
			screen = Program.Command (command);
		return screen;
	}

	static bool[] Menu () => Program.gui.Panels.Select (p => p.activeSelf).ToArray ();

	static bool[] Game () => Program.game.GamePAnel.Select (p => p.activeSelf).ToArray ();

	/// <summary>
	/// Unlock set to level - 1 opens that level's button, as the unlock test shows: 0 leaves only
	/// level 1 open, 1 opens 1 and 2. "wait 4" is 200 frames, past the moment the challenge hands
	/// over to the level.
	/// </summary>
	static void Play (int level)
	{
		PlayerPrefs.SetInt ("Unlock", level - 1);
		Do ("tap Play", "level " + level, "wait 4");
	}

	/// <summary>
	/// Clearing the buffer means a later Contains only sees output printed after this call.
	/// </summary>
	string Output ()
	{
		var text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}

	[Fact]
	public void MenuButtonsSwitchPanels ()
	{
		// Menu arrays follow main menu, level list, quit prompt, challenge.
		Do ("tap Play");
		Assert.Equal (new[] { false, true, false, false }, Menu ());
		Do ("tap Back Button");
		Assert.Equal (new[] { true, false, false, false }, Menu ());
		Do ("tap Play", "tap back");
		Assert.Equal (new[] { true, false, false, false }, Menu ());
		Do ("tap Quit");
		Assert.Equal (new[] { false, false, true, false }, Menu ());
		Do ("tap no");
		Assert.Equal (new[] { true, false, false, false }, Menu ());
	}

	[Fact]
	public void YesEndsTheGame ()
	{
		Do ("tap Quit", "tap yes");
		Assert.True (Program.ended);
	}

	[Fact]
	public void SoundChoiceIsAppliedAndRemembered ()
	{
		Do ("tap Soundon");
		Assert.True (AudioListener.pause && Program.gui.SoundBtn [1].activeSelf && !Program.gui.SoundBtn [0].activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("sound"));
		AudioListener.pause = false;
		// A second Begin without DeleteAll acts as a restart that keeps the stored sound value 2.
		Program.Begin ();
		Assert.True (AudioListener.pause && Program.gui.SoundBtn [1].activeSelf);
		AudioListener.pause = false;
		// Play passes through the level scene, so the stored mute must hold there too.
		Play (1);
		Assert.True (AudioListener.pause);
		Do ("tap Home", "tap Soundoff");
		Assert.False (AudioListener.pause || Program.gui.SoundBtn [1].activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("sound"));
	}

	[Fact]
	public void StoredSoundThreeUnpausesWhenTheMenuStarts ()
	{
		PlayerPrefs.SetInt ("sound", 3);
		AudioListener.pause = true;
		Program.Begin ();
		Assert.False (AudioListener.pause);
		Assert.True (Program.gui.SoundBtn [0].activeSelf);
	}

	[Fact]
	public void FinishingALevelOpensTheNextAndLockedLevelsAreRefused ()
	{
		// At a fresh start only level 1 is open, so "level 2" changes nothing and the challenge
		// panel stays hidden.
		Assert.EndsWith ("open levels: 1", Do ("tap Play", "level 2"));
		Assert.False (Program.gui.Panels [3].activeSelf);
		// Plays level 1 to the end: drive into the spot, park, wait for the complete panel, then
		// Next back to the level list.
		Do ("level 1", "wait 4", "spot", "tap Park", "wait 2", "tap Next");
		Assert.Equal (new[] { false, true, false, false }, Menu ());
		Assert.EndsWith ("open levels: 1 2", Do ("level 2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Unlock"));
		Assert.True (Program.gui.Panels [3].activeSelf);
	}

	[Fact]
	public void ReplayingAnEarlierLevelKeepsUnlock ()
	{
		// The stored value is already above level 1, so finishing level 1 must not lower it.
		PlayerPrefs.SetInt ("Unlock", 3);
		Do ("tap Play", "level 1", "wait 4", "spot", "tap Park", "wait 2", "tap Next");
		Assert.Equal (3, PlayerPrefs.GetInt ("Unlock"));
	}

	[Fact]
	public void LevelSelectShowsChallengeThenLoadsTheLevel ()
	{
		Do ("tap Play", "level 1");
		Assert.Equal (new[] { false, false, false, true }, Menu ());
		Assert.True (Program.gui.loadingscene.activeSelf);
		Assert.Contains ("Ad: ShowInterstitial", Output ());
		// 170 frames after the level tap the menu is still loaded; 10 more frames reach the level
		// scene, so the load lands between them.
		Do ("wait 3.4");
		Assert.Equal (0, Application.loadedLevel);
		Do ("wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Program.game.levels [0].activeSelf);
	}

	[Fact]
	public void ChallengeTextTypesAndSkipLoadsWithAlternatingAdverts ()
	{
		Do ("name Al", "tap Play", "level 1", "wait 0.5");
		var typed = Program.typeWriter.textComp.text;
		// Ten frames (0.2 s) must add exactly one character, and the typed text must be a prefix
		// of the full message.
		Do ("wait 0.2");
		Assert.Equal (typed.Length + 1, Program.typeWriter.textComp.text.Length);
		Assert.StartsWith ("Al is now accepting level number of 1 challenge", Program.typeWriter.message);
		Assert.StartsWith (Program.typeWriter.textComp.text, Program.typeWriter.message);
		Output ();
		Do ("tap Skip");
		Assert.Contains ("Ad: ShowStartApp", Output ());
		Do ("wait 2.1");
		Assert.Equal (1, Application.loadedLevel);
		// Second skip in the same run: the expected advert alternates, from ShowStartApp to
		// ShowInterstitial.
		Do ("tap Home", "tap Play", "level 1");
		Output ();
		Do ("tap Skip");
		Assert.Contains ("Ad: ShowInterstitial", Output ());
	}

	[Fact]
	public void RateOpensTheStorePage ()
	{
		Do ("tap Rate");
		Assert.Contains ("Open: " + Store, Output ());
	}

	[Fact]
	public void ShareSharesTextAndLink ()
	{
		Do ("tap Share");
		Assert.Contains ("Share: Amazing Car Parking Adventure : " + Store, Output ());
	}

	[Fact]
	public void LevelStartShowsTheChosenLevelAndPlacesTheCar ()
	{
		Do ("name Al");
		Play (3);
		// Index 2 is level 3 and index 30 is the shared object; every other level stays hidden.
		Assert.Equal (new[] { 2, 30 }, Enumerable.Range (0, 31).Where (i => Program.game.levels [i].activeSelf));
		Assert.Equal ("Al", Program.game.texname.text);
		Assert.Contains ("Ad: HideBanner", Output ());
		// Start 3 sits at x = 10 × 3, so the car is placed at (30, 0, 5).
		Assert.Equal ("(30, 0, 5)", Program.car.gameObject.transform.position.ToString ());
		Assert.True (Program.car.levelObj [2].activeSelf && !Program.car.levelObj [0].activeSelf);
	}

	[Fact]
	public void CrashFailsTheLevelAfterTwoSeconds ()
	{
		Play (1);
		Do ("hit Boundary Walls");
		Assert.Equal (new[] { false, false, false, false, true, false }, Game ());
		var frames = 0;
		// Counts 0.02 s frames until the fail panel shows; 99 to 102 frames is about 2 s, a margin
		// for frame rounding.
		while (!Program.game.GamePAnel [2].activeSelf && frames++ < 200)
			Do ("wait 0.02");
		Assert.InRange (frames, 99, 102);
		Assert.Equal (0.0001f, Time.timeScale);
		Do ("wait 0.5");
		Assert.Contains ("Ad: FailAd_Heyzapp_Admob_Unity_Applovin_Startapp", Output ());
	}

	[Fact]
	public void OnlyTaggedTouchesFailAndTheyHideTheParkingButton ()
	{
		Play (1);
		// A touch with the default tag must not fail the level, even 2.5 s later.
		Do ("hit Untagged", "wait 2.5");
		Assert.Equal (new[] { true, false, false, false, false, true }, Game ());
		Do ("spot");
		Assert.True (Program.car.parking.activeSelf);
		// A Parked Cars touch fails the level even while the car is in the spot, and it hides the
		// Parking button.
		Do ("hit Parked Cars");
		Assert.False (Program.car.parking.activeSelf);
		Assert.True (Program.game.GamePAnel [4].activeSelf);
	}

	[Fact]
	public void ParkingInTheSpotCompletesTheLevel ()
	{
		Play (1);
		Do ("spot", "tap Park");
		Assert.True (GameObject.FindGameObjectWithTag ("Handbrake").GetComponent<RCC_UIController> ().pressing);
		// 0.1 s after parking only the overlay shows; the complete panel and the stored score
		// follow within 1.5 s more.
		Do ("wait 0.1");
		Assert.Equal (new[] { false, false, false, false, true, false }, Game ());
		Do ("wait 1.5");
		Assert.True (Program.game.GamePAnel [3].activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Completedscore"));
		Do ("wait 0.5");
		Assert.Contains ("Ad: CompleteAd_Unity_Admob_Applovin_StartAppIntertitial", Output ());
	}

	[Fact]
	public void ParkOutsideTheSpotOnlyEngagesTheHandbrake ()
	{
		Play (1);
		// Park outside the spot, or after leaving it, only presses the handbrake; the panels stay
		// as in play.
		Do ("tap Park", "wait 2");
		Assert.True (GameObject.FindGameObjectWithTag ("Handbrake").GetComponent<RCC_UIController> ().pressing);
		Assert.Equal (new[] { true, false, false, false, false, true }, Game ());
		Do ("spot", "leave", "tap Park", "wait 2");
		Assert.Equal (new[] { true, false, false, false, false, true }, Game ());
	}

	[Fact]
	public void RearCameraFollowsTheGear ()
	{
		Play (1);
		Do ("gear on");
		Assert.True (Program.car.RCamera.activeSelf);
		Do ("gear off");
		Assert.False (Program.car.RCamera.activeSelf);
	}

	[Fact]
	public void PauseAndResume ()
	{
		Play (1);
		Do ("tap Pause");
		Assert.Equal (new[] { false, true, false, false, false, true }, Game ());
		Assert.Equal (0.0001f, Time.timeScale);
		Do ("wait 0.5");
		Assert.Contains ("Ad: PauseAd_Unity_Heyzapp_admob_applovin_Startapp", Output ());
		Do ("tap Resume");
		Assert.Equal (new[] { true, false, false, false, false, true }, Game ());
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RestartReplaysTheLevelAndHomeReturnsToTheMenu ()
	{
		Play (2);
		// A Hardles touch also fails the level; Restart must bring back time scale 1, the play
		// panels and the same level.
		Do ("hit Hardles", "wait 3", "tap Restart");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (new[] { true, false, false, false, false, true }, Game ());
		Assert.True (Program.game.levels [1].activeSelf);
		Do ("gear on", "tap Home");
		// Home must clear the static gear flag that "gear on" set.
		Assert.False (RCC_UIDashboardButton.gearD);
		Assert.Equal (new[] { true, false, false, false }, Menu ());
	}

	[Fact]
	public void FailModelTurnsAtHalfSpeed ()
	{
		Play (1);
		// By 3 s after the crash the fail panel is up; the test then expects a time scale of 0.5.
		Do ("hit Boundary Walls", "wait 3");
		var turn = Program.game.GamePAnel [2].transform.rotation.eulerAngles.y;
		Do ("wait 1");
		Assert.Equal (0.5f, Time.timeScale);
		// At that scale the next 50 frames have deltaTime 0.01, 0.5 s of scaled time, and the test
		// expects 2.5 degrees of turn, to two decimals.
		Assert.Equal (2.5, Program.game.GamePAnel [2].transform.rotation.eulerAngles.y - turn, 2);
	}
}
