/*
 * Opens the upgrade page through its Animator's "Open" trigger; Awake points Obj at the newest
 * instance.
 */
using UnityEngine;

public class Upgradepage : MonoBehaviour {

	public static Upgradepage Obj;
	public Animator _Thisanim;
	public static bool LoadUpgradeInappNow;

	void Awake () {
		Obj=this;
	}

	public void Upgradeup(){
		_Thisanim.SetTrigger ("Open");
	}
}
