// Stand-in for the Vuforia AR SDK's runtime and camera (QCARRuntimeUtilities, CameraDevice): a device SDK, so
// this is a plain stand-in written from this project's callers. The runtime is always up; the camera keeps the
// focus mode it is given and prints it.
using UnityEngine;

public static class QCARRuntimeUtilities
{
	public static bool IsQCAREnabled()
	{
		return true;
	}
}

public class CameraDevice
{
	public enum FocusMode
	{
		FOCUS_MODE_NORMAL,
		FOCUS_MODE_TRIGGERAUTO
	}

	static CameraDevice sInstance = new CameraDevice();
	FocusMode mFocusMode = FocusMode.FOCUS_MODE_NORMAL;

	public static CameraDevice Instance
	{
		get { return sInstance; }
	}

	public FocusMode CurrentFocusMode
	{
		get { return mFocusMode; }
	}

	public bool SetFocusMode(FocusMode mode)
	{
		mFocusMode = mode;
		Debug.Log("CameraDevice focus mode: " + mode);
		return true;
	}
}
