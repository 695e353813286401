/*
 * Runs a parking and delivery level flow from this trigger's contacts. While an object tagged Car
 * stays inside, a UI fill bar grows. Each time the bar fills, the current trailer collider is
 * hidden, the vehicle is frozen and a per-level branch chooses what comes next. colliderCount
 * walks through the children of TrailerColliders and decides between the next spot, the passenger
 * drop-off and the level end, while coroutines and Invoke switch scene objects on after fixed
 * delays. Static GameConstants flags let Level4, Level5 and Level10 run their plane sequence once
 * before a later fill ends the level, and Update fails the level when the bus stays rolled over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarColliderScript : MonoBehaviour
{
    public GameObject levelCompleteDialog;
    public GameObject levelFailDialog;
    public GameObject levelCompleteAnimation;
    public GameObject SecondParking;
    public GameObject FirstParking;
    public GameObject VoiceOver;

    public Transform bus;
    public GameObject Arrow;
    public GameObject Arrow1;
    public GameObject animatedCamera;
    public GameObject controls;
    public Image parkingFiller;
    public Animator animate;
    public GameObject carsDrop;

    public GameObject passenger;


    public GameObject bus1;
    /// <summary>
    /// colliderCount is the index of the TrailerColliders child being filled and only grows;
    /// passengersCount starts at 0 and is only decremented, feeding the drop delays in
    /// DestinationReached.
    /// </summary>
    private int colliderCount = 0,
        passengersCount;
    private Transform trailerColliders;
    public Transform passengerSpawnObj;
    public AudioSource PassengersReachedDestinSource;

    public GameObject PlanAnimation;

    public GameObject carDrive;
    public GameObject copAnim;

    /// <summary>
    /// Number of consecutive frames the bus has been rolled past the limit checked in Update.
    /// </summary>
    int count = 0;

    public int totalCars = 1;

    /// <summary>
    /// Copied from the static when the component is created, so later changes to totalPassengers do
    /// not reach it; DropPassengers counts it down from 4 to pick each prefab.
    /// </summary>
    private int passengersSpawnCount = GameConstants.totalPassengers;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find only returns active objects, so both must be active at start; the
        // inspector value of parkingFiller is replaced here.
        trailerColliders = GameObject.Find("TrailerColliders").transform;
        parkingFiller = GameObject.Find("ParkingFiller").GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Unity reports euler angles in 0 to 360, so a z between 40 and 320 means a roll of more
        // than 40 degrees either way; for example z = 350 is a 10 degree roll and counts as
        // upright.
        if (bus.transform.eulerAngles.z < 320 && bus.transform.eulerAngles.z > 40)
        {
            count++;
            // The limit counts frames, not seconds, so at 60 frames per second it is about five
            // seconds of being rolled over.
            if (count > 300)
            {
                StartCoroutine (ShowLevelFailDialog(1.0f));
            }
        }
        else
        {
            count = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name.Contains("TrailerCollider"))
        {
        }

        if (other.transform.tag.Equals("Car"))
        {
        }
    }
    /// <summary>
    /// The fill bar only grows while a Car-tagged collider stays inside, and OnTriggerExit resets
    /// it, so a spot only counts after continuous contact.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.transform.tag.Equals("Car"))
        {
            // At 0.30 per second the bar goes from 0 to 1 in about 3.3 seconds of contact.
            parkingFiller.fillAmount += 0.30f*Time.deltaTime;

            if (parkingFiller.fillAmount >= 1)
            {
                trailerColliders.GetChild(colliderCount).gameObject.SetActive(false);
                // Freezes the rigidbody two levels above the touching collider so the parked
                // vehicle stops moving; OnTriggerExit unfreezes bus1.
                other.transform.parent.parent.rigidbody.isKinematic = true;

                // colliderCount only reaches 2 after two earlier fills, each incremented at the
                // end of the else path, so this is the third fill; this path does not increment
                // it, so any later fill lands here again.
                if (colliderCount >= 2)
                {
                    print("ColliderCount >= 2");
                    parkingFiller.fillAmount = 0.0f;
                    // Level2 and Level7 swap the pick-up set for the drop-off set, and every other
                    // level ends with the completion animation after 1 s and the dialog after 4.5
                    // s.
                    if (Application.loadedLevelName.Equals("Level7") || Application.loadedLevelName.Equals("Level2"))
                    {
                        if (GameObject.Find("Cars Pick"))
                            GameObject.Find("Cars Pick").SetActive(false);
                        carsDrop.SetActive(true);
                    }
                    else
                    {
                        controls.SetActive(false);
                        parkingFiller.gameObject.SetActive(false);
                        StartCoroutine(
                            ShowLevelCompleteAnimation(1.0f));
                        StartCoroutine(ShowLevelCompleteDialog(4.5f));
                    }
                }
                else
                {
                    print("Else");
                    // Resets the bar so the next spot starts filling from zero.
                    parkingFiller.fillAmount = 0.0f;
                    

                    // Level2's first fill hides the first spot and its arrow, starts the passenger
                    // walking, then shows the second spot and its arrow.
                    if (Application.loadedLevelName.Equals("Level2") && colliderCount == 0)
                    {
                        FirstParking.SetActive(false);
                        Arrow1.SetActive(false);
                        
                        print("bus stand found");
                        walkingAnimation();
                        print("showing second parking");
                        SecondParking.SetActive(true);
                        print("target arrow found");
                        Arrow.SetActive(true);
                    }
                    else if (colliderCount == 1 && Application.loadedLevelName.Equals("Level2") &&
                             !Application.loadedLevelName.Equals("Level4") &&
                             !Application.loadedLevelName.Equals("Level5"))
                    {
                        print("hidding second parking");
                        SecondParking.SetActive(false);
                        Arrow.SetActive(false);
                        VoiceOver.SetActive(true);
                        DestinationReached();
                        controls.SetActive(false);
                        other.transform.parent.parent.rigidbody.isKinematic = true;
                        print("collidercount 1  ");
                        print("car control me se drop passenger called ");
                    }
                    else
                    {
                        

                        // Multi-car levels go to the next trailer collider instead of any
                        // level-specific ending, because this test comes first in the chain.
                        if (totalCars > 1)
                        {
                            // Shows the next trailer collider (the one just filled is hidden above) and
                            // passes its index to the "MAIN" object's SwitchCar.
                            trailerColliders.GetChild(colliderCount + 1).gameObject.SetActive(true);
                            GameObject.Find("MAIN").SendMessage("SwitchCar", colliderCount + 1);
                        }
                        else if (Application.loadedLevelName.Equals("Level5") && GameConstants.level5)
                        {
                            controls.SetActive(false);
                            parkingFiller.gameObject.SetActive(false);
                            GameConstants.level5 = false;
                            passenger.SetActive(true);
                            // After 6 s the passenger is hidden and the drop-off set replaces the
                            // pick-up set.
                            StartCoroutine(SwapPassengerForCarsDrop(6));

                            if (passenger.activeInHierarchy)
                            {
                                print("yes is in animation for plan door  19.24924");
                                // iTween turns Arrow to local z rotation 0 at speed 10 after a
                                // one-second delay.
                                iTween.RotateTo(Arrow, iTween.Hash("delay", 1f, "z", 0, "easetype",
                                                                  iTween.EaseType.easeOutSine, "speed", 10, "islocal",
                                                                  true));
                                print("yes it does  ");
                            }
                            else
                            {
                                print(" not  in animation for plan door ");
                            }
                        }
                        else if (Application.loadedLevelName.Equals("Level4") && GameConstants.level4)
                        {
                            controls.SetActive(false);
                            parkingFiller.gameObject.SetActive(false);
                            GameConstants.level4 = false;
                            passenger.SetActive(true);
                            PlanAnimation.SetActive(false);
                            StartCoroutine(SwapPassengerForCarsDrop(6));

                                if (passenger.activeInHierarchy)
                                {
                                    print("yes is in animation for plan door ");
                                    iTween.RotateTo(Arrow, iTween.Hash("delay", 1f, "z", 0, "easetype",
                                                                      iTween.EaseType.easeOutSine, "speed", 10, "islocal",
                                                                      true));
                                    print("yes it does  ");
                                }
                                else
                                {
                                    print(" not  in animation for plan door ");
                                }
                        }
                        else if (Application.loadedLevelName.Equals("Level6"))
                        {
                            passenger.SetActive(true);
                            PlanAnimation.SetActive(false);
                            Arrow1.SetActive(false);
                            if (passenger.activeInHierarchy)
                            {
                                print("yes is in animation for plan door ");
                                iTween.RotateTo(Arrow, iTween.Hash("delay", 1f, "z", 0, "easetype",
                                                                   iTween.EaseType.easeOutSine, "speed", 10, "islocal",
                                                                   true));
                                print("yes it does  ");
                            }
                            else
                            {
                                print(" not  in animation for plan door ");
                            }
                            // Level6 shows the completion dialog 6 s later, without the passenger
                            // swap used by Levels 4, 5, 8 and 10.
                            StartCoroutine(ShowLevelCompleteDialog(6.0f));
                        }
                        else if (Application.loadedLevelName.Equals("Level7"))
                        {
                            copAnim.SetActive(true);
                            carDrive.SetActive(false);
                            StartCoroutine(ShowLevelCompleteDialog(5.0f));
                        }
                        else if (Application.loadedLevelName.Equals("Level8"))
                        {
                            controls.SetActive(false);
                            parkingFiller.gameObject.SetActive(false);
                            PlanAnimation.SetActive(false);
                            passenger.SetActive(true);
                            StartCoroutine(SwapPassengerForCarsDrop(6));

                            if (passenger.activeInHierarchy)
                            {
                                print("yes is in animation for plan door ");
                                iTween.RotateTo(Arrow, iTween.Hash("delay", 1f, "z", 0, "easetype",
                                                                   iTween.EaseType.easeOutSine, "speed", 10, "islocal",
                                                                   true));
                                print("yes it does  ");
                            }
                            else
                            {
                                print(" not  in animation for plan door ");
                            }
                        }
                        else if (Application.loadedLevelName.Equals("Level9"))
                        {
                            StartCoroutine(ShowLevelCompleteDialog(1.0f));
                        }
                        else if (Application.loadedLevelName.Equals("Level10") && GameConstants.level10)
                        {
                            controls.SetActive(false);
                            parkingFiller.gameObject.SetActive(false);
                            PlanAnimation.SetActive(false);
                            passenger.SetActive(true);
                            StartCoroutine(SwapPassengerForCarsDrop(6));

                            if (passenger.activeInHierarchy)
                            {
                                print("yes is in animation for plan door ");
                                iTween.RotateTo(Arrow, iTween.Hash("delay", 1f, "z", 0, "easetype",
                                                                   iTween.EaseType.easeOutSine, "speed", 10, "islocal",
                                                                   true));
                                print("yes it does  ");
                            }
                            else
                            {
                                print(" not  in animation for plan door ");
                            }

                           GameConstants.level10 = false;
                        }
                        else if (GameConstants.level10 == false && Application.loadedLevelName.Equals("Level10"))
                        {
                            print("level10 yahooooo  ");
                            StartCoroutine(ShowLevelCompleteDialog(2.0f));

                        }
                        else if (GameConstants.level4 == false && Application.loadedLevelName.Equals("Level4"))
                        {
                            print("level10 yahooooo  ");
                            StartCoroutine(ShowLevelCompleteDialog(2.0f));
                        }
                        else if (GameConstants.level5 == false && Application.loadedLevelName.Equals("Level5"))
                        {
                            StartCoroutine(ShowLevelCompleteDialog(1.0f));
                        }

                        // Runs after whichever branch above was taken, including the multi-car
                        // switch, so controls and the fill bar are hidden in every case of this
                        // final else.
                        print("is in laST else " + colliderCount);
                        controls.SetActive(false);
                        parkingFiller.gameObject.SetActive(false);
                        if (Application.loadedLevelName.Equals("Level1") ||
                            Application.loadedLevelName.Equals("Level3"))
                        {
                            // The timer is only hidden when a TimerScript exists in the scene.
                            if (FindObjectOfType<TimerScript>())
                            {
                                FindObjectOfType<TimerScript>().hideTimer();
                            }

                            StartCoroutine(
                                (ShowLevelCompleteDialog(1.0f)));
                        }
                    }

                    // Advances to the next trailer collider only on fills before the third.
                    colliderCount++;
                }
            }
        }
    }

    /// <summary>
    /// Sets the passenger Animator's canWalk flag, which is how walking is started here and in
    /// DropPassengers.
    /// </summary>
    public void walkingAnimation()
    {
        passenger.GetComponent<Animator>().SetBool("canWalk", true);

    }

    /// <summary>
    /// Runs 10 s after the camera switch in level1Animation or level3Animation. Level1 and Level3
    /// end with the dialog, and other levels replace Cars Pick with the drop-off set.
    /// </summary>
    public void planAnimation()
    {
        if (Application.loadedLevelName.Equals("Level1") || Application.loadedLevelName.Equals("Level3"))
        {
            StartCoroutine(
                ShowLevelCompleteDialog(1.0f));
        }
        else
        {
            GameObject.Find("Cars Pick").SetActive(false);
            carsDrop.SetActive(true);
        }



    }


    /// <summary>
    /// Any collider leaving resets the bar, so partial progress is lost, and bus1 is made
    /// non-kinematic again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        parkingFiller.fillAmount = 0.0f;
        bus1.rigidbody.isKinematic = false;
    }

    IEnumerator ControlTransferToPlane(float delay)
    {
        yield return new WaitForSeconds(delay);

        planAnimation();
    }


    /// <summary>
    /// GameObject.Find returns null for inactive objects, so the check below skips Cars Pick when
    /// it is already hidden.
    /// </summary>
    IEnumerator SwapPassengerForCarsDrop(float delay)
   {
       yield return new WaitForSeconds(delay);
       passenger.SetActive(false);
       if(GameObject.Find("Cars Pick"))
       {
           GameObject.Find("Cars Pick").SetActive (false);
       }
       
       carsDrop.SetActive(true);
    }


    IEnumerator ShowLevelCompleteAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        levelCompleteAnimation.SetActive(true);
    }

    IEnumerator ShowPlanAnimation()
    {
        yield return new WaitForSeconds(8);
        PlanAnimation.GetComponent<PlanAnimationHandler>().SwitchCamAndPlayAnimation();
    }

    IEnumerator ShowLevelCompleteDialog(float delay)
    {
        yield return new WaitForSeconds(delay);
        levelCompleteDialog.SetActive(true);
    }
    IEnumerator ShowLevelFailDialog(float delay)
    {
        yield return new WaitForSeconds(delay);
        levelFailDialog.SetActive(true);
    }

    /// <summary>
    /// Waits the given time and then spawns or places one passenger.
    /// </summary>
    IEnumerator DropPassengersDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        DropPassengers(delay);
    }

    public void DestinationReached()
    {
        print("called from car control");
        GameConstants.isDestinationReached = true;
        print("is in destination script " + GameConstants.totalPassengers);

        // Schedules one drop per passenger with growing delays. With totalPassengers 4 and
        // passengersCount starting at 0, delay takes the values 4, 5, 6 and 7, so drops start
        // after 3, 4, 5 and 6 seconds as passengersCount goes to -4.
        for (int i = 0; i < GameConstants.totalPassengers; i++)
        {
            float delay = GameConstants.totalPassengers - passengersCount;
            print("in a loop " + GameConstants.totalPassengers);
            StartCoroutine(DropPassengersDelay(delay - 1));
            passengersCount--;
        }

        print("for loop stopped ");

        if (Application.loadedLevelName.Equals("Level1"))
        {
            // In Level1 this call assumes a TimerScript is present, and the dialog follows 10 s
            // later, after all four drops.
            FindObjectOfType<TimerScript>().hideTimer();
            StartCoroutine(ShowLevelCompleteDialog(10));
        }
        else if (Application.loadedLevelName.Equals("Level2") ||Application.loadedLevelName.Equals("Level3")||Application.loadedLevelName.Equals("Level7"))
        {
            // Invoke calls the method by its name string, so renaming level1Animation silently
            // stops this step. For Level2, Level3 and Level7 the camera switch comes at 8 s and
            // planAnimation at 18 s.
            Invoke("level1Animation", 8.0f);
        }
        else
        {
            StartCoroutine(ShowLevelCompleteDialog(5));
        }
    }

    /// <summary>
    /// Starts the plane camera and animation, then hands over to planAnimation 10 s later.
    /// </summary>
    void level1Animation()
    {
        PlanAnimation.GetComponent<PlanAnimationHandler>().SwitchCamAndPlayAnimation();
        StartCoroutine(ControlTransferToPlane(10));
    }


    public void level3Animation()
    {
        PlanAnimation.GetComponent<PlanAnimationHandler>().SwitchCamAndPlayAnimation();
        StartCoroutine(ControlTransferToPlane(10));
    }


    void DropPassengers(float delay)
    {
        print("after delay spawn passneger ");
        if (Application.loadedLevelName.Equals("Level1") || Application.loadedLevelName.Equals("Level2") || Application.loadedLevelName.Equals("Level7"))
        {
            print("out if 1       and " + passengersSpawnCount);
            // passengersSpawnCount counts down from 4, so the four drops use four different
            // prefabs, and a count outside 1 to 4 keeps the previous passenger object.
            if (passengersSpawnCount == 4)
            {
                passenger = Instantiate(Resources.Load("Civilian_Male03", typeof (GameObject))) as GameObject;
                print(" in if 1       and " + passengersSpawnCount);
            }
            else if (passengersSpawnCount == 3)
            {
                passenger = Instantiate(Resources.Load("Civilian_Female02", typeof (GameObject))) as GameObject;
            }
            else if (passengersSpawnCount == 2)
            {
                passenger = Instantiate(Resources.Load("Civilian_Father", typeof (GameObject))) as GameObject;
            }
            else if (passengersSpawnCount == 1)
            {
                passenger = Instantiate(Resources.Load("Civilian_Male01", typeof (GameObject))) as GameObject;
            }
        }
        // Both counters fall by one per drop; passengersSpawnCount must decrease for the next drop
        // to pick the next prefab.
        passengersCount--;
        passengersSpawnCount--;

        // Places the passenger at the spawn marker's position and local rotation.
        passenger.transform.position = passengerSpawnObj.position;
        passenger.transform.localEulerAngles = passengerSpawnObj.localEulerAngles;
        if (Application.loadedLevelName.Equals("Level1") || Application.loadedLevelName.Equals("Level2") || Application.loadedLevelName.Equals("Level7"))
        {
            // In these three levels the passenger's y rotation gets an extra 55 degrees after
            // copying the marker's rotation.
            passenger.transform.localEulerAngles = new Vector3(passenger.transform.localEulerAngles.x, passenger.transform.localEulerAngles.y + 55, passenger.transform.localEulerAngles.z);
        }
        passenger.GetComponent<Animator>().SetBool("canWalk", true);
    }
}
