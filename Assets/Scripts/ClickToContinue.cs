using UnityEngine;

public class ClickToContinue : MonoBehaviour {

private float timeStarted;
public float timeout = 3;
public string strLvl = "<lvl to load>";

	// Use this for initialization
	void Start () {
        timeStarted = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// The timeout counts down in scaled time, so it stalls while time scale is zero.
		timeout -= Time.deltaTime;

        if (timeout <= 0 || Input.anyKeyDown || Input.GetButtonDown("Select")) {
            // Some pause hack when the container first loads, we can get a click to stick apparently
            if (Time.time - timeStarted > 0.1F) {
                // Always loads MainMenu; strLvl is not used.
                Application.LoadLevel("MainMenu");
            }
        }
	}
}
