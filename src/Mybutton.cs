using UnityEngine;

/// <summary>
/// Tells whether a click lands on a button: the ray from the camera through the mouse meets the
/// button's collider before any other.
/// </summary>
public class Mybutton {

	public static bool HitChecker (GameObject obj, Camera cam) {
		RaycastHit hit;
		return Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit) && hit.collider.gameObject == obj;
	}
}
