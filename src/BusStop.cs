/*
 * Logs the name and tag of each collider entering or staying in this trigger; it changes nothing.
 */
using UnityEngine;

public class BusStop : MonoBehaviour {
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider  other ) {
		print(other.transform.name ) ;
        print(other.tag);

	}
	
	void OnTriggerEnter(Collider other){

		print(other.transform.name ) ;
		print(other.tag); 
	}
	
}
