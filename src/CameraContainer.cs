using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the scene's cameras for the scripts that raise or lower them; _cam[3] is the camera that
/// carries ProgressBar. The scene sets the array.
/// </summary>
public class CameraContainer : MonoBehaviour {
	public Camera[] _cam;
}
