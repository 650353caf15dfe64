using UnityEngine;

/// <summary>
/// On the player's bus, beside its Rigidbody.
/// </summary>
public class CheckTrigger : MonoBehaviour {

	public static CheckTrigger Obj;
	public GameObject Smokeobj, Fireobj;
	public static bool IsPassengersBoarding;

	void Awake () {
		Obj=this;
	}
}
