/*
 * Each frame, moves this object to the world point under the mouse cursor.
 */
using UnityEngine;

public class AimController : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The z of 100 sets how far in front of the camera the cursor point is placed.
        Vector3 currentMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100.0f));

        transform.position = currentMousePosition;
    }
}
