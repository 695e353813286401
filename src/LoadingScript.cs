using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {
	AsyncOperation async;
	// Use this for initialization
	void Awake () {
	
	}
	/// <summary>
	/// Start runs once, when the component is first enabled; enableScript in loadAnimScript can
	/// delay it.
	/// </summary>
	void Start () {
		StartCoroutine(LoadNextScene());
	
	}
	//Two jobs at once: loads the level while waiting for the animation to finish.
	IEnumerator LoadNextScene()
	{
		// The scene name must be stored under NextScene before this scene loads.
		async = Application.LoadLevelAsync(PlayerPrefs.GetString("NextScene"));
		//Set bool to false: we dont want our loading animation to go off after only the first two dots are shown.
		async.allowSceneActivation = false;
		//Wait until animation is done while loading the next scene behind the scene. "Async Function"
		yield return new WaitForSeconds(4f);
		//Now that animation is done, we can allow the level to be loaded.
		async.allowSceneActivation = true;
		
	}
	IEnumerator replaceScene()
	{

		yield return new WaitForSeconds(1.5f);
		print("Replace Scene");
		Application.LoadLevel("MainMenu");
		
	}
}
