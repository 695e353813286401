/*
 * Decides how a flight ends from the plane's physics contacts. A solid collision with anything not
 * tagged Road, entering OceanWater, or staying two seconds in another trigger opens the fail
 * dialog after a delay. Entering the ParkingSpot trigger freezes and aligns the plane, then starts
 * timed, level-specific coroutines. These run a sky-dive cutscene in Level3 and a passenger-drop
 * switch in Levels 4, 5, 7 and 10. Other levels get the completion animation, followed by the
 * dialog except in Level6. collisionTimer is the only state carried between physics callbacks.
 */
using UnityEngine;
using System.Collections;

public class PlaneCollisionDetection : MonoBehaviour {
	public GameObject levelFailDialog;
	public GameObject levelCompleteDialog;
	public GameObject levelCompleteAnimation,controls,brake,DropPassenger,SkyDiving,canvas;
	/// <summary>
	/// Counts seconds spent inside triggers; all triggers share it, and any trigger exit or
	/// collision exit clears it.
	/// </summary>
	private float collisionTimer;
    public GameObject leftButtonHandler;
    public GameObject [] gates;
	
	void Start () {
	}

    void OnCollisionEnter(Collision collision)
    {
        print(collision.collider.gameObject.name);
        print(collision.transform.tag);
        // Each contact with an object not tagged Road starts a fail dialog one second later. The
        // blast sound plays only if a Blast object is active, since GameObject.Find skips inactive
        // objects.
        if (!collision.transform.tag.Equals("Road" ))
        {
            print("in plane collision detection");
            if (GameObject.Find("Blast"))
            {
                GameObject.Find("Blast").audio.Play();
            }
            print("is here");
         StartCoroutine(ShowLevelFailDialog(1));
        }
    }
    void OnCollisionStay(Collision collisionInfo)
    {
        
    }

    void OnCollisionExit(Collision collisionInfo)
    {
        collisionTimer = 0;
    }

	void OnTriggerEnter(Collider other){
        print(other.tag);
		if (other.transform.name.Equals ("OceanWater")) {
            print ("in ocean water  ");
			// Tells the camera rig the plane is gone before the 0.75 s fail delay.
			GameObject.Find("Propellor Plane Camera Rig").SendMessage("PlaneDestroyed");
			StartCoroutine(ShowLevelFailDialog(0.75f));
		}
        if (other.transform.name.Equals("ParkingSpot"))
        {

            print("its working now ");
            leftButtonHandler.GetComponent<UnitySampleAssets.CrossPlatformInput.ButtonHandler>().SetgameFailorComplete(true);
            
            // Physics is frozen before the plane is snapped to the spot. Only the spot's yaw is
            // copied, so the plane sits level.
            rigidbody.isKinematic = true;
            transform.localPosition = other.transform.localPosition;
            transform.localEulerAngles = new Vector3(0, other.transform.localEulerAngles.y, 0);
            if (Application.loadedLevelName.Equals("Level3"))
            {
                // Level3 timeline: SkyDive2 sound with no delay, SkyDive3 replacing it at 2 s,
                // SkyDive1 at 3.8 s, the canvas field re-enabled at 8 s and the completion dialog
                // at 8.5 s.
                StartCoroutine(SkyDive2(0));
    
                // These lookups need the objects still active, since GameObject.Find returns only
                // active objects.
                GameObject.Find("GamePlayMusic").SetActive(false);
                GameObject.Find("point").SetActive(false);

                GameObject.Find("Propellor Plane Camera Rig").SetActive(false);
                GameObject.Find("ParkingSpot").SetActive(false);
                GameObject.Find("Cargo_Plane").SetActive(false);
                GameObject.Find("AircraftWingsPropeller").SetActive(false);
                GameObject.Find("playerdot").SetActive(false);
                GameObject.Find("Canvas").SetActive(false);
                StartCoroutine(EnableCanvas(8f));
                StartCoroutine(ShowLevelCompleteDialog(8.5f));
                StartCoroutine(SkyDive3(2));
                StartCoroutine(SkyDive1(3.8f));
                // The sky-dive object is placed on the parking spot with the spot's yaw, in the
                // same way as the plane above.
                SkyDiving.SetActive(true);

                SkyDiving.transform.localPosition = other.transform.localPosition;
                SkyDiving.transform.localEulerAngles = new Vector3(0, other.transform.localEulerAngles.y, 0);
              
            }
            else if (Application.loadedLevelName.Equals("Level6"))
            {

                GameObject.Find("point").SetActive(false);
                
                StartCoroutine(ShowLevelCompleteAnimation(1f));
                
            }
            else if (Application.loadedLevelName.Equals("Level7"))
            {
                StartCoroutine(ShowLevelCompleteAnimation(1f));
                // Gives the completion animation about four seconds before the passenger-drop
                // stage replaces the plane.
                StartCoroutine(SwitchToPassengerDrop(5f));
            }
            else if (Application.loadedLevelName.Equals("Level8"))
            {
                StartCoroutine(ShowLevelCompleteAnimation(1f));
                StartCoroutine(ShowLevelCompleteDialog(3.5f));
                if (GameObject.Find("point"))
                {
                    GameObject.Find("point").SetActive(false);
                }
                if (GameObject.Find("arrow"))
                {
                    GameObject.Find("arrow").SetActive(false);
                }
            }
            else if (Application.loadedLevelName.Equals("Level10"))
            {
                StartCoroutine(ShowLevelCompleteAnimation(1f));
                StartCoroutine(SwitchToPassengerDrop(5f));

            }
            else if (Application.loadedLevelName.Equals("Level4") || Application.loadedLevelName.Equals("Level5"))
            {
                 
                print("is in level4 check ");
                StartCoroutine(ShowLevelCompleteAnimation(1f));
                StartCoroutine(SwitchToPassengerDrop(5f)); 
            }
            else
            {
                if (GameObject.Find("point"))
                {
                    GameObject.Find("point").SetActive(false);
                }
                if (GameObject.Find("arrow"))
                {
                    GameObject.Find("arrow").SetActive(false);
                }
                StartCoroutine(ShowLevelCompleteAnimation(1f));
                StartCoroutine(ShowLevelCompleteDialog(4.5f));
            }
        }
    }

    void level4()
    {
        levelCompleteAnimation.SetActive(true);
    }

	void OnTriggerStay(Collider other){
		if(!other.transform.tag.Equals("ParkingSpot")){
			float previousTimer = collisionTimer;
			// Fires once, on the frame the total first reaches 2 s; for example, 1.98 becomes 2.01
			// at 0.03 s per frame. The timer is not cleared afterwards, so staying longer does not
			// repeat the explosion.
			collisionTimer += Time.deltaTime;
			if(previousTimer < 2 && collisionTimer >= 2){
			
				GameObject explosionInstance = Instantiate(Resources.Load("Prefab/explosion",typeof(GameObject))) as GameObject;
    			// The explosion is placed at the root's position and parented to this object, so
    			// it moves with the plane.
    			explosionInstance.transform.position = this.transform.root.position;
				explosionInstance.transform.SetParent(this.transform);
				
                print("failing is here ");

				StartCoroutine(ShowLevelFailDialog(2f));
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving any trigger restarts the two-second count.
        collisionTimer = 0;
    }

    IEnumerator SkyDive1(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject.Find("SkyDive1").audio.Play();
    }
    IEnumerator SkyDive2(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject.Find("SkyDive2").audio.Play();
    }
    IEnumerator SkyDive3(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject.Find("SkyDive2").audio.Stop();
        GameObject.Find("SkyDive3").audio.Play();
    }

    IEnumerator ShowLevelCompleteAnimation(float delay){
		yield return new WaitForSeconds(delay);
        // The lookups are guarded because point and arrow may already be inactive, in which case
        // Find returns null.
        if (GameObject.Find("point"))
        {
            GameObject.Find("point").SetActive(false);
        }
        if (GameObject.Find("arrow"))
        {
            GameObject.Find("arrow").SetActive(false);
        }
		levelCompleteAnimation.SetActive(true);
	}
    IEnumerator EnableCanvas(float delay)
    {
        yield return new WaitForSeconds(delay);
        canvas.SetActive(true);
    }

    IEnumerator SwitchToPassengerDrop (float delay)
    {
        yield return new WaitForSeconds(delay);
        // Plane Data is hidden if it is still active, and then the passenger-drop object takes
        // over.
        if (GameObject.Find("Plane Data"))
        {


            GameObject.Find("Plane Data").SetActive(false) ;
        }
        DropPassenger .SetActive(true) ;
        // Level4 gates update their car reference; every other level updates the bus reference.
        if (Application.loadedLevelName.Equals("Level4"))
        {
            foreach (GameObject gate in gates)
            {
                gate.GetComponent<isInRange>().updateCarReference();
            }
        }
        else
        {
            foreach (GameObject gate in gates)
            {
                gate.GetComponent<isInRange>().updateBusReference();
            }
        }
        
    }

	
	IEnumerator ShowLevelCompleteDialog(float delay){
		yield return new WaitForSeconds(delay);
        print("6");
		levelCompleteDialog.SetActive(true);
        print("7");
	}

    IEnumerator openGate(float delay)
    {
        yield return new WaitForSeconds(delay);
        foreach(GameObject gate in gates)
        {
            gate.GetComponent<isInRange>().updateCarReference();
        }
    
    }

	
	/// <summary>
	/// Each call runs its own coroutine, so several failure paths can each set the dialog active.
	/// </summary>
	IEnumerator ShowLevelFailDialog(float delay){
		yield return new WaitForSeconds(delay);
		levelFailDialog.SetActive(true);
	}
}
