using UnityEngine;

public class fanrotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fixed degrees per frame, so spin speed depends on frame rate.
		transform.Rotate (0, 30, 0);
	}
}
