/*
 * Switches between driving controls and fork controls, and moves the fork while its buttons are
 * held. FL_Mode flips FL_Mode_Check and swaps the active control panel. The up and down methods
 * only set flags, and Update reads those flags each frame to move Forklift's local height between
 * fixed limits.
 */
using UnityEngine;
using System.Collections;

public class ForkLift_ModeScript : MonoBehaviour
{
	public GameObject Forklift,F_Camera,mainControls,forkControls;

	public bool FL_Up_press, FL_Down_press , FL_Mode_Check;

	IEnumerator co;
	public void FL_Mode()
	{
		GetComponent<Animator>().SetBool("PlayAnim",false);
		if(FL_Mode_Check)
		{
			print ("Truck Go Called");
			// After 0.1 s, the object named MAIN gets a ResetValues message.
			StartCoroutine(ResetControls(0.1f));
			FL_Mode_Check = false;
			TruckGo();
		}
		else if(!FL_Mode_Check)
		{
			FL_Mode_Check = true;
			TruckStop();
		}
	}

	IEnumerator ResetControls(float delay)
	{
		yield return new WaitForSeconds(delay);
		GameObject.Find("MAIN").SendMessage("ResetValues");
	}

	IEnumerator TruckKinematicFalse()
	{
		yield return new WaitForSeconds(1f);
	}

	void TruckStop()
	{
		// Uses the enumerator that Start builds, so Start must run before FL_Mode is called.
		StartCoroutine (co);
		mainControls.SetActive (false);
		forkControls.SetActive (true);
	}

	void TruckGo()
	{
		StopCoroutine (co);
		mainControls.SetActive (true);
		forkControls.SetActive (false);

	}


	public void FL_Up_1()
	{
		FL_Up_press = true;
	}
	public void FL_Up_2()
	{
		FL_Up_press = false;
	}

	public void FL_Down_1()
	{
		FL_Down_press = true;
	}
	public void FL_Down_2()
	{
		FL_Down_press = false;
	}


	// Use this for initialization
	void Start ()
	{
		co = TruckKinematicFalse();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (FL_Up_press) {
			// Moves 0.01 per frame, not per second. From y 2.815, one step gives 2.825, and then
			// this check fails.
			if (Forklift.transform.localPosition.y < 2.82f)
			{
				Forklift.transform.localPosition = new Vector3(Forklift.transform.localPosition.x,Forklift.transform.localPosition.y+0.01f,Forklift.transform.localPosition.z);
			}
		}
		if (FL_Down_press) {
			if (Forklift.transform.localPosition.y > 1.629f)
			{
				Forklift.transform.localPosition = new Vector3(Forklift.transform.localPosition.x,Forklift.transform.localPosition.y-0.01f,Forklift.transform.localPosition.z);
			}
		}
	}
}
