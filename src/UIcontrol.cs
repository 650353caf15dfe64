/*
 * Controls the HUD and result screens inside a level. Start reads the target, reward and time
 * limit for the static, 1-based Selectedlevelnumber and starts a once-per-second timer. Running
 * out of time or health opens the resume page. ShowLevelComplete and ShowLevelFail stop the timer,
 * fill the result texts, play outcome audio, mute AI vehicles and notify AdManager. Completion
 * also raises the saved unlocked-level count and adds cash. For some levels, static flags on
 * Levelselection and Upgradepage are set for the menu scene to read later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIcontrol : MonoBehaviour {

	public static UIcontrol Obj;
	public int Noofstopsreached;

	public GameObject Resumepage,Canvasdashboard,Controllerbuttons,Topbuttons,Cinematicview,Pausebtn,Healthsetup,Signaljump;
	public GameObject Targetnotachieved, Parkpropery, Levelcompletobj, Levelfailobj,Prelevelcompleteobj,Pausepage,Loadingpage;

	/// <summary>
	/// Static, so the value Levelselection.ClikedOnLevel writes before loading a level is still
	/// there when this scene starts.
	/// </summary>
	public static int Selectedlevelnumber=3;
	public static int Selectedbus=13;

	public int[] Totaltimervalues;
	public int Totaltimetaken;
	public bool IsTimerStopped;

	public Text Rewardtext;
	public Text Lfstopstext, Lfpassengerstext, LfTimetakentext;
	public Text LCstopstext, LCpassengerstext, LCtimetakentext;
	public Text  Timertext;

	private float Minutes;
	private float Seconds;

	public int  LevelTarget=1,Timervalue=120, Rewardvalue=1000,Damagecount=10;

	public CheckTrigger _Checktriggerobj;


	public Image Mapcamimage;
	public Image Steeringcontrol;
	public Image Steeringimgdummy;

	public GameObject Smokeobj, Fireobj ,Helpset;

	public Text _Boardtext;

	public int[] Allleveltargets;
	public int[] Totalrewardvalues;

	public Image Healthimg;
	public int Starcount;

	public Animator Staranim;
	public GameObject[] Stars;
	public Image[] Assignstars;

	public AudioSource Playbg,Completebg,Failbg,Buttonsoundsource;
	public AudioClip Timerup, Crashed;

	public bool IsLevelcomplete,IsLevelfail,IsCrashed;

	public Image Parkingfillbarimg;
	public GameObject Parkingset;
	public CheckCash[] Checkcashobj;

	public int Initialdamage;
	private float fillcount=1f;


	void Awake(){
		Obj=this;
	}

	void Start () {

		Loadingpage.SetActive (false);

		// When the CheckTrigger singleton exists, its smoke and fire objects replace the inspector
		// values; Damagenow uses these and _Checktriggerobj.
		if (CheckTrigger.Obj) {
			_Checktriggerobj = CheckTrigger.Obj;
			Smokeobj=_Checktriggerobj.Smokeobj;
			Fireobj=_Checktriggerobj.Fireobj;
		}
		if (Selectedlevelnumber == 1) {
			Helpset.SetActive (true);
		}

		// Level 1 reads element 0, so Allleveltargets, Totalrewardvalues and Totaltimervalues each
		// need an entry for every playable level.
		LevelTarget=Allleveltargets[Selectedlevelnumber-1];

		Damagecount = 10;
		// Keeps the starting health so Damagenow can turn the remaining count into a bar fraction.
		Initialdamage = Damagecount;

		Rewardvalue = Totalrewardvalues[Selectedlevelnumber-1];
		Timervalue = Totaltimervalues[Selectedlevelnumber-1];



		// The first tick comes after 1 s and then every second; invokes follow scaled time, so
		// they stop while the pause popup sets Time.timeScale to 0.
		InvokeRepeating ("CheckTimervalue", 1f, 1f);


		//levels 3 anad 5 : Levelselection
		 

		if (Selectedlevelnumber == 3 || Selectedlevelnumber == 5) {
			Levelselection.LoadLevelInappNow = true;
		}

		//level 2 :Upgradepage
		if (Selectedlevelnumber == 2) {
			Upgradepage.LoadUpgradeInappNow = true;
		}


		Checkbuttonstatus ();

		IsLevelfail = IsLevelcomplete = false;
		IsCrashed = false;

		Playbg.Play ();

		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.InGame, Selectedlevelnumber, 0);
		}
	}

	/// <summary>
	/// Each tick moves one second from Timervalue to Totaltimetaken. Example: 125 becomes 124, and
	/// integer division and modulo give 2 and 4, shown as 02:04.
	/// </summary>
	void CheckTimervalue(){
		if (IsTimerStopped) {
			return;
		}

		if (Timervalue > 0) {
			Timervalue--;
			Totaltimetaken++;
			Minutes = Mathf.Abs (Timervalue / 60);
			Seconds = Mathf.Abs (Timervalue % 60);
			Timertext.text = string.Format ("{0:00}:{1:00}", Minutes, Seconds);
		}
		// Also runs in the tick that reaches zero, so the resume page opens right away;
		// IsTimerStopped then makes later ticks return early.
		if (Timervalue <= 0) {
			IsTimerStopped = true;
			Debug.Log ("Showresume");
			Resumepage.SetActive (true);
			if (Resumepage.GetComponent<Resumepage> ()) {
				Resumepage.GetComponent<Resumepage> ().Causetext.text = "TIME UP!";
			}
			Disablecontrols ();
		}
	}

	//Level Fail setFunctions
	public void Damagenow(){

		// Hits after either outcome change nothing.
		if (IsLevelcomplete || IsLevelfail) {
			return;
		}

		// The count stops at 0. Starting from 10, smoke appears on the fifth hit (count 5) and
		// fire on the seventh (count 3).
		if (Damagecount > 0) {
			Damagecount--;
		}
		if (Damagecount <= 5) {
			Smokeobj.SetActive (true);
		}
		if (Damagecount <= 3) {
			Fireobj.SetActive (true);
		}
		// The cast keeps the fill fractional: 7 of 10 gives 0.7.
		fillcount= (float)Damagecount/Initialdamage;
		Healthimg.fillAmount = fillcount;

		if (Damagecount == 0) {
			Debug.Log ("Showresumepage");
			Fireobj.SetActive (false);
			Smokeobj.SetActive (false);
			// At zero both effects are hidden, and a drag of 1000 on CheckTrigger's Rigidbody
			// heavily damps its motion before the resume page opens.
			_Checktriggerobj.GetComponent<Rigidbody> ().drag = 1000f;
			Resumepage.SetActive (true);
			if (Resumepage.GetComponent<Resumepage> ()) {
				Resumepage.GetComponent<Resumepage> ().Causetext.text = "REPAIR VEHICLE NOW!";
			}
		}
	}

	public void Disablecontrols(){
		// Scaling to zero hides these panels without deactivating them; Enablecontrols restores
		// each item this method hides.
		Canvasdashboard.transform.localScale = Vector3.zero;
		Topbuttons.transform.localScale = Vector3.zero;
		Controllerbuttons.transform.localScale = Vector3.zero;
		Mapcamimage.gameObject.SetActive (false);
		Steeringcontrol.enabled = false;
		Pausebtn.SetActive (false);
		Healthsetup.SetActive (false);
	}

	public void Enablecontrols(){
		Canvasdashboard.transform.localScale = Vector3.one;
		Topbuttons.transform.localScale = Vector3.one;
		Controllerbuttons.transform.localScale = Vector3.one;
		Mapcamimage.gameObject.SetActive (true);
		Steeringcontrol.enabled = true;
		Pausebtn.SetActive (true);
		Healthsetup.SetActive (true);
	}

	//Levelcomplete Functions
	public void ShowLevelComplete(){
		IsTimerStopped = true;
		// Cancels the repeating invoke as well as setting the flag, so no further tick can open
		// the resume page.
		CancelInvoke("CheckTimervalue");
		AudioListener.pause = false;
		IsLevelcomplete = true;
		Time.timeScale = 1f;
		Levelcompletobj.SetActive (true);
		Levelfailobj.SetActive (false);
		Prelevelcompleteobj.SetActive (false);
		Cinematicview.gameObject.SetActive (false);

		Mapcamimage.gameObject.SetActive (false);
		Healthsetup.SetActive (false);


		LCstopstext.text = Noofstopsreached.ToString();
		// Four passengers per stop: 3 stops show 12. Time taken is not zero-padded here: 95
		// seconds shows as "1 : 35".
		LCpassengerstext.text = (Noofstopsreached * 4).ToString();
		LCtimetakentext.text = System.Math.Abs (Totaltimetaken / 60) + " : " + System.Math.Abs (Totaltimetaken % 60);



		// Activates the first Starcount images: a Starcount of 2 turns on indices 0 and 1.
		for (int x = 0; x < Assignstars.Length; x++) {
			if (x <= (Starcount - 1)) {
				Assignstars [x].gameObject.SetActive (true);
			}
		}
		if (Selectedlevelnumber == 3) {
			Levelselection.LoadLevelInappNow = true;
		}
		//level 2 and 5: Upgradepage
		if (Selectedlevelnumber == 2 || Selectedlevelnumber == 5) {
			Upgradepage.LoadUpgradeInappNow = true;
		}

		// Applies only when this level is at or past the saved count. Completing level 4 with 4
		// saved stores 5 and adds Rewardvalue; replaying an earlier level changes neither.
		if (Selectedlevelnumber >= PlayerPrefs.GetInt (Menupage.Levelsunlocked)) {
			PlayerPrefs.SetInt (Menupage.Levelsunlocked, (Selectedlevelnumber + 1));

			Storepage.Addcash (Rewardvalue);
		}

		Completebg.Play ();

		if (CreateAIplayers.Obj) {
			for(int i=0;i<CreateAIplayers.Obj.Allmovingvehilces.Count;i++){
				CreateAIplayers.Obj.Allmovingvehilces [i].Muteallsounds ();
			}
		}

		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.LC, Selectedlevelnumber, Rewardvalue);
			AdManager.instance.ShowLCMoreGames ();
		}
	}

	public void ShowLevelFail(){

		IsTimerStopped = true;
		CancelInvoke("CheckTimervalue");
		AudioListener.pause = false;
		IsLevelfail = true;
		Hidepausepopup ();

		Levelcompletobj.SetActive (false);
		Prelevelcompleteobj.SetActive (false);
		Levelfailobj.SetActive (true);
		Cinematicview.gameObject.SetActive (false);

		Mapcamimage.gameObject.SetActive (false);
		Healthsetup.SetActive (false);

		Lfstopstext.text = Noofstopsreached.ToString();
		Lfpassengerstext.text = (Noofstopsreached * 4).ToString();
		LfTimetakentext.text = System.Math.Abs (Totaltimetaken / 60) + " : " + System.Math.Abs (Totaltimetaken % 60);

		// A timer at zero means time ran out, so the timer clip plays; otherwise the crash clip
		// plays.
		if (Timervalue <= 0) {
			Failbg.clip = Timerup;
		} else {
			Failbg.clip = Crashed;
		}
		Failbg.Play ();

		if (CreateAIplayers.Obj) {
			for(int i=0;i<CreateAIplayers.Obj.Allmovingvehilces.Count;i++){
				CreateAIplayers.Obj.Allmovingvehilces [i].Muteallsounds ();
			}
		}

		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.LF, Selectedlevelnumber, 0);
		}
	}

	/// <summary>
	/// Shows the same stats as ShowLevelComplete without stopping the timer, saving progress or
	/// awarding cash.
	/// </summary>
	public void ShowPreLevelComplete(){
		Hidepausepopup ();
		Levelcompletobj.SetActive (false);
		Levelfailobj.SetActive (false);
		Prelevelcompleteobj.SetActive (true);
		Cinematicview.gameObject.SetActive (false);

		LCstopstext.text = Noofstopsreached.ToString();
		LCpassengerstext.text = (Noofstopsreached * 4).ToString();
		LCtimetakentext.text = System.Math.Abs (Totaltimetaken / 60) + " : " + System.Math.Abs (Totaltimetaken % 60);
	}

	public void Levelfailretryclicked(){
		// Time.timeScale is global and persists across scene loads, so it is reset before
		// returning to the menu; the static boarding flag is reset for the same reason.
		Time.timeScale = 1f;
		SceneManager.LoadScene ("Menupage");
		Loadingpage.SetActive (true);
		CheckTrigger.IsPassengersBoarding = false;
		Buttonsound ();
		AudioListener.pause = false;
		AdManager.instance.HideLCMoreGames ();
	}

	public void LevelcompleteNextclicked(){
		Time.timeScale = 1f;
		Loadingpage.SetActive (true);
		SceneManager.LoadScene ("Menupage");
		CheckTrigger.IsPassengersBoarding = false;
		Buttonsound ();
		AudioListener.pause = false;
		AdManager.instance.HideLCMoreGames ();
	}

	public void ShowPausepoppup(){
		// Freezing time scale and audio is undone by Hidepausepopup; every exit that loads a scene
		// resets both directly.
		Time.timeScale = 0f;
		AudioListener.pause = true;
		Mapcamimage.gameObject.SetActive (false);
		Healthsetup.SetActive (false);
		Pausepage.SetActive (true);
		Buttonsound ();
	}

	public void Hidepausepopup(){
		Buttonsound ();
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Mapcamimage.gameObject.SetActive (true);
		Healthsetup.SetActive (true);
		Pausepage.SetActive (false);
	}

	public void PauseResumeClicked(){
		Hidepausepopup ();
		 Buttonsound ();
	}

	public void PauseHomeClicked(){
		Time.timeScale = 1f;
		SceneManager.LoadScene ("Menupage");
		Loadingpage.SetActive (true);
		CheckTrigger.IsPassengersBoarding = false;
		AudioListener.pause = false;
		Buttonsound ();
		AdManager.instance.HideLCMoreGames ();
	}

	public void PauseRetryClicked(){
		Time.timeScale = 1f;
		// Retrying from pause goes through the fail screen rather than reloading the level.
		ShowLevelFail ();
		Buttonsound ();
	}

	//Star Setting
	public void CheckStarnow(){
		Starcount++;
		// Increments and then clamps to 1..4. The first call shows star 1, and calls past the
		// fourth keep re-firing Star4, so Stars needs at least four entries.
		Starcount=Mathf.Clamp (Starcount, 1, 4);
		Stars[Starcount-1].SetActive (true);
		Staranim.SetTrigger ("Star" + Starcount);
	}

	public void Buttonsound(){
		Buttonsoundsource.Play ();
	}

	public void Checkbuttonstatus(){
		// Applies the shared mute flag to every level audio source; Start calls it once, so a
		// change made during the level is not picked up here.
		Playbg.mute = Settingspage.IsMute;
		Completebg.mute = Settingspage.IsMute;
		Failbg.mute = Settingspage.IsMute;
		Buttonsoundsource.mute = Settingspage.IsMute;
	}

	public void CheckCashObjectsnow(){
		// Asks every CheckCash object in the list to refresh itself.
		for (int i = 0; i < Checkcashobj.Length; i++) {
			Checkcashobj [i].Checkcashnow ();
		}
	}

}
