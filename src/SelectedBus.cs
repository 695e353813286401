/*
 * Outside Level1, Start activates one of three planes by the Selected Bus preference, which
 * defaults to 1. Any other number activates none.
 */
using UnityEngine;

public class SelectedBus : MonoBehaviour {

	public GameObject Plane1, Plane2, Plane3;
	// Use this for initialization
	void Start () {
		if (!Application.loadedLevelName.Equals("Level1"))
			SetSelectedBus ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetSelectedBus()
	{
		int selectedBusNum = PlayerPrefs.GetInt ("Selected Bus", 1);

		if (selectedBusNum == 1)
			Plane1.SetActive (true);
		else if (selectedBusNum == 2)
			Plane2.SetActive (true);
		else if (selectedBusNum == 3)
			Plane3.SetActive (true);
	}
}
