/*
 * Toggles an inside camera object on and off when this sprite is tapped, swapping the button
 * sprite between cam1 and cam2 to show which state is active.
 */
using UnityEngine;
public class CameraSwitchScript : MonoBehaviour {
	private bool FlagForCameraChange = false;
    public GameObject InsideCamera;
	public Camera UpperCamera;
	public Transform aimSprite;
    bool checkCamera;
    public AudioClip clip;
    public Sprite cam1;
    public Sprite cam2;
    public GameObject dashBoard;

    void Awake()
    {
        InsideCamera = GameObject.FindWithTag("innerCamera");
    }
    // Use this for initialization
    void Start () {
		// Only scenes with build index 20 or lower take the camera from the MainCamera tag; later
		// scenes keep the assigned UpperCamera.
		if (Application.loadedLevel <= 20) {
			UpperCamera = GameObject.FindWithTag ("MainCamera").camera;
		}
       
        InsideCamera.SetActive(false);
        // cam1 is replaced with the renderer's starting sprite, so the off-state image is whatever
        // the scene begins with.
        cam1 = gameObject.GetComponent<SpriteRenderer>().sprite;

    }
    // Update is called once per frame
    void Update () {

		if(Input.GetMouseButtonDown(0) && Mybutton.HitChecker (gameObject, UpperCamera)){
            audio.PlayOneShot(clip);
            if (FlagForCameraChange == false)
			{
				FlagForCameraChange = true;
                InsideCamera.SetActive(FlagForCameraChange);
                gameObject.GetComponent<SpriteRenderer>().sprite = cam2;
			}
			else
			{
				FlagForCameraChange = false;
                InsideCamera.SetActive(FlagForCameraChange);
                gameObject.GetComponent<SpriteRenderer>().sprite = cam1;
			}
		}
				
			}

    /// <summary>
    /// Sets the camera directly, without touching FlagForCameraChange or the sprite.
    /// </summary>
    public void CameraEnableDisable( bool isActive)
    {
        InsideCamera.SetActive(isActive);
    }
    }
