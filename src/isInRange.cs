using UnityEngine;

/// <summary>
/// A gate that opens while the vehicle it tracks is within range: its Animator's "isInRange"
/// follows the distance every frame.
/// </summary>
public class isInRange : MonoBehaviour {

	public float range;
	GameObject vehicle;

	public void updateCarReference () {
		vehicle = GameObject.FindWithTag ("Car");
	}

	public void updateBusReference () {
		vehicle = GameObject.Find ("CarDistance").GetComponent<CArs> ().CurrentBus ();
	}

	void Update () {
		if (vehicle)
			GetComponent<Animator> ().SetBool ("isInRange", Vector3.Distance (vehicle.transform.position, transform.position) <= range);
	}
}
