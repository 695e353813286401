/*
 * Swaps the main camera for an animated one, then activates every passenger and sets each
 * Animator's canWalk flag.
 */
using UnityEngine;

public class PlanAnimationHandler : MonoBehaviour {

	public GameObject[] passengers;
	public GameObject MainCamera,animatedCamera;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SwitchCamAndPlayAnimation(){
		MainCamera.SetActive (false);
		animatedCamera.SetActive (true);
			animateToPlane ();
	}

	void animateToPlane()
	{
		for(int i=0;i<passengers.Length;i++){
			passengers [i].SetActive (true);
		}
		// All passengers are activated in the first loop before any Animator flag is set.
		for(int i=0;i<passengers.Length;i++){
			passengers [i].GetComponent<Animator>().SetBool("canWalk",true);
		}
	}

	void OnTriggerEnter(Collider other){

	}
}
