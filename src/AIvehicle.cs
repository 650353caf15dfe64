/*
 * Mutes every AudioSource on this vehicle's object when called.
 */
using UnityEngine;

public class AIvehicle : MonoBehaviour {

	public void Muteallsounds(){
		foreach (AudioSource sound in GetComponents<AudioSource> ()) {
			sound.mute = true;
		}
	}
}
