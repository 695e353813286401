/*
 * Counts distinct objects tagged TruckItem that enter this trigger, and once the count reaches the
 * box total taken at start, it ends the delivery stage. Start caches the scene markers and writes
 * the child count of Boxes into GameConstants, resetting the destroyed-box counter. Each earlier
 * box points the player arrow back at Boxes. The last box either switches to the plane data, or
 * freezes this body, hides the controls and shows the completion dialog one second later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Counts boxes delivered into this target, and finishes the task once GameConstants.numOfTotalBoxes
/// have arrived.
/// </summary>
public class BoxTargetScript : MonoBehaviour {

	public GameObject levelCompleteDialog;
	public GameObject levelCompleteAnimation, controls;
	GameObject targetArrow, targetSpot;
	Transform boxes;
	Transform targetBoxes;
	int numOfBoxes;
	int selectedBoxNum;
	/// <summary>
	/// Holds the transforms already counted, so a box that leaves and re-enters the trigger is not
	/// counted twice.
	/// </summary>
	ArrayList deliveredBoxes = new ArrayList();
    public GameObject planeData;
	// Use this for initialization
	void Start () {
		targetArrow = GameObject.Find("TargetArrow");
		targetSpot = GameObject.Find("TargetSpot");
		boxes = GameObject.Find ("Boxes").transform;
		// The total is the number of direct children of Boxes; for example, five children means
		// five deliveries are needed.
		GameConstants.numOfTotalBoxes=	boxes.childCount;
		targetBoxes = GameObject.Find ("TargetBoxes").transform;
		GameConstants.numOfDestroyedBoxes = 0;
	}

	void OnTriggerEnter(Collider other){
		if (other.transform.tag.Equals("TruckItem") && !deliveredBoxes.Contains(other.transform)) {
            deliveredBoxes.Add(other.transform);
            numOfBoxes++;
            if (numOfBoxes < GameConstants.numOfTotalBoxes)
            {
				GameObject.Find("PlayerArrow").SendMessage("ChangeTarget",GameObject.Find("Boxes"));
                targetArrow.SetActive(true);
                targetSpot.SetActive(false);
            }
            else
            {
               // Any level name containing the substring 8 or 10 hands over to the plane stage
               // instead of ending the level.
               if(Application.loadedLevelName.Contains ("8")  || Application.loadedLevelName.Contains("10"))
                {
                    GameObject.Find("ForkLift Data").SetActive(false);
                    planeData.SetActive(true);
                }
                else {
                    rigidbody.isKinematic = true;
                    controls.SetActive(false);
                    GameObject.Find("LiftMode").SetActive(false);
                    if (GameObject.Find("LiftControls")) {
                        GameObject.Find("LiftControls").SetActive(false);

                    }
                    StartCoroutine(ShowLevelCompleteDialog(1f));
                }
            }

		}
	}
    public void SetSelectedBoxNum(int num)
    {
        selectedBoxNum = num;
    }

	IEnumerator ShowLevelCompleteAnimation(float delay){
		yield return new WaitForSeconds(delay);
		levelCompleteAnimation.SetActive(true);
	}
	
	IEnumerator ShowLevelCompleteDialog(float delay){
		yield return new WaitForSeconds(delay);
		levelCompleteDialog.SetActive(true);
	}
}
