using UnityEngine;
using System.Collections;

public class planecrashed : MonoBehaviour {

	public GameObject blast,planeO,planeP,missionDailoges;
	// Use this for initialization
	void Start () {
		StartCoroutine("plane");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The blast and model swap happen at 3.2 s, then the dialog shows one second later.
	/// </summary>
	IEnumerator plane()
	{
		yield return new WaitForSeconds(3.2f);
		blast.SetActive (true);
		planeO.SetActive (false);
		planeP.SetActive (true);
		yield return new WaitForSeconds(1f);
		missionDailoges.SetActive (true);
	}
}
