// Stand-in for the EasyTouch touch library: the EasyTouch component that a scene contains, its
// static events and handler types, and Gesture. Written from this project's callers (CFX_Touch,
// ScrollMenu, Interface_1, OnTouchScript(1), GUITimebarController, timebar_collider_touch,
// play_pause_button_touch, printTouchedName, touchTest).
// Each frame EasyTouch.Update reads the engine's touches (Input.touchCount, Input.GetTouch):
// Began -> On_TouchStart; each later frame the finger is held (Moved or Stationary) ->
// On_TouchDown, and once it is further than the stationary tolerance from where it began,
// On_DragStart (once) and On_Drag (that frame and every later held frame); Ended -> On_TouchUp,
// then On_DragEnd after a drag; Canceled -> On_Cancel, or On_Cancel2Fingers while two or more
// fingers are down. Positions are screen pixels from the bottom left, as the touches give them.
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void TouchCancelHandler(Gesture gesture);
	public delegate void Cancel2FingersHandler(Gesture gesture);
	public delegate void DragStartHandler(Gesture gesture);
	public delegate void DragHandler(Gesture gesture);
	public delegate void DragEndHandler(Gesture gesture);

	public static event TouchStartHandler On_TouchStart;
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;
	public static event TouchCancelHandler On_Cancel;
	public static event Cancel2FingersHandler On_Cancel2Fingers;
	public static event DragStartHandler On_DragStart;
	public static event DragHandler On_Drag;
	public static event DragEndHandler On_DragEnd;

	// Pixels a held finger may move before it counts as a drag.
	private static float stationaryTolerance = 15f;

	private class Finger
	{
		public Vector2 start;
		public bool dragging;
	}

	private Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

	public static void SetStationnaryTolerance(float tolerance)
	{
		stationaryTolerance = tolerance;
	}

	// pickObject is always filled in.
	public static void SetEnableAutoSelect(bool enable)
	{
	}

	// Where the finger with that index is now; Vector2.zero when it is not down.
	public static Vector2 GetFingerPosition(int fingerIndex)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.fingerId == fingerIndex)
				return touch.position;
		}
		return Vector2.zero;
	}

	void Update()
	{
		int count = Input.touchCount;
		for (int i = 0; i < count; i++)
		{
			Touch touch = Input.GetTouch(i);
			Gesture gesture = new Gesture(touch, count);
			Finger finger;
			fingers.TryGetValue(touch.fingerId, out finger);
			switch (touch.phase)
			{
			case TouchPhase.Began:
				fingers[touch.fingerId] = new Finger { start = touch.position };
				if (On_TouchStart != null)
					On_TouchStart(gesture);
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				if (finger == null)
				{
					finger = new Finger { start = touch.position };
					fingers[touch.fingerId] = finger;
				}
				if (On_TouchDown != null)
					On_TouchDown(gesture);
				if (!finger.dragging && (touch.position - finger.start).magnitude > stationaryTolerance)
				{
					finger.dragging = true;
					if (On_DragStart != null)
						On_DragStart(gesture);
				}
				if (finger.dragging && On_Drag != null)
					On_Drag(gesture);
				break;
			case TouchPhase.Ended:
				fingers.Remove(touch.fingerId);
				if (On_TouchUp != null)
					On_TouchUp(gesture);
				if (finger != null && finger.dragging && On_DragEnd != null)
					On_DragEnd(gesture);
				break;
			case TouchPhase.Canceled:
				fingers.Remove(touch.fingerId);
				if (count >= 2)
				{
					if (On_Cancel2Fingers != null)
						On_Cancel2Fingers(gesture);
				}
				else if (On_Cancel != null)
				{
					On_Cancel(gesture);
				}
				break;
			}
		}
	}
}

// What a touch event hands its handlers.
public class Gesture
{
	public int touchCount;
	public Vector2 position;
	public Vector2 deltaPosition;
	// The object of the collider under the finger (through Camera.main), null when none.
	public GameObject pickObject;

	internal Gesture(Touch touch, int count)
	{
		touchCount = count;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		pickObject = Pick(position);
	}

	// The world point under the finger at distance z from Camera.main (worldZ is taken the same
	// way); Vector3.zero without a camera.
	public Vector3 GetTouchToWordlPoint(float z, bool worldZ = false)
	{
		Camera cam = Camera.main;
		if (cam == null)
			return Vector3.zero;
		return cam.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
	}

	private static GameObject Pick(Vector2 screen)
	{
		Camera cam = Camera.main;
		if (cam == null)
			return null;
		RaycastHit hit;
		if (Physics.Raycast(cam.ScreenPointToRay(new Vector3(screen.x, screen.y, 0f)), out hit, Mathf.Infinity))
			return hit.collider.gameObject;
		return null;
	}
}
