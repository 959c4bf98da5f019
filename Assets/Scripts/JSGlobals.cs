/*
 * Holds one static flag, initially true, shared by every script that reads or toggles labels.
 */
using UnityEngine;

[System.Serializable]
public class JSGlobals : MonoBehaviour {
	public void Main() {
	}

	public static bool labelsOn = true;
}
