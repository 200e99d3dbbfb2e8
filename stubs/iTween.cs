// Stand-in for iTween: nothing moves over time here; the object is put at once where the tween ends,
// on the axes the hash names.
using System;
using System.Collections;
using UnityEngine;

public class iTween {

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		target.transform.rotation.eulerAngles = To (target.transform.rotation.eulerAngles, args);
	}

	static Vector3 To (Vector3 end, Hashtable args) {
		if (args.ContainsKey ("x")) end.x = Convert.ToSingle (args ["x"]);
		if (args.ContainsKey ("y")) end.y = Convert.ToSingle (args ["y"]);
		if (args.ContainsKey ("z")) end.z = Convert.ToSingle (args ["z"]);
		return end;
	}
}
