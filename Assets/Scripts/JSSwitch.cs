/*
 * Draws a button that toggles the shared labels flag, and shows a notice while it is on.
 */
using UnityEngine;

[System.Serializable]
public class JSSwitch : MonoBehaviour {
	public void Update () {
	}

	public void OnGUI() {
		// Both controls sit 100 pixels in from the right edge, so they follow screen resizes.
		if (GUI.Button (new Rect (Screen.width - 100, 20, 90, 20), "Toggle Labels")) {
			JSGlobals.labelsOn = !JSGlobals.labelsOn;
		}
		if (JSGlobals.labelsOn) {
			GUI.Label (new Rect (Screen.width - 100, 40, 90, 20), "LABELS ARE ON");
		}
	}
	public void Main() {
	}
}
