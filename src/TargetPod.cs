using UnityEngine;

public class TargetPod : MonoBehaviour {

	public GameObject arrowTarget;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns this object's forward axis toward the target every frame.
		this.transform.LookAt (arrowTarget.transform);
	}

	public void ChangeTarget (GameObject target) {
		arrowTarget = target;
	}
}
