/*
 * Store panel plus static helpers for saved progress and cash. Initializedata writes each default
 * PlayerPrefs value only when its key is absent, so existing values are kept. IsFromUpgrade and
 * IsFromeLevelselection record which page opened the store. ShowPageNow uses them to reopen that
 * page after 0.5 s. Purchases are passed on to AdManager.BuyItem.
 */
using UnityEngine;
using UnityEngine.UI;


public class Storepage : MonoBehaviour {

	public static Storepage Obj;
	public Animator _Thisanim;
	public bool IsFromUpgrade;
	public bool IsFromeLevelselection;
	public GameObject Levelsbuybtn, Busesbuybtn, Levelsandbusesbuybtn;
	public Text[] Allgtexts;

	void Awake () {
		Obj=this;
	}

	public void StoreUp(){
		_Thisanim.SetTrigger ("Open");

		// The combined bundle button is hidden once both single buy buttons are inactive; nothing
		// in this class turns it back on.
		if (!Levelsbuybtn.activeSelf && !Busesbuybtn.activeSelf) {
			Levelsandbusesbuybtn.SetActive (false);
		} 

		for (int i = 0; i < Allgtexts.Length; i++) {
		}

	}
	public void StoreDown(){
		_Thisanim.SetTrigger ("Close");
	}
	public void ShowPageNow(){
		StoreDown ();
		if (Upgradepage.Obj) {
			// Each flag is cleared after use, so the next close only returns to the page that
			// opened the store that time.
			if (IsFromUpgrade) {
				Upgradepage.Obj.Invoke ("Upgradeup", 0.5f);
				IsFromUpgrade = false;
			}
		}
		if (Levelselection.Obj) {
			if (IsFromeLevelselection) {
				Levelselection.Obj.Invoke ("LevelUp", 0.5f);
				IsFromeLevelselection = false;
			}
		}
		if (Menupage.Obj) {
			Menupage.Obj.Playbuttonsound ();
		}
	}

	public void CheckStoreButtons(){
		// Each button's Checkbuttonstatus component refreshes its active state first, so the
		// bundle check below sees the updated states.
		if (Levelsbuybtn.GetComponent<Checkbuttonstatus> ()) {
			Levelsbuybtn.GetComponent<Checkbuttonstatus> ().Checkbuttonstatusnow ();
		}
		if (Busesbuybtn.GetComponent<Checkbuttonstatus> ()) {
			Busesbuybtn.GetComponent<Checkbuttonstatus> ().Checkbuttonstatusnow ();
		}

		if (!Levelsbuybtn.activeSelf && !Busesbuybtn.activeSelf) {
			Levelsandbusesbuybtn.SetActive (false);
		} 
	}

	public static void Initializedata(){
		if (!PlayerPrefs.HasKey (Menupage.Levelsunlocked)) {
			PlayerPrefs.SetInt (Menupage.Levelsunlocked, 1);
		}

		if (!PlayerPrefs.HasKey (Menupage.Upgradestatus)) {
			PlayerPrefs.SetString (Menupage.Upgradestatus, "100000000000000");
		}
		if (!PlayerPrefs.HasKey (Menupage.Totalcash)) {
			PlayerPrefs.SetInt (Menupage.Totalcash, 100);
		} 
		if (!PlayerPrefs.HasKey (Menupage.Upgradepagehandshown)) {
			PlayerPrefs.SetString (Menupage.Upgradepagehandshown, "false");
		}
		if (!PlayerPrefs.HasKey ("freeResumesPurchased")) {
			PlayerPrefs.SetString ("freeResumesPurchased", "false");
		}
	}

	public static void Addcash(int cashtobeadded){
		// Read-modify-write of the saved total: 100 stored plus 250 gives 350, and a negative
		// argument subtracts.
		PlayerPrefs.SetInt (Menupage.Totalcash, PlayerPrefs.GetInt (Menupage.Totalcash) + cashtobeadded);
	}

	public static int Getcash(){
		return PlayerPrefs.GetInt (Menupage.Totalcash);
	}



	public void Purchasenow(int indexvalue){
		AdManager.instance.BuyItem (indexvalue, true, null);
		if (Menupage.Obj) {
			Menupage.Obj.Playbuttonsound ();
		}
	}

}
