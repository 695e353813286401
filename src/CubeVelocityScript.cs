/*
 * Both coroutines start together, so after 1 s the truck and trailer freeze while this object gets
 * a velocity of 14 along negative z.
 */
using UnityEngine;
using System.Collections;

public class CubeVelocityScript : MonoBehaviour
{

    public GameObject cube, plane,Truck,Trailer,Trailer_Barrier;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(CarKinematicDelay());
        StartCoroutine(CubeVelocity());
    }

    IEnumerator CarKinematicDelay()
    {
        yield return new WaitForSeconds(1.0f);
        Truck.rigidbody.isKinematic = true;
        Trailer.rigidbody.isKinematic = true;
        // After six more seconds, 7 s after start, the truck and trailer go back to physics
        // control.
        yield return new WaitForSeconds(6.0f);
        Truck.rigidbody.isKinematic = false;
        Trailer.rigidbody.isKinematic = false;
    }
    IEnumerator CubeVelocity()
    {
        yield return new WaitForSeconds(1.0f);

        gameObject.rigidbody.velocity = new Vector3(0.0f,0.0f,-14.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (!plane.GetComponent<PlaneTriggerScript>().cubeEntered)
        {
        }
        if (plane.GetComponent<PlaneTriggerScript>().cubeEntered)
        {
        }
    }
}
