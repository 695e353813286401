/*
 * Spins four tyre meshes to match their wheel colliders. It sets brake torque on all four from the
 * shared static Race flag: 0.04 times the rigidbody mass when true, zero when false.
 */
using UnityEngine;

public class trailer : MonoBehaviour {

	public GameObject[] tyres;
	public WheelCollider[] wheels;
	public static bool Race = false;
	public static bool Brake;
	
	private float power;
	private float brake;
	private float enginepower;
	public Vector3 centreofmass;


	void Start () {
		// Applies the inspector centre of mass once.
		GetComponent<Rigidbody> ().centerOfMass = centreofmass;
	}
	
	void Update () {
		// rpm times 6 gives degrees per second (360/60). Both arrays need at least four entries.
		tyres [0].transform.Rotate (wheels [0].rpm * 6 * Time.deltaTime, 0, 0);
		tyres [1].transform.Rotate (wheels [1].rpm * 6 * Time.deltaTime, 0, 0);	
		tyres [2].transform.Rotate (wheels [2].rpm * 6 * Time.deltaTime, 0, 0);
		tyres [3].transform.Rotate (wheels [3].rpm * 6 * Time.deltaTime, 0, 0);
		if (!Race) {
			wheels[0].brakeTorque=0;
			wheels[1].brakeTorque=0;
			wheels[2].brakeTorque=0;
			wheels[3].brakeTorque=0;
		}
		if (Race) {
			wheels[0].brakeTorque=rigidbody.mass*0.04f;
			wheels[1].brakeTorque=rigidbody.mass*0.04f;
			wheels[2].brakeTorque=rigidbody.mass*0.04f;
			wheels[3].brakeTorque=rigidbody.mass*0.04f;
		}



	}
}
