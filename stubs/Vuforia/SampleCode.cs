// Stand-in for the pieces of the Vuforia SDK's sample code that the scripts call (ErrorMsg,
// VideoPlaybackBehaviour, VideoPlayerHelper): a device SDK's samples, so this is a plain stand-in written from
// this project's callers. No video is decoded: VideoPlayerHelper is a media-state machine whose position
// advances with the frame time while it plays, and prints a line when it starts or pauses.
using UnityEngine;

public static class ErrorMsg
{
	static string mMessage;

	public static void Init()
	{
		mMessage = null;
	}

	// Nothing in this project sets a message, so this draws nothing.
	public static void Draw()
	{
		if (mMessage == null)
			return;
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height / 4), mMessage);
	}
}

public class VideoPlaybackBehaviour : MonoBehaviour
{
	public bool AutoPlay;

	VideoPlayerHelper mVideoPlayer = new VideoPlayerHelper();

	public VideoPlayerHelper VideoPlayer
	{
		get { return mVideoPlayer; }
	}

	public VideoPlayerHelper.MediaState CurrentState
	{
		get { return mVideoPlayer.GetStatus(); }
	}

	void Update()
	{
		mVideoPlayer.Advance(Time.deltaTime);
	}
}

public class VideoPlayerHelper
{
	public enum MediaState
	{
		REACHED_END,
		PAUSED,
		STOPPED,
		PLAYING,
		READY
	}

	MediaState mState = MediaState.READY;
	float mPosition;

	public bool IsPlayableOnTexture()
	{
		return true;
	}

	public MediaState GetStatus()
	{
		return mState;
	}

	public float GetCurrentPosition()
	{
		return mPosition;
	}

	public bool Play(bool fullScreen, float seekPosition)
	{
		mPosition = seekPosition;
		mState = MediaState.PLAYING;
		Debug.Log("VideoPlayer: PLAYING from " + mPosition.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " s");
		return true;
	}

	public bool Pause()
	{
		if (mState != MediaState.PLAYING)
			return false;
		mState = MediaState.PAUSED;
		Debug.Log("VideoPlayer: PAUSED at " + mPosition.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " s");
		return true;
	}

	internal void Advance(float deltaTime)
	{
		if (mState == MediaState.PLAYING)
			mPosition += deltaTime;
	}
}
