/*
 * Runs the main menu scene. Awake writes default PlayerPrefs values through
 * Storepage.Initializedata before publishing Obj. Start opens the menu on the first load of a
 * session and the upgrade panel on later loads, using the static IsMenushown. The class holds the
 * PlayerPrefs key names other pages read. It also owns the music and button audio, whose mute
 * state follows Settingspage.IsMute.
 */
using UnityEngine;

public class Menupage : MonoBehaviour {

	public static Menupage Obj;
	public Animator _Thisanim;
	public GameObject Menuset, Upgradeset;
	public GameObject Loadingset;
	public GameObject Roadobj;
	public GameObject Busobj;
	public Camera Buscamera;
	/// <summary>
	/// Static, so it survives scene reloads; it is false only until the first Start.
	/// </summary>
	public static bool IsMenushown;
	/// <summary>
	/// Key names shared by Levelselection, Storepage and UIcontrol when reading and writing
	/// PlayerPrefs.
	/// </summary>
	public static string Levelsunlocked="Levelsunlocked";
	public static string Upgradestatus="Upgradestatus";
	public static string Totalcash="Totalcash";
	public static string Upgradepagehandshown="Upgradepagehandshown";

	public Animator Menusound, Levelsound;
	public AudioSource Buttonsound, Swipesound;

	void Awake(){
		Storepage.Initializedata ();
		Obj=this;
	}

	void Start () {
		Menuset.transform.localScale = Vector3.one;
		Upgradeset.transform.localScale = Vector3.zero;
		// The first check reads the flag before the second one sets it, so each Start schedules
		// exactly one of ShowUpgradeNow or MenuUp.
		if (IsMenushown) {
			Invoke ("ShowUpgradeNow",0.15f);
		}
		if (!IsMenushown) {
			IsMenushown = true;
			Invoke ("MenuUp",0.15f);
		}

		PlayMenusound ();
	
		CheckMutestatus ();

		Loadingset.SetActive (false);

		Busobj.SetActive (true);
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.Menu,UIcontrol.Selectedlevelnumber,0);
		}
	}

	public void MenuUp(){
		Buscamera.GetComponent<Menucamanim> ().Fieldofviewvalue = 45f;
		_Thisanim.SetTrigger ("Open");
		Menuset.transform.localScale = Vector3.one;
		Upgradeset.transform.localScale = Vector3.zero;
		Roadobj.transform.localScale = Vector3.one;
	}
	public void MenuDown(){
		_Thisanim.SetTrigger ("Close");
		// The road is hidden whenever the menu closes, and MenuUp restores it.
		Roadobj.transform.localScale = Vector3.zero;
	}

	public void ShowUpgradeNow(){
		MenuDown ();
		Buscamera.GetComponent<Menucamanim> ().Fieldofviewvalue = 45f;
		if (Upgradepage.Obj) {
			Upgradepage.Obj.Invoke ("Upgradeup", 0.5f);
		}
		Menuset.transform.localScale = Vector3.zero;
		Upgradeset.transform.localScale = Vector3.one;
		Playbuttonsound ();
	}

	public void ShowSettingspage(){
		MenuDown ();
		if (Settingspage.Obj) {
			Settingspage.Obj.Invoke ("Settingsup", 0.5f);
		}
		Playbuttonsound ();
	}

	/// <summary>
	/// Fires opposite triggers on the two music animators from those in PlayMenusound and starts
	/// the level-selection track instead of the menu track.
	/// </summary>
	public void Playlevelselectionsound(){
		Menusound.SetTrigger ("In");
		Levelsound.SetTrigger ("Out");
		Levelsound.GetComponent<AudioSource> ().Play ();
	}

	public void PlayMenusound(){
		Menusound.SetTrigger ("Out");
		Levelsound.SetTrigger ("In");
		Menusound.GetComponent<AudioSource> ().Play ();
	}

	public void Playbuttonsound(){
		Buttonsound.Play ();
	}

	public void Playswipesound(){
		Swipesound.Play ();
	}

	/// <summary>
	/// Copies the static flag onto all four sources; Settingspage calls this after each toggle, and
	/// Start calls it on every menu load.
	/// </summary>
	public void CheckMutestatus(){
		Menusound.GetComponent<AudioSource> ().mute = Settingspage.IsMute;
		Levelsound.GetComponent<AudioSource> ().mute = Settingspage.IsMute;
		Buttonsound.mute = Settingspage.IsMute;
		Swipesound.mute = Settingspage.IsMute;
	}

	public void ShowAchivements(){
		AdManager.instance.ShowAchievements ();
	}

	public void ShowLeaderboard(){
		AdManager.instance.ShowLeaderBoards ();
	}

}
