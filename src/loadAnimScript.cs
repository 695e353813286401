using UnityEngine;

public class loadAnimScript : MonoBehaviour {
	/*
	 * Anim script to control the animation.
	 */
	public GameObject[] dots;
	private int index = -1;
	// Use this for initialization
	void Start () {
		index = -1;
		print(dots.Length);
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	//This is used to start loading the next scene once the animation allows it
	public void enableScript()
	{
		GameObject.FindGameObjectWithTag("Loading").GetComponent<LoadingScript>().enabled=true;
	}
	
	/// <summary>
	/// Each call reveals one more dot; the call after the last hides all and restarts, e.g. three
	/// dots show 1,2,3,1.
	/// </summary>
	public void runAnimation()
	{
		//maximum dots reached (last animation): reset and deactivate
		      
		if(index!=-1 && index+1 ==dots.Length)
		{
			index =-1;
			foreach(GameObject item in dots)item.SetActive(false);
		}
		index +=1;
		dots[index].SetActive(true);
	}
}
