using UnityEngine;

public class heliR : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Per-frame rotation, so speed varies with frame rate.
		transform.Rotate (0, 2, 0);
	}
}
