/*
 * Moves the object toward Target at 7 units per second while facing it. After 3.4 s it shows the
 * mission dialog and deactivates itself, which ends the movement.
 */
using UnityEngine;
using System.Collections;

public class movemwnt1 : MonoBehaviour {

	public Transform Target;
	public Transform playercontrols;
	public Transform missionD;
	// Use this for initialization
	void Start () {
		StartCoroutine ("ShowMissionDialog");
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards ( transform.position, Target.position, 7 * Time.deltaTime);
		transform.LookAt (Target);
	}

	IEnumerator ShowMissionDialog()
	{
		yield return new WaitForSeconds (3.4f);
		missionD.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
