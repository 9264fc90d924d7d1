/*
 * Sets the attached camera's depth to -10 on Start, so it draws before cameras of higher depth.
 */
using UnityEngine;

public class set_depth_of_cameras : MonoBehaviour
{
    void Start()
    {
        camera.depth = -10;
		
    }

    void Update()
    {
		
    }
}
