using UnityEngine;
using System.Collections;
using Vuforia;

/// <summary>
/// The local-dataset counterpart of ContentManager, added by LoadDataSet to every loaded trackable:
/// ContentManager's found/lost handling runs on this trackable's own object, and
/// in_tracker_lost_help stays true while a page is tracked, which hides the "point at a page" help.
/// </summary>
public class TrackableEventHandler : ContentManager, ITrackableEventHandler
{
	public static bool in_tracker_lost_help = false;

	// Runs on AddComponent, before ContentManager's Start reads CloudRecoTargetGameObject.
	void Awake()
	{
		CloudRecoTargetGameObject = gameObject;
	}

	public new void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		in_tracker_lost_help = newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED;
		base.OnTrackableStateChanged(previousStatus, newStatus);
	}
}
