/*
 * Holds the level's AI vehicles; Awake points Obj at the newest instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateAIplayers : MonoBehaviour {

	public static CreateAIplayers Obj;
	public List<AIvehicle> Allmovingvehilces;

	void Awake () {
		Obj=this;
	}
}
