using UnityEngine;

public class DelItSelf : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Rises 0.1 local units per frame, so speed follows frame rate: for example, 6 units per
        // second at 60 fps.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y+0.1f, transform.localPosition.z);
    }
}
