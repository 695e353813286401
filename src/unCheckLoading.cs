using UnityEngine;

public class unCheckLoading : MonoBehaviour {
	/*
	 * Loading - small panel in bottom right.
	 * Invoke function to hide load animation after a wait.
	 */ 
	public GameObject load;
	// Use this for initialization
	void Start () {
		//Delay the disabling of loading object by 2 sec automatically.
		Invoke("disableLoading",2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Called by name through Invoke; renaming it silently stops the panel hiding.
	/// </summary>
	void disableLoading()
	{
		load.SetActive(false);
	}
}
