using UnityEngine;

public class movemwnt2 : MonoBehaviour {

	public Transform Target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Chases at 17 units per second.
		transform.position = Vector3.MoveTowards ( transform.position,Target.position, 17 * Time.deltaTime);
		transform.LookAt (Target);
	}
}
