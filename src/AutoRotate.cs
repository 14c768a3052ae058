using UnityEngine;

public class AutoRotate : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Turns 50 degrees per second about its local up axis, independent of frame rate.
        transform.Rotate(Vector3.up, Time.deltaTime * 50f);
    }
}
