using UnityEngine;

public class PlaneTriggerScript : MonoBehaviour 
{
	public bool cubeEntered = false;


	/// <summary>
	/// Any collider entering the trigger counts; the other object's tag or type is not checked.
	/// </summary>
	void    OnTriggerEnter(Collider other)
	{
		cubeEntered =   true;
		// Zeroes this object's own velocity, stopping it dead on entry.
		rigidbody.velocity = Vector3.zero;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
