// Stand-in for the Vuforia AR SDK's cloud recognition (CloudRecoBehaviour, ICloudRecoEventHandler, TargetFinder):
// a device SDK, so this is a plain stand-in written from this project's callers. Nothing is sent to a cloud
// service: the host injects search results and errors (InjectResult, InjectInitError, InjectUpdateError).
using System.Collections.Generic;
using UnityEngine;

public interface ICloudRecoEventHandler
{
	void OnInitialized();
	void OnInitError(TargetFinder.InitState initError);
	void OnUpdateError(TargetFinder.UpdateState updateError);
	void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult);
}

public class CloudRecoBehaviour : MonoBehaviour
{
	public string AccessKey;
	public string SecretKey;

	List<ICloudRecoEventHandler> mHandlers = new List<ICloudRecoEventHandler>();

	public void RegisterEventHandler(ICloudRecoEventHandler eventHandler)
	{
		mHandlers.Add(eventHandler);
	}

	// Enabling the behaviour starts the target finder, which reports itself initialized to the handlers.
	void OnEnable()
	{
		foreach (ICloudRecoEventHandler handler in mHandlers.ToArray())
			handler.OnInitialized();
	}

	// Host-facing (not SDK API): the cloud service recognised a target.
	public void InjectResult(string targetName, string metaData)
	{
		TargetFinder.TargetSearchResult result = new TargetFinder.TargetSearchResult();
		result.TargetName = targetName;
		result.MetaData = metaData;
		foreach (ICloudRecoEventHandler handler in mHandlers.ToArray())
			handler.OnNewSearchResult(result);
	}

	// Host-facing (not SDK API): the target finder failed to start.
	public void InjectInitError(TargetFinder.InitState initError)
	{
		foreach (ICloudRecoEventHandler handler in mHandlers.ToArray())
			handler.OnInitError(initError);
	}

	// Host-facing (not SDK API): a cloud request failed.
	public void InjectUpdateError(TargetFinder.UpdateState updateError)
	{
		foreach (ICloudRecoEventHandler handler in mHandlers.ToArray())
			handler.OnUpdateError(updateError);
	}
}

public class TargetFinder
{
	public enum InitState
	{
		INIT_ERROR_NO_NETWORK_CONNECTION,
		INIT_ERROR_SERVICE_NOT_AVAILABLE
	}

	public enum UpdateState
	{
		UPDATE_ERROR_AUTHORIZATION_FAILED,
		UPDATE_ERROR_PROJECT_SUSPENDED,
		UPDATE_ERROR_NO_NETWORK_CONNECTION,
		UPDATE_ERROR_SERVICE_NOT_AVAILABLE,
		UPDATE_ERROR_BAD_FRAME_QUALITY,
		UPDATE_ERROR_UPDATE_SDK,
		UPDATE_ERROR_TIMESTAMP_OUT_OF_RANGE,
		UPDATE_ERROR_REQUEST_TIMEOUT
	}

	public struct TargetSearchResult
	{
		public string TargetName;
		public string MetaData;
	}

	List<ImageTargetBehaviour> mTracked = new List<ImageTargetBehaviour>();

	// The targets enabled from search results are no longer known: their names are cleared (and with
	// destroyGameObjects their objects destroyed).
	public void ClearTrackables(bool destroyGameObjects)
	{
		foreach (ImageTargetBehaviour itb in mTracked)
		{
			if (itb == null)
				continue;
			itb.mTrackableName = "";
			if (destroyGameObjects)
				Object.Destroy(itb.gameObject);
		}
		mTracked.Clear();
	}

	// The result is tracked on the template object's ImageTargetBehaviour, which takes the result's name.
	public ImageTargetBehaviour EnableTracking(TargetSearchResult result, GameObject templateObject)
	{
		ImageTargetBehaviour itb = templateObject.GetComponent<ImageTargetBehaviour>();
		itb.mTrackableName = result.TargetName;
		mTracked.Add(itb);
		return itb;
	}
}
