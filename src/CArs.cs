using UnityEngine;

/// <summary>
/// Sits on "CarDistance" and holds the player's vehicles; the one in use is the one that is active.
/// </summary>
public class CArs : MonoBehaviour {

	public GameObject[] cars;

	public GameObject CurrentBus () {
		foreach (GameObject car in cars) {
			if (car.activeInHierarchy)
				return car;
		}
		return null;
	}
}
