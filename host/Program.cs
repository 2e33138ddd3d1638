// The start: builds the scenes, loads Menu and plays the engine's part, driven by one typed command
// a line on standard input until quit or its end.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	static void Main () {
		// Scenes must be registered first: LoadLevel looks the name up in Engine.Scenes and only
		// prints a message for a name it does not know.
		Scenes.Register ();
		Application.LoadLevel ("Menu");
		// One frame right away runs Awake and Start of the menu's scripts before the first command
		// is read.
		Engine.Frame ();
		string line;
		// RemoveEmptyEntries drops runs of spaces, so a blank line gives no words, an empty verb
		// and the unknown-command message.
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Command (line.Split (new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
	}

	static void Command (string[] words) {
		string verb = words.Length > 0 ? words [0] : "";
		GameObject target = words.Length > 1 ? GameObject.Find (words [1]) : null;
		bool send = verb == "send" && (words.Length == 3 || words.Length == 4);
		bool aim = verb == "aim" && (words.Length == 2 || words.Length == 3);
		float seconds;
		KeyCode key;
		if (verb == "show" && words.Length == 1) {
			Debug.Log ("Scene " + Application.loadedLevelName);
			foreach (GameObject g in Engine.Objects.Where (g => g.transform.parent == null))
				Show (g.transform, "  ");
		} else if (verb == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0) {
			// The frame count is seconds over the fixed step, rounded, so with 0.02 s "wait 1"
			// runs 50 frames; a negative or unparsable time falls through to the unknown-command
			// message.
			Engine.Run (seconds);
		} else if (verb == "key" && words.Length == 2) {
			// IsDefined rejects numeric text such as "7", which TryParse turns into an undefined
			// KeyCode.
			if (Enum.TryParse (words [1], out key) && Enum.IsDefined (key)) {
				Engine.Press (key);
				Engine.Frame ();
			} else
				Debug.Log ("Unknown key " + words [1]);
		} else if ((send || aim) && target == null) {
			Debug.Log ("No active object " + words [1]);
		} else if (send) {
			if (target.SendMessage (words [2], words.Length == 4 ? words [3] : null))
				Engine.Frame ();
			else
				Debug.Log (words [1] + " has no method " + words [2]);
		} else if (aim) {
			GameObject player = GameObject.Find (GameConstants.SelectedWeaponName);
			// Transform.Find looks at direct children only, so "aim Terrorist1 Head" names the
			// head collider.
			Transform part = words.Length == 3 ? target.transform.Find (words [2]) : target.transform;
			if (player == null)
				Debug.Log ("No player to aim");
			else if (part == null)
				Debug.Log (words [1] + " has no child " + words [2]);
			else
				player.GetComponent<FPS> ().playerCamera.transform.LookAt (part.position);
		} else {
			Debug.Log ("Unknown command: " + string.Join (" ", words));
		}
	}

	static void Show (Transform t, string indent) {
		if (!t.gameObject.activeSelf)
			return;
		Text text = t.GetComponent<Text> ();
		Debug.Log (indent + t.name + (text == null ? "" : ": " + text.text));
		for (int i = 0; i < t.childCount; i++)
			Show (t.GetChild (i), indent + "  ");
	}
}
