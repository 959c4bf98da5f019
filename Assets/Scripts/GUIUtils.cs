/*
 * Static helpers for immediate-mode GUI. One overload pair routes OK/Cancel requests to the
 * DlgOKCancel component in the scene, finding it on first use and caching it. The others draw a
 * toggle or slider whose value lives in PlayerPrefs, reading the stored value every frame and
 * writing back only when the user changes it.
 */
using UnityEngine;

class GUIUtils
{
	/// <summary>
	/// A destroyed Unity object compares equal to null, so after the cached dialog is gone the next
	/// call searches the scene again.
	/// </summary>
	static DlgOKCancel okcanceldlg;

    public static void OKCancelDialog(
		string strMessageIn,
		string szButtonOKIn,
		string szButtonCancelIn,
		GameObject gobjListener,
		string endLevelContinueMessageIn,
		string endLevelBackMessageIn)
	{
		if (okcanceldlg == null) {
			okcanceldlg = (DlgOKCancel) Object.FindObjectOfType(typeof(DlgOKCancel));
		}
		if (okcanceldlg == null) {
			// Without the component the request is only logged and no dialog appears.
			Debug.Log ("Error: the DlgOKCancel object must exist in the scene before invoking it. There is a prefab for this purpose.");
		} else {
			okcanceldlg.OKCancelDialogInit(
				strMessageIn,
				szButtonOKIn,
				szButtonCancelIn,
				gobjListener,
				endLevelContinueMessageIn,
				endLevelBackMessageIn);
		}
	}

    public static void OKCancelDialog(
		string strMessageIn,
		GameObject gobjListener,
		string endLevelContinueMessageIn)
	{
		// Passing null as the back message means Cancel only closes the dialog.
		OKCancelDialog(
			strMessageIn, "OK", "Cancel", gobjListener, endLevelContinueMessageIn, null);
	}


	public static bool ToggleWithPref(string key, string lbl,
		bool defaultValue, bool readOnly) {
		
		// A missing key reads as defaultValue. Any nonzero stored value counts as on.
		int current = PlayerPrefs.GetInt(key, defaultValue ? 1 : 0);

		bool boolCurrent = (current == 0 ? false : true);
		bool boolNew = GUILayout.Toggle(boolCurrent, lbl);
		int nNew = (boolNew ? 1 : 0);

		// In read-only mode the toggle still returns the clicked value, but nothing is saved, so
		// the next frame shows the stored value again.
		if (!readOnly && nNew != current) {
			PlayerPrefs.SetInt(key, nNew);
		}

		return boolNew;
	}


    //
	// Slider layout with saved pref.
	//
	public static float SliderWithPref(string name, float defaultValue, float mini, float maxi,
		out bool fChanged) {
		
		float current = PlayerPrefs.GetFloat(name, defaultValue);
		float value = GUILayout.HorizontalSlider (current, mini, maxi);
		// An exact float comparison: any drag that moves the slider counts as a change and is
		// saved at once.
		fChanged = (value != current);
		if (fChanged) {
			PlayerPrefs.SetFloat (name, value);
		}
		return value;
	}

	/// <summary>
	/// Fixed-rectangle form for non-layout GUI; unlike the layout form it reports no change flag.
	/// </summary>
	public static float SliderWithPref(Rect r, string name, float defaultValue, float mini, float maxi)
	{
		float current = PlayerPrefs.GetFloat(name, defaultValue);
		float value = GUI.HorizontalSlider(r, current, mini, maxi);
		if (value != current) {
			PlayerPrefs.SetFloat(name, value);
		}
		return value;
	}
}
