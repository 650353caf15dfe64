using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as the engine's scene files would build them: every public
/// field that the scripts read is set, with objects named after the fields.
/// </summary>
public static class Scenes {

	// Level i+1 is built on theme Themes[i] and loads as the scene "LEVEL" + Themes[i] + "_R".
	public static int[] Themes = Enumerable.Range (0, 15).Select (i => i % 3 + 1).ToArray ();
	// The scripts of the live scene, by class name, for clicks.
	public static Dictionary<string, MonoBehaviour> Live = new Dictionary<string, MonoBehaviour> ();

	// Loads a scene as the engine does and lets its first frame pass.
	public static void Load (string scene) {
		Engine.SetUpScene = SetUp;
		SceneManager.LoadScene (scene);
		Engine.Wait (0f);
	}

	static void SetUp (string scene) {
		Live.Clear ();
		if (scene == "Menupage") {
			Menu ();
		} else if (Themes.Any (n => scene == "LEVEL" + n + "_R")) {
			Level ();
		} else {
			Console.WriteLine ("No scene named " + scene);
		}
	}

	// What the scene's scripts leave unset gets an object named after its field, one object for the
	// GameObject fields of a name.
	static void Wire () {
		Dictionary<string, GameObject> named = new Dictionary<string, GameObject> ();
		foreach (MonoBehaviour script in Live.Values.ToList ()) {
			foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.GetValue (script) == null)) {
				if (f.FieldType == typeof (GameObject)) {
					if (!named.ContainsKey (f.Name)) {
						named [f.Name] = new GameObject (f.Name);
					}
					f.SetValue (script, named [f.Name]);
				} else if (f.FieldType.IsSubclassOf (typeof (Component))) {
					f.SetValue (script, new GameObject (f.Name).AddComponent (f.FieldType));
				}
			}
		}
	}

	static T Add<T> (string name, params Type[] with) where T : Component {
		GameObject o = new GameObject (name);
		foreach (Type t in with) {
			o.AddComponent (t);
		}
		T c = o.AddComponent<T> ();
		if (c is MonoBehaviour script) {
			Live [typeof (T).Name] = script;
		}
		return c;
	}

	static T[] Many<T> (string name, int count, Func<string, T> make) {
		return Enumerable.Range (1, count).Select (i => make (name + i)).ToArray ();
	}

	static void Menu () {
		if (!AdManager.instance) {
			Add<AdManager> ("AdManager");
		}
		Menupage menu = Add<Menupage> ("Menupage", typeof (Animator));
		menu._Thisanim = menu.GetComponent<Animator> ();
		menu.Buscamera = Add<Camera> ("Buscamera", typeof (Menucamanim));
		menu.Buscamera.GetComponent<Menucamanim> ().Fieldofviewvalue = 60f;
		menu.Menusound = Add<Animator> ("Menusound", typeof (AudioSource));
		menu.Levelsound = Add<Animator> ("Levelsound", typeof (AudioSource));

		Settingspage settings = Add<Settingspage> ("Settingspage", typeof (Animator));
		settings._Thisanim = settings.GetComponent<Animator> ();

		Levelselection levels = Add<Levelselection> ("Levelselection", typeof (Animator));
		levels._Thisanim = levels.GetComponent<Animator> ();
		levels.Lockobj = Many ("Lock", 15, n => new GameObject (n));
		levels.Themeimages = Many ("Themeimage", 15, n => Add<Image> (n));
		levels.Themenumbers = Themes;
		levels.Unlockalllevelsbtn = Add<Checkbuttonstatus> ("Unlockalllevelsbtn").gameObject;
		levels._Checkcashref = Add<CheckCash> ("Cashtext", typeof (Text));

		Storepage store = Add<Storepage> ("Storepage", typeof (Animator));
		store._Thisanim = store.GetComponent<Animator> ();
		store.Levelsbuybtn = Add<Checkbuttonstatus> ("Levelsbuybtn").gameObject;
		store.Busesbuybtn = Add<Checkbuttonstatus> ("Busesbuybtn").gameObject;
		store.Busesbuybtn.GetComponent<Checkbuttonstatus> ().IsBusesbtn = true;
		store.Allgtexts = new Text[0];

		Upgradepage upgrade = Add<Upgradepage> ("Upgradepage", typeof (Animator));
		upgrade._Thisanim = upgrade.GetComponent<Animator> ();
		Wire ();
	}

	static void Level () {
		UIcontrol ui = Add<UIcontrol> ("UIcontrol");
		ui._Checktriggerobj = Add<CheckTrigger> ("Bus", typeof (Rigidbody));
		Add<CreateAIplayers> ("AIplayers").Allmovingvehilces = Many ("AIvehicle", 2, n => Add<AIvehicle> (n, typeof (AudioSource))).ToList ();
		ui.Resumepage = Add<Resumepage> ("Resumepage").gameObject;
		ui.Allleveltargets = Enumerable.Range (1, 15).ToArray ();
		ui.Totalrewardvalues = Enumerable.Range (1, 15).Select (n => 1000 * n).ToArray ();
		ui.Totaltimervalues = Enumerable.Range (1, 15).Select (n => 90 + 30 * n).ToArray ();
		ui.Stars = Many ("Star", 4, n => new GameObject (n));
		ui.Assignstars = Many ("Assignstar", 4, n => Add<Image> (n));
		ui.Checkcashobj = Many ("Cashtext", 2, n => Add<CheckCash> (n, typeof (Text)));
		ui.Timerup = new AudioClip { name = "Timerup" };
		ui.Crashed = new AudioClip { name = "Crashed" };
		Wire ();
		// What the level shows only when it is needed starts hidden.
		CheckTrigger bus = ui._Checktriggerobj;
		GameObject[] hidden = { ui.Resumepage, ui.Levelcompletobj, ui.Levelfailobj, ui.Prelevelcompleteobj, ui.Pausepage, ui.Helpset, bus.Smokeobj, bus.Fireobj };
		foreach (GameObject o in hidden.Concat (ui.Stars).Concat (ui.Assignstars.Select (s => s.gameObject))) {
			o.SetActive (false);
		}
	}
}
