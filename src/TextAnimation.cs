/*
 * Types a string into a UI Text, one character every 0.1 s with a sound, and waits 2 s. It then
 * hides the text and shows the driving buttons, adding the fork mode button only in the two
 * forklift scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextAnimation : MonoBehaviour {

	public string arr;
	public Text MyText;
	public GameObject Obj,TextGUI,Left,Right,Race,Brake,HB,FL_Mode;

	// Use this for initialization
	void Start () {
		StartCoroutine(StartTextAnimation ());
		audio.volume = 0.1f;
	}

	IEnumerator StartTextAnimation()
	{
		int i = 0;
		while(i < arr.Length)
		{
			// Appends, so any text MyText already holds stays in front.
			MyText.text += arr[i];
			audio.Play();
			yield return new WaitForSeconds(0.1f);
			i++;
		}
		yield return new WaitForSeconds(2f);

		Obj.SetActive (false);
		Race.SetActive (true);
		Brake.SetActive (true);
		Left.SetActive (true);
		Right.SetActive (true);
		HB.SetActive (true);

		if(Application.loadedLevelName == "AlpsForklift" || Application.loadedLevelName == "AmazonForklift")
		{
			FL_Mode.SetActive(true);
		}

		TextGUI.SetActive (false);	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
