using UnityEngine;

public class rotationexcavator : MonoBehaviour {
	public bool isTrue;
	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With isTrue, speed is applied in degrees per frame; otherwise it is 18 degrees per
		// second.
		if (isTrue) {
			transform.Rotate (0, speed, 0);
		}
		else {
			transform.Rotate (0, 18*Time.deltaTime, 0);        
		}
	}
}
