/*
 * When an object tagged Car enters this trigger, the player dot is hidden, a water splash is
 * spawned, the sounds stop and the game-over dialog appears 2 s later.
 */
using UnityEngine;

public class CollisiionDetection : MonoBehaviour
{

    public GameObject WaterSplash;
    public GameObject GameOverDialog;
    public GameObject mainCamera;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Car"))
        {
            print("Car CollissionDetection");
            // Find only returns active objects, so playerdot, Main Camera and BusReverseSound must
            // all be active when this runs.
            GameObject.Find("playerdot").SetActive(false);
            Instantiate(WaterSplash, other.transform.position, Quaternion.identity);
            GameObject.Find("Main Camera").SendMessage("disableSF");
            mainCamera.audio.Stop();
            GameObject.Find("BusReverseSound").audio.Stop();
            // The method is invoked by its name string, so the name must stay ShowGameover.
            Invoke("ShowGameover", 2);
        }
    }

    void ShowGameover()
    {
        GameOverDialog.SetActive(true);
        print("Collission Detection");
    }
}
