using UnityEngine;

public class zTestMoves : MonoBehaviour {

	Vector3 posEnd;
	float timeEnd;
	
	void Start () {
		posEnd = transform.position + new Vector3(12f, 0f, 0f);
		timeEnd = 2f;
	}
	
	void Update () {
		// The lerp factor reaches 1 at two seconds, after which the object sits on the end point
		// 12 units along x.
		transform.position = Vector3.Lerp(transform.position, posEnd, (Time.time / timeEnd));
	}
}
