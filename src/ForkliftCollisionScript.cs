/*
 * Handles box pick-up for the forklift. Awake records the box count in GameConstants and finds the
 * scene markers. Touching a TruckItem box parses its number from the name, shows the target spot,
 * hides the arrow and points the player arrow at TargetBoxes. In Level2, reaching TargetSpot or
 * touching a box also disables the controls and starts the LiftMode animation.
 */
using UnityEngine;
using System.Collections;

public class ForkliftCollisionScript : MonoBehaviour
{
    public GameObject levelCompleteDialog;
    public GameObject levelCompleteAnimation;
    public GameObject controls;

    private GameObject targetArrow;
    private GameObject targetSpot;
    private Transform boxes;
    private Transform targetBoxes;
    private int numOfBoxes;
    private int selectedBoxNum = 0;

    void Awake()
    {
        targetArrow = GameObject.Find("TargetArrow");
        targetSpot = GameObject.Find("TargetSpot");
        boxes = GameObject.Find("Boxes").transform;
        // Resets the shared box counters each time the scene starts, because static values survive
        // scene loads.
        GameConstants.numOfTotalBoxes = boxes.childCount;
        targetBoxes = GameObject.Find("TargetBoxes").transform;
        GameConstants.numOfDestroyedBoxes = 0;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name.Equals("TargetSpot") && Application.loadedLevelName.Equals("Level2"))
        {
            controls.SetActive(false);
            GameObject.Find("LiftMode").GetComponent<Animator>().SetBool("PlayAnim", true);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag.Equals("TruckItem") && collision.transform.name.Contains("box"))
        {
            if (Application.loadedLevelName.Equals("Level2"))
            {
                controls.SetActive(false);
                GameObject.Find("LiftMode").GetComponent<Animator>().SetBool("PlayAnim", true);
            }
            // Takes everything after the first three characters as the box number; for example
            // "box12" gives 12, and a non-numeric remainder makes int.Parse throw.
            selectedBoxNum = int.Parse(collision.gameObject.name.Substring(3));
            targetSpot.SetActive(true);
            targetArrow.SetActive(false);
            GameObject.Find("PlayerArrow").SendMessage("ChangeTarget", GameObject.Find("TargetBoxes"));
            // The number reaches TargetSpot through SendMessage, which needs a SetSelectedBoxNum
            // method on one of that object's components.
            targetSpot.SendMessage("SetSelectedBoxNum", selectedBoxNum);
        }
    }

    IEnumerator ShowLevelCompleteAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        levelCompleteAnimation.SetActive(true);
    }

    IEnumerator ShowLevelCompleteDialog(float delay)
    {
        yield return new WaitForSeconds(delay);
        levelCompleteDialog.SetActive(true);
    }
}
