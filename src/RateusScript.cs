/*
 * Backs a rate-us dialog with three buttons. Each button plays the click sound from the root's
 * AudioSource, saves the rateus preference (1 for like, 0 otherwise), logs the click on Android
 * and iOS, and hides the dialog. Like also opens the store page for the package, and on Android
 * the bug button opens a feedback email through a Java plugin.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class RateusScript : MonoBehaviour 
{
	[DllImport("__Internal")]
	private static extern void sendMail(string subject);

	private AudioSource buttonSound;

	private GameObject senderObj;
	// Use this for initialization
	void Start () 
	{
		// Every handler plays this source, so Start must run before any button is pressed.
		buttonSound = transform.root.gameObject.GetComponent<AudioSource> ();
	}
	public void showRateUs(GameObject sender_){
		// The sender is stored, but no method here reads it.
		senderObj = sender_;
	}
	public void likeItButton_OnClickListener (){
		buttonSound.Play ();
		PlayerPrefs.SetInt ("rateus" ,1);
		PlayerPrefs.Save ();
		Application.OpenURL ("market://details?id="+AdNetworkID_Android.PACKAGE_NAME);
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			GssAdSdk.MelrovikAds.logScreen ("Like It Button Click");
		}
		gameObject.SetActive (false);
	}

	public void notNowButton_OnClickListener (){
		buttonSound.Play ();

		PlayerPrefs.SetInt ("rateus" ,0);
		PlayerPrefs.Save ();
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			GssAdSdk.MelrovikAds.logScreen ("Not Now Button Click");
		}
		gameObject.SetActive (false);
	}
	public void bugButton_OnClickListener (){
		buttonSound.Play ();
		if (Application.platform == RuntimePlatform.Android) SendFeedbackMail();
		PlayerPrefs.SetInt ("rateus" ,0);
		PlayerPrefs.Save ();
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			GssAdSdk.MelrovikAds.logScreen ("Bug Button Click ");
		}
		gameObject.SetActive (false);
	}

	public void SendFeedbackMail() {
		AndroidJavaObject mailPlugin;
		AndroidJavaClass mailPluginClass = new AndroidJavaClass ("com.oas.emailcompose.EmailActivity");
		mailPlugin = mailPluginClass.CallStatic<AndroidJavaObject> ("instance");

		mailPlugin.Call ("sendEmail",AdNetworkID_Android.EMAIL_SUBJECT,AdNetworkID_Android.PACKAGE_NAME,AdNetworkID_Android.EMAIL_VERSION,"feedback@studio.example");
		// Both Java handles are released after the call.
		mailPlugin.Dispose ();
		mailPluginClass.Dispose ();
	}
}
