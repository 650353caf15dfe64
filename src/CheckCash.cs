using UnityEngine;
using UnityEngine.UI;

public class CheckCash : MonoBehaviour {

	// Shows the saved cash in the Text on this object.
	public void Checkcashnow(){
		GetComponent<Text> ().text = Storepage.Getcash ().ToString ();
	}
}
