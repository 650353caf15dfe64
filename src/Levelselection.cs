/*
 * Runs the level-selection panel. Opening it reapplies each level's lock state from the
 * unlocked-level count saved in PlayerPrefs. A level button either loads that level's scene or
 * starts a purchase through AdManager. Awake publishes the component as the static Obj, which lets
 * Storepage reopen the panel with Invoke("LevelUp"). UIcontrol sets LoadLevelInappNow after some
 * levels, and LevelUp clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Levelselection : MonoBehaviour {

	public static Levelselection Obj=null;
	public Animator _Thisanim;
	public GameObject[] Lockobj;
	public Image[] Themeimages;
	private Color col;
	public GameObject Loadingset;
	public GameObject Unlockalllevelsbtn;
	public int[] Themenumbers;
	public static bool LoadLevelInappNow;
	public CheckCash _Checkcashref;
	public Scrollbar _Levelscrollbar;
	/// <summary>
	/// Static, so it keeps counting across scene loads; each LevelUp adds one.
	/// </summary>
	public static int LevelCount;

	void Awake () {
		Obj=this;
	}

	public void LevelUp(){
		_Thisanim.SetTrigger ("Open");
		LevelCount++;
		// Example: from 2 the increment gives 3, which resets to 0 when no in-app flag is pending;
		// with the flag set the count keeps growing past 3.
		if (LevelCount >= 3 && !LoadLevelInappNow) {
			LevelCount = 0;
		}
		CheckLevels ();

		// Runs after CheckLevels has refreshed the unlock-all button, so the flag is cleared only
		// while that refreshed button is still active.
		if (LoadLevelInappNow) {
			if (Unlockalllevelsbtn.activeSelf) {
				LoadLevelInappNow = false;
			}
		}



		_Checkcashref.Checkcashnow ();


		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.LvlSelection, UIcontrol.Selectedlevelnumber, 0);
		}
	}

	public void LevelDown(){
		_Thisanim.SetTrigger ("Close");
	}

	public void ShowUpgradeNow(){
		LevelDown ();
		if (Upgradepage.Obj) {
			Upgradepage.Obj.Invoke ("Upgradeup", 0.5f);
		}
		if (Menupage.Obj) {
			Menupage.Obj.PlayMenusound ();
			Menupage.Obj.Playbuttonsound ();
		}
	}

	public void ShowStorepage(){
		if (Storepage.Obj) {
			Storepage.Obj.IsFromeLevelselection = true;
			Storepage.Obj.Invoke ("StoreUp", 0.5f);
			LevelDown ();
			if (Menupage.Obj) {
				Menupage.Obj.Playbuttonsound ();
			}
		}
	}

	public void CheckLevels(){
		for(int i=0;i<Lockobj.Length;i++){
			Lockobj[i].SetActive (true);
			col = Themeimages [i].color;
			col.a = 0.3f;
			Themeimages [i].color = col;
			// The saved value is a count. With 4 saved, indices 0 to 3 (levels 1 to 4) lose their
			// lock and go to full alpha, and the rest stay at 0.3 alpha. Themeimages needs at
			// least as many entries as Lockobj.
			if (i < PlayerPrefs.GetInt (Menupage.Levelsunlocked)) {
				Lockobj [i].SetActive (false);
				col.a = 1f;
				Themeimages [i].color = col;
			}
		}
		// Float division keeps the fraction: a saved count of 10 sets the scrollbar to 0.5.
		_Levelscrollbar.value = PlayerPrefs.GetInt (Menupage.Levelsunlocked)/20f;
		if (Unlockalllevelsbtn.GetComponent<Checkbuttonstatus> ()) {
			Unlockalllevelsbtn.GetComponent<Checkbuttonstatus> ().Checkbuttonstatusnow ();
		}
	}

	public void ClikedOnLevel(int Levelnumber){
		// Levelnumber is 1-based. A level equal to the saved count is playable, and
		// Themenumbers[Levelnumber - 1] picks the scene suffix, as in "LEVEL" + 2 + "_R".
		if (Levelnumber <= PlayerPrefs.GetInt (Menupage.Levelsunlocked)) {
			Debug.Log ("Gotolevel" + Levelnumber);
			Loadingset.SetActive (true);
			UIcontrol.Selectedlevelnumber = Levelnumber;
			SceneManager.LoadScene ("LEVEL" + Themenumbers [Levelnumber - 1] + "_R");
		} else {
			Debug.Log ("Load inapp herer");
			AdManager.instance.BuyItem (2, true,null);
		}
		if (Menupage.Obj) {
			Menupage.Obj.Playbuttonsound ();
		}
	}

	public static void Unlockalllevlsnow(){
		// Overwrites the saved count whatever its current value.
		PlayerPrefs.SetInt (Menupage.Levelsunlocked,15);
	}
}
