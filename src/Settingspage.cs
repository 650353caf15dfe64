/*
 * Settings panel for the global mute flag. Mutenow and UnMuteNow set the static IsMute, push it to
 * Menupage's audio sources, and swap which toggle object is visible. Because IsMute is static,
 * UIcontrol reads the same value inside levels.
 */
using UnityEngine;

public class Settingspage : MonoBehaviour {

	public static Settingspage Obj=null;
	public Animator _Thisanim;
	public static bool IsMute;
	public GameObject MuteObj, Unmuteobj;

	void Awake () {
		Obj=this;
	}

	public void Settingsup(){
		_Thisanim.SetTrigger ("Open");
		Checkbuttonstatus ();
	}

	public void Settingsdown(){
		_Thisanim.SetTrigger ("Close");
	}

	public void ShowMenupagenow(){
		Settingsdown ();
		if (Menupage.Obj) {
			Menupage.Obj.Invoke ("MenuUp", 0.5f);
			Menupage.Obj.Playbuttonsound ();
		}
	}

	public void Mutenow(){
		IsMute = true;
		if (Menupage.Obj) {
			Menupage.Obj.CheckMutestatus ();
		}
		Checkbuttonstatus ();
	}

	public void UnMuteNow(){
		IsMute = false;
		if (Menupage.Obj) {
			Menupage.Obj.CheckMutestatus ();
		}
		Checkbuttonstatus ();
	}

	private void Checkbuttonstatus(){
		// Both objects are hidden first, so exactly one ends up active.
		MuteObj.SetActive (false);
		Unmuteobj.SetActive (false);
		if (IsMute) {
			MuteObj.SetActive (true);
		} else {
			Unmuteobj.SetActive (true);
		}
	}

}
