using UnityEngine;

public class PawnPhysics : MonoBehaviour {
	
	float timeStart;
	
	// Use this for initialization
	void Start () {
		timeStart = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// For the first second since Start the pawn is slid along x at 6 units per second, about
		// 6 units total.
		if (Time.time - timeStart < 1.0f) {
			transform.position += new Vector3(6.0f*Time.deltaTime, 0.0f, 0.0f);
		}
		else {
			// After that, physics takes over and the pawn falls under gravity.
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
		}
	}
}
