 /*
  * Drives a three-slot vehicle picker. A row of models under buses slides 155 units per step, and
  * the arrow buttons hide at each end. Each slot is unlocked through the PlayerPrefs keys Bus1 to
  * Bus3, set by XP thresholds or by the unlock-all purchase. Rewarded videos add XP. Awake
  * restores the saved slot and Start slides the row to it. The slot is saved back as Selected Bus
  * only when the vehicle shown is unlocked.
  */
 using UnityEngine;

public class BusSelectionScript : MonoBehaviour, GSSAndroidInApp.IinAppPurchaseEvents,GssAdSdk.IuserInIcentivizedCallback  {
	
	public GameObject buses;
	public GameObject rightButton;
	public GameObject leftButton;
	public GameObject backButton;
	public GameObject unlockAllButton;
	public GameObject watchVideoButton;
	public GameObject lockedImg;

	public UnityEngine.UI.Text XPText;
	public UnityEngine.UI.Text costText;
	/// <summary>
	/// Holds the XP needed per vehicle, indexed by slot number minus one; its length sets how many
	/// slots Start checks.
	/// </summary>
	public int[] cost;

	bool isMovingBus;
	
	int selectedBusNum;
	
	void Awake () {
		// Defaults to slot 1; hiding the arrow at slot 1 or slot 3 keeps navigation inside the
		// three slots.
		selectedBusNum = PlayerPrefs.GetInt("Selected Bus",1);
		if(selectedBusNum == 3){
			rightButton.SetActive(false);
		}
		else if(selectedBusNum == 1){
			leftButton.SetActive(false);
		}

		if(PlayerPrefs.GetInt("Bus3", 0) == 1){
			unlockAllButton.SetActive(false);
			lockedImg.SetActive(false);
		}
	}

	void Start(){
		int totalXP = PlayerPrefs.GetInt("XP", 0);
		XPText.text = totalXP.ToString("n0");

		// Slots are 1-based, so slot i reads cost[i-1]; with 1,200 XP and costs 0, 1000 and 5000,
		// slots 1 and 2 are flagged as unlocked.
		for(int i = 1; i<=cost.Length; i++){
			if(totalXP >= cost[i-1]){
				PlayerPrefs.SetInt("Bus"+i, 1);
				lockedImg.SetActive(false);
			}
		}

		ShowSelectedBus();
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame so the video button follows ad availability.
		if(GssAdSdk.TenlogixAds.isVideoAdAvailable()){
			watchVideoButton.SetActive(true);
		}
		else{
			watchVideoButton.SetActive(false);
		}
	}
	
	void ShowSelectedBus(){
		// Slides the row from slot 1 to the saved slot in one move, so slot 3 moves it by -310.
		// When the tween ends, iTween calls updateBusMovingFlag on this object.
		iTween.MoveBy(buses, iTween.Hash("x", -155f * (selectedBusNum -1), "time", 0.8f, "oncomplete", "updateBusMovingFlag", "oncompletetarget", gameObject));	
		CheckForUnlock();
	}
	
	public void LeftNavButton_OnClick(){
		audio.Play();
		// The click sound plays even during a slide, but a further step is ignored until
		// updateBusMovingFlag clears the flag, so the index stays in step with the row position.
		if(isMovingBus) return;
		
		isMovingBus = true;
		iTween.MoveBy(buses, iTween.Hash("x", 155f , "time", 0.8f, "oncomplete", "updateBusMovingFlag", "oncompletetarget", gameObject));
		selectedBusNum--;
		
		if(selectedBusNum == 1){
			leftButton.SetActive(false);
		}
		if(selectedBusNum == 2){
			rightButton.SetActive(true);
		}
		
		CheckForUnlock();
	}
	
	public void RightNavButton_OnClick(){
		audio.Play();
		if(isMovingBus) return;
		
		isMovingBus = true;
		iTween.MoveBy(buses, iTween.Hash("x", -155f , "time", 0.8f, "oncomplete", "updateBusMovingFlag", "oncompletetarget", gameObject));
		selectedBusNum++;
		
		if(selectedBusNum == 3){
			rightButton.SetActive(false);
		}
		if(selectedBusNum == 2){
			leftButton.SetActive(true);
		}

		CheckForUnlock();
	}

	public void UnlockAllBusClick(){
		audio.Play();

		handlerIAPItem(AdNetworkID_Android.PACKAGE_NAME + ".unlock_all");
	
	}


	void updateBusMovingFlag(){
		isMovingBus = false;
	}
	
	public void BackButtonClick(){
		audio.Play();
		PlayerPrefs.SetString("NextScene","MainMenu");
		Application.LoadLevel("Loading");
	}

	public void WatchAdButtonClick(){
		audio.Play();
		GssAdSdk.TenlogixAds.logScreen("WatchVideo");
		GssAdSdk.TenlogixAds.showVideoAd(this); 
		
	}

	public void incentivizeUsers(){

		Debug.Log("GSS SDK: Rewarded video completed");
		// Adds 100 XP per completed video and refreshes the label; the new total is compared with
		// the costs only on the next Start.
		PlayerPrefs.SetInt("XP",PlayerPrefs.GetInt("XP", 0) + 100);
		XPText.text = PlayerPrefs.GetInt("XP", 0).ToString("n0");
	}
	
	void CheckForUnlock(){
		// A locked slot shows its cost and leaves the saved selection unchanged, so the last
		// unlocked vehicle viewed stays selected.
		if(PlayerPrefs.GetInt("Bus"+selectedBusNum, 0) == 0){
			lockedImg.SetActive(true);
			costText.text = "You need "+cost[selectedBusNum-1].ToString("n0")+"XP to unlock this Plane";
		}
		else{
			lockedImg.SetActive(false);
			PlayerPrefs.SetInt("Selected Bus", selectedBusNum);
		}
		
		// Resets the shown model's yaw to a fixed facing each time a slot is checked.
		buses.transform.GetChild(selectedBusNum-1).localEulerAngles = new Vector3(0, 214.2547f, 0);
	}



	public void PurchaseSuccessful(string Id)
	{


		// Flags one slot per child of buses, whatever the length of cost.
		for(int i = 1; i<=buses.transform.childCount; i++){
			PlayerPrefs.SetInt("Bus"+i, 1);
		}

		lockedImg.SetActive(false);
		PlayerPrefs.SetInt("Selected Bus", selectedBusNum);
	}



	public void handlerIAPItem(string id){
		GSSAndroidInApp.AndroidInAppPurchases.PurchaseItem(id, this);
				
	}

	void OnApplicationPause(bool pause) {
		GssAdSdk.TenlogixAds.onApplicationPause(pause);
	}
	
	void OnApplicationResume() {
		GssAdSdk.TenlogixAds.onApplicationResume();
	}
	
	
	void OnApplicationQuit() {
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
		GssAdSdk.TenlogixAds.onApplicationQuit();
	}


}
