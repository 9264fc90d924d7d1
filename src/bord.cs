using System;
using UnityEngine;

[Serializable]
public partial class bord : MonoBehaviour
{
	// 1 = Left side.
	// 2 = Right side.

	// Start is called on the frame when a script is enabled just before
	// any of the update methods are called the first time.
	public virtual void Start ()
	{
		cam = GameObject.FindGameObjectWithTag ("MainCamera").camera;
		if (type == 1) {
			// Screen origin is bottom-left; z 8 places it eight world units in front of the
			// camera.
			this.transform.position = cam.ScreenToWorldPoint (new Vector3 (0, 0, 8));
		} else if (type == 2) {
			// Other type values leave the position unchanged.
			this.transform.position = cam.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 8));
		}
	}
	
	public virtual void Main ()
	{
	}
}
