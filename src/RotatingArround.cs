using UnityEngine;

public class RotatingArround : MonoBehaviour {
    public float RotationSpeed = 2.0f;
    public float touchSpeed = 2.0f;
    public float MinRotationSpeed = 2.0f;
    public float CarDecrementSpeed = 10.0f;
    public float MaxRotationSpeed = 500.0f;
	public GameObject  target;
	public Vector3 pos;
	public float touchXDistance =0.0f,touchYDistance =0.0f;
	public Vector2 touchDeltaPosition;
	public Vector2 touchDeltaPositionWindowPercentage;
	bool isTouching;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(GameConstants.isGameOver)
			return;
        // A new touch resets the horizontal drag total.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            touchXDistance = 0.0f;
        if (Input.touchCount > 0)
        {
            // Get movement of the finger since last frame
            touchDeltaPosition = Input.GetTouch(0).deltaPosition;
            // Divides delta by a 1024x768 reference, then the lines below multiply by it again, so
            // the net result is delta times touchSpeed.
            touchDeltaPositionWindowPercentage.x = (touchDeltaPosition.x * 100 ) / 1024.0f / 100.0f;
            touchDeltaPositionWindowPercentage.y = (touchDeltaPosition.y * 100 ) / 768.0f /100.0f;

            touchDeltaPosition.x = 1024.0f * touchDeltaPositionWindowPercentage.x * touchSpeed;
            touchDeltaPosition.y = 768.0f * touchDeltaPositionWindowPercentage.y * touchSpeed;
            pos = transform.position;
            touchXDistance += touchDeltaPosition.x;
            touchYDistance += touchDeltaPosition.y;
            // With a touch, rotation is driven by the finger delta computed above.
            transform.RotateAround(target.transform.position, Vector3.up, touchDeltaPosition.x * Time.deltaTime * 10);
        }
        else
        {
            // Mouse drag orbits around the target about world up, 60 degrees per second per unit
            // of Mouse X.
            if (Input.GetMouseButtonDown(0))
            {
                touchXDistance = 0.0f;
                isTouching = true;
            }

            else if (Input.GetMouseButtonUp(0))
                isTouching = false;

            if (isTouching)
            {
                transform.RotateAround(target.transform.position, Vector3.up, Input.GetAxis("Mouse X") * Time.deltaTime * 60);
            }
        }
	}
}
