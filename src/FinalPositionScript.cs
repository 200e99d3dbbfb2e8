/*
 * Holds one static flag, complt, which lasts the whole run across scene loads.
 */
using UnityEngine;

public class FinalPositionScript : MonoBehaviour {

	public static bool complt;
}
