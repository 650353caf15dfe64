using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

public class LevelTests {

	// The player picks level n from the menu; its scene loads and its first frame passes.
	static UIcontrol Level (int n, int unlocked = 1, bool mute = false) {
		Menu (unlocked);
		// These statics are set before Scenes.Load, because that call already runs the level's
		// first frame. LoadUpgradeInappNow starts false so a test can see whether the level raised
		// it.
		Settingspage.IsMute = mute;
		Upgradepage.LoadUpgradeInappNow = false;
		CheckTrigger.IsPassengersBoarding = true;
		UIcontrol.Selectedlevelnumber = n;
		// Level n loads the theme at index n-1. For n = 2, Themes[1] = 1 % 3 + 1 = 2, so the scene
		// is "LEVEL2_R"; for n = 3 it is "LEVEL3_R".
		Scenes.Load ("LEVEL" + Scenes.Themes [n - 1] + "_R");
		return UIcontrol.Obj;
	}

	[Fact]
	public void LevelStartTakesItsFiguresFromTheArraysAndSetsTheInappFlags () {
		UIcontrol ui = Level (2, 2, true);
		// Scenes.Level fills the arrays from index 1, so level 2 reads Allleveltargets[1] = 2,
		// Totalrewardvalues[1] = 2000 and Totaltimervalues[1] = 90 + 30 * 2 = 150.
		Assert.Equal ((2, 2000, 150), (ui.LevelTarget, ui.Rewardvalue, ui.Timervalue));
		Assert.False (ui.Helpset.activeSelf);
		Assert.True (Upgradepage.LoadUpgradeInappNow);
		Assert.False (Levelselection.LoadLevelInappNow);
		// Scenes.Level never sets these four fields, so Wire gives each a fresh object with an
		// AudioSource; the mute passed to Level is expected to reach all four.
		Assert.All (new[] { ui.Playbg, ui.Completebg, ui.Failbg, ui.Buttonsoundsource }, s => Assert.True (s.mute));

		// Help is expected on level 1 only. Opening level 3 with three levels unlocked is expected
		// to raise LoadLevelInappNow.
		Assert.True (Level (1).Helpset.activeSelf);
		Level (3, 3);
		Assert.True (Levelselection.LoadLevelInappNow);
	}

	[Fact]
	public void CountdownTicksHaltsWhilePausedAndEndsInTimeUp () {
		UIcontrol ui = Level (1);
		// Level 1 starts at 90 + 30 = 120 seconds, shown as 02:00. One second is 1 / 0.02 = 50
		// frames, after which the timer should read 01:59.
		Engine.Wait (1f);
		Assert.Equal ("01:59", ui.Timertext.text);
		ui.ShowPausepoppup ();
		// While paused, timeScale is 0, so each frame adds 0 to deltaTime and to Engine.now; no
		// invoke can fall due, and the text is expected to stay put.
		Engine.Wait (3f);
		Assert.Equal ("01:59", ui.Timertext.text);
		ui.Hidepausepopup ();
		// With one second left, the next second of frames should reach 00:00 and end the level as
		// time up.
		ui.Timervalue = 1;
		Engine.Wait (1f);
		Assert.Equal ("00:00", ui.Timertext.text);
		Assert.True (ui.Resumepage.activeSelf);
		Assert.Equal ("TIME UP!", ui.Resumepage.GetComponent<Resumepage> ().Causetext.text);
		Assert.False (ui.Pausebtn.activeSelf);
		Assert.Equal (Vector3.zero, ui.Canvasdashboard.transform.localScale);
		Engine.Wait (2f);
		Assert.Equal (2, ui.Totaltimetaken);
	}

	[Fact]
	public void DamageLowersHealthBringsSmokeAndFireAndStopsTheBusAtZero () {
		UIcontrol ui = Level (1);
		CheckTrigger bus = CheckTrigger.Obj;
		// The expected health is 1 less 0.1 per hit: smoke after five hits, 0.4 after six, fire
		// after seven, and empty at ten.
		for (int hit = 0; hit < 5; hit++) {
			ui.Damagenow ();
		}
		Assert.True (bus.Smokeobj.activeSelf);
		Assert.False (bus.Fireobj.activeSelf);
		ui.Damagenow ();
		Assert.Equal (0.4f, ui.Healthimg.fillAmount);
		ui.Damagenow ();
		Assert.True (bus.Fireobj.activeSelf);
		ui.Damagenow ();
		ui.Damagenow ();
		// After nine hits the resume page is still hidden, as Scenes.Level left it.
		Assert.False (ui.Resumepage.activeSelf);
		ui.Damagenow ();
		Assert.Equal (0f, ui.Healthimg.fillAmount);
		Assert.Equal ("REPAIR VEHICLE NOW!", ui.Resumepage.GetComponent<Resumepage> ().Causetext.text);
		// A drag of 1000 on the bus's Rigidbody is how the stopped bus shows, and both effects are
		// expected off again.
		Assert.Equal (1000f, bus.GetComponent<Rigidbody> ().drag);
		Assert.False (bus.Smokeobj.activeSelf || bus.Fireobj.activeSelf);
	}

	[Fact]
	public void NoHitCountsOnceTheLevelHasAResult () {
		UIcontrol ui = Level (1);
		ui.ShowLevelComplete ();
		ui.Damagenow ();
		// Once the level has a result, a hit is expected to leave Damagecount and the health fill
		// unchanged.
		Assert.Equal (10, ui.Damagecount);
		ui = Level (1);
		ui.ShowLevelFail ();
		ui.Damagenow ();
		Assert.Equal (1f, ui.Healthimg.fillAmount);
	}

	[Fact]
	public void EnablecontrolsRestoresAllThatDisablecontrolsHid () {
		UIcontrol ui = Level (1);
		// Seven flags: three scales compared with one, then the map image, steering, pause button
		// and health bar states.
		bool[] Shown () => new[] { ui.Canvasdashboard, ui.Topbuttons, ui.Controllerbuttons }.Select (o => o.transform.localScale == Vector3.one)
			.Concat (new[] { ui.Mapcamimage.gameObject.activeSelf, ui.Steeringcontrol.enabled, ui.Pausebtn.activeSelf, ui.Healthsetup.activeSelf }).ToArray ();
		ui.Disablecontrols ();
		Assert.All (Shown (), Assert.False);
		ui.Enablecontrols ();
		Assert.All (Shown (), Assert.True);
	}

	[Fact]
	public void StarsShowOneByOneUpToFour () {
		UIcontrol ui = Level (1);
		for (int star = 1; star <= 4; star++) {
			// Set prints "name: active True" for the star, and the Animator that Wire made for
			// Staranim prints its trigger, so each call yields exactly these two lines.
			Assert.Equal ("Star" + star + ": active True\nStaranim: trigger Star" + star + "\n", Printed (ui.CheckStarnow));
		}
		Assert.All (ui.Stars, s => Assert.True (s.activeSelf));
		// A fifth call is expected to repeat the fourth star's trigger without raising Starcount
		// past 4.
		Assert.Contains ("trigger Star4", Printed (ui.CheckStarnow));
		Assert.Equal (4, ui.Starcount);
	}

	[Fact]
	public void LevelCompleteShowsFiguresUnlocksTheNextLevelAndPaysOnlyOnce () {
		UIcontrol ui = Level (2, 2);
		ui.Noofstopsreached = 3;
		ui.Totaltimetaken = 125;
		ui.Starcount = 2;
		ui.ShowLevelComplete ();
		Assert.True (ui.Levelcompletobj.activeSelf);
		// Three stops give 12 passengers, four per stop, and 125 seconds show as 2 minutes and 5
		// seconds.
		Assert.Equal (new[] { "3", "12", "2 : 5" }, new[] { ui.LCstopstext.text, ui.LCpassengerstext.text, ui.LCtimetakentext.text });
		Assert.Equal (new[] { true, true, false, false }, ui.Assignstars.Select (s => s.gameObject.activeSelf));
		Assert.All (CreateAIplayers.Obj.Allmovingvehilces.SelectMany (v => v.GetComponents<AudioSource> ()), s => Assert.True (s.mute));
		Assert.Equal (3, PlayerPrefs.GetInt (Menupage.Levelsunlocked));
		// Completing level 2 unlocks level 3 and pays its reward: 100 + 2000 = 2100.
		Assert.Equal (2100, Storepage.Getcash ());

		// Menu resets cash to 100. Replaying level 1, already passed with three unlocked, should
		// neither unlock nor pay anything.
		ui = Level (1, 3);
		ui.ShowLevelComplete ();
		Assert.Equal (3, PlayerPrefs.GetInt (Menupage.Levelsunlocked));
		Assert.Equal (100, Storepage.Getcash ());
	}

	[Fact]
	public void LevelFailShowsFiguresAndTheClipOfItsCause () {
		UIcontrol ui = Level (1);
		ui.Noofstopsreached = 2;
		ui.Totaltimetaken = 61;
		ui.ShowLevelFail ();
		Assert.True (ui.Levelfailobj.activeSelf);
		// Two stops give 8 passengers, and 61 seconds show as "1 : 1".
		Assert.Equal (new[] { "2", "8", "1 : 1" }, new[] { ui.Lfstopstext.text, ui.Lfpassengerstext.text, ui.LfTimetakentext.text });
		Assert.Same (ui.Crashed, ui.Failbg.clip);

		ui = Level (1);
		// A timer at 0 marks the fail as time up, so the Timerup clip is expected instead of
		// Crashed.
		ui.Timervalue = 0;
		ui.ShowLevelFail ();
		Assert.Same (ui.Timerup, ui.Failbg.clip);
	}

	[Fact]
	public void PreLevelCompleteShowsItsScreenAndFigures () {
		UIcontrol ui = Level (1);
		ui.Noofstopsreached = 1;
		ui.Totaltimetaken = 59;
		ui.ShowPreLevelComplete ();
		Assert.True (ui.Prelevelcompleteobj.activeSelf);
		Assert.False (ui.Levelcompletobj.activeSelf);
		Assert.Equal (new[] { "1", "4", "0 : 59" }, new[] { ui.LCstopstext.text, ui.LCpassengerstext.text, ui.LCtimetakentext.text });
	}

	[Fact]
	public void PauseFreezesTimeAndSoundResumeAndRetryUndoIt () {
		UIcontrol ui = Level (1);
		ui.ShowPausepoppup ();
		Assert.Equal ((0f, true, true), (Time.timeScale, AudioListener.pause, ui.Pausepage.activeSelf));
		ui.PauseResumeClicked ();
		Assert.Equal ((1f, false, false), (Time.timeScale, AudioListener.pause, ui.Pausepage.activeSelf));
		ui.ShowPausepoppup ();
		ui.PauseRetryClicked ();
		Assert.Equal ((1f, false, true), (Time.timeScale, ui.Pausepage.activeSelf, ui.Levelfailobj.activeSelf));
	}

	[Fact]
	public void LeavingALevelLoadsTheMenuScene () {
		System.Action<UIcontrol>[] buttons = { u => u.Levelfailretryclicked (), u => u.LevelcompleteNextclicked (), u => u.PauseHomeClicked () };
		foreach (System.Action<UIcontrol> button in buttons) {
			UIcontrol ui = Level (1);
			// timeScale is forced to 0 so each button can be seen restoring it to 1.
			Time.timeScale = 0f;
			Assert.Contains ("SceneManager: LoadScene Menupage", Printed (() => button (ui)));
			Assert.True (ui.Loadingpage.activeSelf);
			Assert.False (CheckTrigger.IsPassengersBoarding);
			Assert.Equal (1f, Time.timeScale);
			// The next frame runs LoadNow, which marks every object not kept as destroyed. The old
			// UIcontrol then reads false through Object's bool operator, while the new menu's Obj
			// reads true.
			Engine.Wait (1f);
			Assert.True (Menupage.Obj);
			Assert.False (ui);
		}
	}

	[Fact]
	public void CashTextsShowTheSavedCash () {
		UIcontrol ui = Level (1);
		// The saved cash changes after the level is built, so only CheckCashObjectsnow can bring
		// both Cashtext objects up to 777.
		PlayerPrefs.SetInt (Menupage.Totalcash, 777);
		ui.CheckCashObjectsnow ();
		Assert.All (ui.Checkcashobj, c => Assert.Equal ("777", c.GetComponent<UnityEngine.UI.Text> ().text));
	}
}
