using UnityEngine;

public class carCollisionChecking : MonoBehaviour
{
		private bool collided;
		private GameObject bus;
		private float distance;

		// Use this for initialization
		void Start ()
		{
				collided = false;
		}

		void Awake ()
		{
			
		}

		// Update is called once per frame
		void Update ()
		{
			// Looks up CarDistance by name every frame; it must exist and carry a CArs component.
			bus = GameObject.Find ("CarDistance").GetComponent < CArs > ().CurrentBus ();
			if (bus)
				distance = Vector3.Distance (bus.transform.position, gameObject.transform.position);
				// Only a current bus can collide.
				if (bus && distance < 20 && !collided) {
					print ("Truck has collided");
					collided = true;
					// Stops following the spline and hands the body to physics so it can react to
					// the hit.
					gameObject.GetComponent<SWS.splineMove> ().enabled=false;
					gameObject.GetComponent<SWS.splineMove> ().Pause ();
					gameObject.GetComponent<Rigidbody> ().isKinematic = false;
				}
			}	
}
