// Stand-in for the Unity 4 engine (UnityEngine.dll): Input, Touch, Screen and Time, written from this project's
// callers. The host (Host.Click/Drag/SetAxis/SetScreen) feeds them; one queued input frame is used per Host.Step().
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// One frame of host input.
	sealed class InputFrame
	{
		public bool hasTouch;
		public Touch touch;
		public bool mouseDown;
		public bool guiClick;          // a GUI click at guiPoint (top-left pixels)
		public Vector2 guiPoint;
	}

	public static class Input
	{
		internal static Queue<InputFrame> s_queue = new Queue<InputFrame>();
		internal static InputFrame s_cur = new InputFrame();
		internal static Vector3 s_mouse;
		internal static Dictionary<string, float> s_axes = new Dictionary<string, float>();

		internal static void Reset()
		{
			s_queue.Clear(); s_cur = new InputFrame(); s_mouse = Vector3.zero; s_axes.Clear();
		}

		// Called at the start of a frame.
		internal static void NextFrame()
		{
			s_cur = s_queue.Count > 0 ? s_queue.Dequeue() : new InputFrame();
			if (s_cur.hasTouch) s_mouse = new Vector3(s_cur.touch.position.x, s_cur.touch.position.y, 0);
		}

		public static Vector3 mousePosition { get { return s_mouse; } }
		public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static int touchCount { get { return s_cur.hasTouch ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return s_cur.touch;
		}
	}

	public static class Screen
	{
		internal static int s_width = 1280, s_height = 800;
		internal static float s_dpi = 101;
		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
		public static float dpi { get { return s_dpi; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }
		public static int frameCount { get { return World.frame; } }
	}
}
