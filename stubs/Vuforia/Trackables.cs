// Stand-in for the Vuforia AR SDK's trackables (TrackableBehaviour, ImageTargetBehaviour, ITrackableEventHandler):
// a device SDK, so this is a plain stand-in written from this project's callers. A trackable's status changes
// only when the host calls SetStatus (the player's found/lost), which tells every registered handler.
using System.Collections.Generic;
using UnityEngine;

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour
{
	public enum Status
	{
		UNKNOWN,
		NOT_FOUND = 2,
		DETECTED,
		TRACKED
	}

	internal string mTrackableName = "";
	Status mStatus = Status.UNKNOWN;
	List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();

	public string TrackableName
	{
		get { return mTrackableName; }
	}

	public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
	{
		mHandlers.Add(trackableEventHandler);
	}

	// Host-facing (not SDK API): the camera found or lost this trackable.
	public void SetStatus(Status newStatus)
	{
		Status previousStatus = mStatus;
		mStatus = newStatus;
		foreach (ITrackableEventHandler handler in mHandlers.ToArray())
			handler.OnTrackableStateChanged(previousStatus, newStatus);
	}
}

public class ImageTargetBehaviour : TrackableBehaviour
{
	// Set from the dataset's size="W H"; a target placed in the scene (the cloud template) is 1 x 1.
	internal Vector2 mSize = new Vector2(1, 1);

	public Vector2 GetSize()
	{
		return mSize;
	}
}
