using UnityEngine;

public class zTestMoves : MonoBehaviour {

	Vector3 posEnd;
	float timeEnd;
	float timeStart;
	
	void Start () {
		posEnd = transform.position + new Vector3(12f, 0f, 0f);
		timeEnd = 2f;
		timeStart = Time.time;
	}
	
	void Update () {
		// The lerp factor reaches 1 two seconds after Start, after which the object sits on the
		// end point 12 units along x.
		transform.position = Vector3.Lerp(transform.position, posEnd, ((Time.time - timeStart) / timeEnd));
	}
}
