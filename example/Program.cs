/*
 * Runs the game headless and text-driven. Start gives Engine the three scene names and
 * Scenes.Build, queues MainMenu, builds it at once and runs one frame. Main then passes each line
 * of standard input to Command until input ends or Engine.quit is set. Command turns wait, key and
 * look into frames or a printout, and hands anything else with a dot to Call, which finds a method
 * by reflection and runs it, then one frame. Game time moves only in whole frames of 0.02 seconds.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: the Unity player's part around the scripts. It loads MainMenu, runs the frames and reads
// commands, one a line, from standard input until it ends or the game quits.
public class Program {

	public const float frame = 0.02f;

	public static void Main () {
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Command (line);
		}
	}

	public static void Start () {
		Engine.scenes = new [] { "MainMenu", "Level1", "ImpossibleLevel1" };
		Engine.build = Scenes.Build;
		// LoadLevel only sets Engine.next, so Load is called here to build MainMenu before the
		// first frame rather than at that frame's end.
		Application.LoadLevel ("MainMenu");
		Engine.Load ();
		Engine.Frame (frame);
	}

	public static void Command (string line) {
		string[] words = line.Trim ().Split (' ');
		if (words [0] == "wait") {
			// Seconds round to whole frames: wait 2.1 gives 105 frames, while wait 0.005 gives
			// 0.25 and so none. The loop also stops once a frame quits the game.
			for (int i = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / frame); i > 0 && !Engine.quit; i--) {
				Engine.Frame (frame);
			}
		} else if (words [0] == "key") {
			// The key is held for exactly one frame, so Input.GetKeyDown is true only in that
			// frame's Update calls. An unknown key name throws from Enum.Parse.
			Engine.key = Enum.Parse<KeyCode> (words [1]);
			Engine.Frame (frame);
			Engine.key = KeyCode.None;
		} else if (words [0] == "look") {
			Look ();
		} else if (words [0] != "" && !Call (line)) {
			Console.WriteLine ("No such command: " + line);
		}
	}

	// Script.Method, Object.Method or PlayerPrefs.SetInt, with its args: as a button or another screen calls it, in a frame
	static bool Call (string line) {
		int dot = line.IndexOf ('.');
		if (dot < 0) {
			return false;
		}
		string target = line.Substring (0, dot).Trim ();
		string[] words = line.Substring (dot + 1).Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Any PlayerPrefs command with the word InAppDone anywhere, as key or value, is refused
		// but still counts as handled.
		if (target == "PlayerPrefs" && words.Contains ("InAppDone")) {
			Console.WriteLine ("InAppDone is the store's to set");
			return true;
		}
		// The first component, on an active object only, whose type name equals the target.
		var script = Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).FirstOrDefault (c => c.GetType ().Name == target);
		// Any object with that name, active or not, so an inactive panel can still be reached.
		var named = Engine.objects.FirstOrDefault (g => g.name == target);
		// Lookup order: PlayerPrefs first, as a null holder whose static methods are searched;
		// then a script; then the named object followed by its own components.
		object[] holders = target == "PlayerPrefs" ? new object [] { null } : script != null ? new object [] { script } : named != null ? new object [] { named }.Concat (named.components).ToArray () : new object [0];
		foreach (var holder in holders) {
			// A method matches by name and argument count only, and the first such overload wins.
			var method = (holder?.GetType () ?? typeof (PlayerPrefs)).GetMethods ().FirstOrDefault (m => m.Name == words [0] && m.GetParameters ().Length == words.Length - 1);
			if (method != null) {
				// Text is converted with the invariant culture, so SetInt MusicControl 2 gives the
				// string MusicControl and the int 2. Text that does not convert throws here.
				var args = method.GetParameters ().Select ((p, i) => Convert.ChangeType (words [i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
				// Engine.Call logs what the method throws. The frame that follows lets a queued
				// scene load take effect.
				Engine.Call (holder, method, args);
				Engine.Frame (frame);
				return true;
			}
		}
		return false;
	}

	// the scene, its active objects and every Text's text
	static void Look () {
		// Prints each active object with only what differs from the default: a position, a
		// rotation, disabled Behaviours, playing audio.
		Console.WriteLine ("scene " + Engine.scene);
		foreach (var g in Engine.objects.Where (g => g.activeInHierarchy)) {
			var p = g.transform.position;
			var r = g.transform.rotation.eulerAngles;
			Console.WriteLine ("  " + g.name
				+ (p.x != 0 || p.y != 0 || p.z != 0 ? string.Format (CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z) : "")
				+ (r.x != 0 || r.y != 0 || r.z != 0 ? string.Format (CultureInfo.InvariantCulture, " turned ({0:0.#}, {1:0.#}, {2:0.#})", r.x, r.y, r.z) : "")
				+ string.Concat (g.components.OfType<Behaviour> ().Where (b => !b.enabled).Select (b => " (" + b.GetType ().Name + " off)"))
				+ (g.GetComponent<AudioSource> ()?.isPlaying == true ? " (playing)" : ""));
		}
		// Texts are listed for every object, inactive ones too.
		foreach (var g in Engine.objects.Where (g => g.GetComponent<Text> () != null)) {
			Console.WriteLine ("text " + g.name + ": " + g.GetComponent<Text> ().text);
		}
	}
}
