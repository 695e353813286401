using UnityEngine;

public class PlayerFollowScript : MonoBehaviour 
{
	public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Tracks the target on X and Z only; the height stays fixed.
		transform.position = new Vector3 (target.position.x,transform.position.y,target.position.z);
		// Pitch 90 looks straight down; Z rotation is derived from the target's heading, as on a
		// minimap.
		transform.eulerAngles = new Vector3(90,270, -target.eulerAngles.y - 90);
	}

}
