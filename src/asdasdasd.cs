using UnityEngine;

/// <summary>
/// Clicking this object's collider shows the waterfall.
/// </summary>
public class asdasdasd : MonoBehaviour {

	public GameObject water,waterfall;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown()
	{
		waterfall.SetActive (true);
	}
}
