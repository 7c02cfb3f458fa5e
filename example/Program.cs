// Does Unity's part, as the scene would: one GameObject per script, a new object for each public
// field that holds a Unity object (ten for an array), Awake then Start to every script. Then each
// line of standard input is one action of the player: "Script.member argument".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	static List<MonoBehaviour> scripts = new List<MonoBehaviour> ();

	static void Main () {
		Build ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (line.Trim () != "") {
				Act (line.Trim ());
			}
		}
		PlayerPrefs.Save ();
	}

	public static void Build () {
		scripts.Clear ();
		foreach (Type type in new [] { typeof (Levelinfo), typeof (ButtonClickActions), typeof (AudioController), typeof (UnityAdsButton), typeof (PopupView), typeof (facebookManager), typeof (gPlayServicesScrpt), typeof (Gameplay) }) {
			MonoBehaviour script = (MonoBehaviour) new GameObject (type.Name).AddComponent (type);
			foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				Type element = field.FieldType.GetElementType () ?? field.FieldType;
				if (!typeof (UnityEngine.Object).IsAssignableFrom (element)) {
					continue;
				}
				if (field.FieldType.IsArray) {
					Array array = Array.CreateInstance (element, 10);
					for (int i = 0; i < 10; i++) {
						array.SetValue (Make (element, field.Name + "[" + i + "]"), i);
					}
					field.SetValue (script, array);
				} else {
					field.SetValue (script, Make (element, field.Name));
				}
			}
			scripts.Add (script);
		}
		Send ("Awake");
		Send ("Start");
	}

	static UnityEngine.Object Make (Type type, string name) {
		return type == typeof (GameObject) ? new GameObject (name) : new GameObject (name).AddComponent (type);
	}

	static void Send (string message) {
		foreach (MonoBehaviour script in scripts) {
			script.GetType ().GetMethod (message, Members)?.Invoke (script, null);
		}
	}

	// "Gameplay.gameplaystart 1" calls a member; "Gameplay.AnswerField coca cola" types into a field.
	public static void Act (string line) {
		string [] words = line.Split (' ', 2);
		string [] names = words [0].Split ('.');
		string argument = words.Length > 1 ? words [1] : "";
		MonoBehaviour script = scripts.First (s => s.GetType ().Name == names [0]);
		MethodInfo method = script.GetType ().GetMethod (names [1], Members);
		if (method == null) {
			((InputField) script.GetType ().GetField (names [1]).GetValue (script)).text = argument;
		} else {
			method.Invoke (script, method.GetParameters ().Select (p => Convert.ChangeType (argument, p.ParameterType)).ToArray ());
		}
		Send ("Update");
		MonoBehaviour.RunCoroutines ();
	}
}
