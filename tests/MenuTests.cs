using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so no two tests run at once.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests {

	// What the engine stand-in and the billing stand-in print while act runs.
	internal static string Printed (Action act) {
		StringWriter screen = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (screen);
		// The finally puts the console back even when act throws; without it, later output and
		// captures would go to a writer nobody reads.
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return screen.ToString ();
	}

	// A player with this progress opens the menu scene, past the first launch.
	internal static void Menu (int unlocked = 1, int cash = 100) {
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt (Menupage.Levelsunlocked, unlocked);
		PlayerPrefs.SetInt (Menupage.Totalcash, cash);
		Menupage.IsMenushown = true;
		Settingspage.IsMute = false;
		Levelselection.LoadLevelInappNow = false;
		// A level test can leave time frozen and sound paused, so both are put back before the
		// scene loads.
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Scenes.Load ("Menupage");
		// Scenes.Load ran only the first frame. Fifty more let Start and anything invoked within
		// the first second run before the test acts.
		Engine.Wait (1f);
	}

	[Fact]
	public void FirstLaunchSavesDefaultsAndOpensMenuLaterVisitsOpenUpgradePage () {
		PlayerPrefs.DeleteAll ();
		Menupage.IsMenushown = false;
		// With an empty save and IsMenushown false, the defaults expected are one level, 100 cash,
		// fifteen bus characters with only the first owned, and "false" for the upgrade hand.
		string first = Printed (() => { Scenes.Load ("Menupage"); Engine.Wait (1f); });
		Assert.Equal (1, PlayerPrefs.GetInt (Menupage.Levelsunlocked));
		Assert.Equal (100, Storepage.Getcash ());
		Assert.Equal ("100000000000000", PlayerPrefs.GetString (Menupage.Upgradestatus));
		Assert.Equal ("false", PlayerPrefs.GetString (Menupage.Upgradepagehandshown));
		Assert.Contains ("Menupage: trigger Open", first);
		Assert.Equal (Vector3.one, Menupage.Obj.Menuset.transform.localScale);

		// A later visit with four levels is expected to open the upgrade page instead of the menu
		// and leave saved progress alone.
		PlayerPrefs.SetInt (Menupage.Levelsunlocked, 4);
		string again = Printed (() => { Scenes.Load ("Menupage"); Engine.Wait (1f); });
		Assert.Contains ("Upgradepage: trigger Open", again);
		Assert.DoesNotContain ("Menupage: trigger Open", again);
		Assert.Equal (Vector3.one, Menupage.Obj.Upgradeset.transform.localScale);
		Assert.Equal (Vector3.zero, Menupage.Obj.Menuset.transform.localScale);
		Assert.Equal (4, PlayerPrefs.GetInt (Menupage.Levelsunlocked));
	}

	[Fact]
	public void SettingsMuteAndUnmuteTheMenuAndSwapTheIcons () {
		Menu ();
		Assert.Contains ("Settingspage: trigger Open", Printed (() => { Menupage.Obj.ShowSettingspage (); Engine.Wait (1f); }));
		Menupage menu = Menupage.Obj;
		// Two sources sit beside the music Animators, which Menu built with an AudioSource; Wire
		// gave Buttonsound and Swipesound their own objects.
		AudioSource[] sounds = { menu.Menusound.GetComponent<AudioSource> (), menu.Levelsound.GetComponent<AudioSource> (), menu.Buttonsound, menu.Swipesound };

		Settingspage.Obj.Mutenow ();
		Assert.All (sounds, s => Assert.True (s.mute));
		Assert.True (Settingspage.Obj.MuteObj.activeSelf);
		Assert.False (Settingspage.Obj.Unmuteobj.activeSelf);

		Settingspage.Obj.UnMuteNow ();
		Assert.All (sounds, s => Assert.False (s.mute));
		Assert.False (Settingspage.Obj.MuteObj.activeSelf);
		Assert.True (Settingspage.Obj.Unmuteobj.activeSelf);

		Assert.Contains ("Menupage: trigger Open", Printed (() => { Settingspage.Obj.ShowMenupagenow (); Engine.Wait (1f); }));
	}

	[Fact]
	public void MusicAnimatorsGetOppositeTriggersAndPlayTheMatchingTrack () {
		Menu ();
		// Each call is expected to send opposite triggers to the two music Animators, then play
		// one track, in exactly this order.
		Assert.Equal ("Menusound: trigger In\nLevelsound: trigger Out\nLevelsound: play\n", Printed (Menupage.Obj.Playlevelselectionsound));
		Assert.Equal ("Menusound: trigger Out\nLevelsound: trigger In\nMenusound: play\n", Printed (Menupage.Obj.PlayMenusound));
		Assert.Equal ("Swipesound: play\n", Printed (Menupage.Obj.Playswipesound));
	}

	[Fact]
	public void LevelSelectionOpensUnlockedLevelsAndShowsCash () {
		Menu (3, 250);
		Levelselection levels = Levelselection.Obj;
		levels.LevelUp ();
		for (int i = 0; i < 15; i++) {
			// With three unlocked, indices 0 to 2 are open with full alpha, and the other twelve
			// show a lock and alpha 0.3.
			Assert.Equal (i >= 3, levels.Lockobj [i].activeSelf);
			Assert.Equal (i < 3 ? 1f : 0.3f, levels.Themeimages [i].color.a);
		}
		Assert.Equal (0.15f, levels._Levelscrollbar.value);
		Assert.Equal ("250", levels._Checkcashref.GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (levels.Unlockalllevelsbtn.activeSelf);
	}

	[Fact]
	public void PickingALevelLoadsItsThemeSceneOrAsksBillingWhenLocked () {
		Menu (3);
		string locked = Printed (() => Levelselection.Obj.ClikedOnLevel (4));
		Assert.Contains ("AdManager: item 2 not bought", locked);
		Assert.DoesNotContain ("LoadScene", locked);
		Assert.False (Levelselection.Obj.Loadingset.activeSelf);

		// Level 3 uses Themes[2] = 3, so scene "LEVEL3_R".
		Assert.Contains ("SceneManager: LoadScene LEVEL3_R", Printed (() => Levelselection.Obj.ClikedOnLevel (3)));
		Assert.True (Levelselection.Obj.Loadingset.activeSelf);
		Assert.Equal (3, UIcontrol.Selectedlevelnumber);
	}

	[Fact]
	public void StoreReturnsToItsCallerHidesBoughtButtonsAndAsksBillingForItems () {
		Menu ();
		Storepage store = Storepage.Obj;
		Assert.Contains ("Storepage: trigger Open", Printed (() => { Levelselection.Obj.ShowStorepage (); Engine.Wait (1f); }));
		Assert.Contains ("Levelselection: trigger Open", Printed (() => { store.ShowPageNow (); Engine.Wait (1f); }));
		// Back from the store goes to level selection unless IsFromUpgrade is set; that flag is
		// expected to clear once used.
		Assert.False (store.IsFromeLevelselection);
		store.IsFromUpgrade = true;
		string back = Printed (() => { store.ShowPageNow (); Engine.Wait (1f); });
		Assert.Contains ("Upgradepage: trigger Open", back);
		Assert.DoesNotContain ("Levelselection: trigger Open", back);
		Assert.False (store.IsFromUpgrade);

		// Checkbuttonstatus hides the levels button at 15 unlocked, and the buses button once the
		// status holds no '0'. The combined button is expected hidden only when both are owned.
		PlayerPrefs.SetInt (Menupage.Levelsunlocked, 15);
		store.CheckStoreButtons ();
		Assert.False (store.Levelsbuybtn.activeSelf);
		Assert.True (store.Busesbuybtn.activeSelf);
		Assert.True (store.Levelsandbusesbuybtn.activeSelf);
		PlayerPrefs.SetString (Menupage.Upgradestatus, "111111111111111");
		store.CheckStoreButtons ();
		Assert.False (store.Busesbuybtn.activeSelf);
		Assert.False (store.Levelsandbusesbuybtn.activeSelf);

		Assert.Contains ("AdManager: item 3 not bought", Printed (() => store.Purchasenow (3)));
	}

	[Fact]
	public void UnlockAllOpensFifteenLevelsAndHidesItsButton () {
		Menu ();
		// Unlock-all saves 15 levels, which is also the point at which Checkbuttonstatus hides the
		// button.
		Levelselection.Unlockalllevlsnow ();
		Levelselection.Obj.LevelUp ();
		Assert.All (Levelselection.Obj.Lockobj, l => Assert.False (l.activeSelf));
		Assert.False (Levelselection.Obj.Unlockalllevelsbtn.activeSelf);
	}

	[Fact]
	public void CashIsAddedAndDeducted () {
		Menu (1, 100);
		Storepage.Addcash (50);
		Storepage.Addcash (-30);
		// 100 + 50 - 30 = 120; a negative amount deducts.
		Assert.Equal (120, Storepage.Getcash ());
	}

	[Fact]
	public void AchievementsAndLeaderboardReachTheGameServices () {
		Menu ();
		Assert.Contains ("achievements: no player is signed in", Printed (Menupage.Obj.ShowAchivements));
		Assert.Contains ("leaderboards: no player is signed in", Printed (Menupage.Obj.ShowLeaderboard));
	}
}
