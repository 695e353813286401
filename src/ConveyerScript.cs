/*
 * Sets the belt's move animation to six times speed, then after one second freezes the belt's
 * rigidbody and after another second plays the animation.
 */
using UnityEngine;
using System.Collections;

public class ConveyerScript : MonoBehaviour
{
	public GameObject ConveyerBelt;
	// Use this for initialization
	void Start()
	{

		ConveyerBelt.animation["move"].speed = 6;
		StartCoroutine(CB_kinematic());
	}
	
	IEnumerator CB_kinematic()
	{
		yield return new WaitForSeconds(1.0f);
		ConveyerBelt.rigidbody.isKinematic = true;
		yield return new WaitForSeconds(1.0f);
		ConveyerBelt.animation.Play("move");
	}
	void Update()
	{
	}
}
