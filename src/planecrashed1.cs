/*
 * Plays a timed scene. After 1.2 s one character dies; 0.5 s later two others go idle and the
 * tagged sparks hide. After 2 s more the mission dialog appears, and 5 s after that the two
 * characters are hidden.
 */
using UnityEngine;
using System.Collections;

public class planecrashed1 : MonoBehaviour {

	public GameObject     kilperson,person1, person2,missionDailoges;
	private bool clipsPlayed; 
	// Use this for initialization
	void Start () {
		StartCoroutine("plane");
	}
	
	// Update is called once per frame
	void Update () {
		clipsPlayed = false ;
	}
	IEnumerator plane()
	{
		yield return new WaitForSeconds(1.2f);
		if(!clipsPlayed)
		{
			kilperson.animation.Play ("death");
			yield return new WaitForSeconds(.5f);
			person1.animation.Play("IDLE");
			person2.animation.Play("IDLE");
			GameObject.FindWithTag("bulletSpark").SetActive(false);
			GameObject.FindWithTag("bulletSpark1").SetActive(false);
			clipsPlayed = true;
		}
		yield return new WaitForSeconds(2f);
		missionDailoges.SetActive (true);
		yield return new WaitForSeconds(5);
		person1.SetActive(false);
		person2.SetActive(false);
	}
}
