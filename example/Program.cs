using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The start: does the engine's part. It loads the menu scene, then reads standard input a line at a
// time: "Class.Method" or "Class.Method N" clicks a button of the live scene, "wait S" lets S seconds
// of frames pass.
Scenes.Load ("Menupage");
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine ("> " + line);
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], CultureInfo.InvariantCulture, out float seconds)) {
		Engine.Wait (seconds);
		continue;
	}
	string[] name = words.Length > 0 ? words [0].Split ('.') : new string[0];
	MonoBehaviour script = null;
	MethodInfo method = name.Length == 2 && Scenes.Live.TryGetValue (name [0], out script) && script ? script.GetType ().GetMethod (name [1]) : null;
	if (method == null || method.GetParameters ().Length != words.Length - 1) {
		Console.WriteLine ("This scene has no button " + line);
		continue;
	}
	method.Invoke (script, words.Length == 2 ? new object[] { int.Parse (words [1]) } : null);
}
