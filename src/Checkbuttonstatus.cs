using UnityEngine;

/// <summary>
/// Sits on a buy button and hides it once what it sells is owned: all levels, or all buses.
/// </summary>
public class Checkbuttonstatus : MonoBehaviour {

	public bool IsBusesbtn;

	public void Checkbuttonstatusnow(){
		// Unlock-all saves 15 levels. Each character of the upgrade status is a bus, '1' when owned.
		if (IsBusesbtn) {
			if (!PlayerPrefs.GetString (Menupage.Upgradestatus).Contains ("0")) {
				gameObject.SetActive (false);
			}
		} else if (PlayerPrefs.GetInt (Menupage.Levelsunlocked) >= 15) {
			gameObject.SetActive (false);
		}
	}
}
