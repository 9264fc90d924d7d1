// Stand-in for the Vuforia AR SDK's trackers (TrackerManager, ImageTracker, DataSet, StateManager): a device
// SDK, so this is a plain stand-in written from this project's callers. DataSet.Load reads the dataset .xml's
// ImageTarget entries (name="..." size="W H") and makes one GameObject with an ImageTargetBehaviour per entry;
// no camera image is looked at, the host changes the trackables' status (TrackableBehaviour.SetStatus).
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;


public class TrackerManager
{
	static TrackerManager sInstance = new TrackerManager();
	ImageTracker mImageTracker = new ImageTracker();
	StateManager mStateManager = new StateManager();

	public static TrackerManager Instance
	{
		get { return sInstance; }
	}

	public T GetTracker<T>() where T : class
	{
		return mImageTracker as T;
	}

	public StateManager GetStateManager()
	{
		return mStateManager;
	}
}

public class ImageTracker
{
	TargetFinder mTargetFinder = new TargetFinder();
	internal List<DataSet> mActiveDataSets = new List<DataSet>();

	public TargetFinder TargetFinder
	{
		get { return mTargetFinder; }
	}

	public DataSet CreateDataSet()
	{
		return new DataSet();
	}

	public bool ActivateDataSet(DataSet dataSet)
	{
		if (!mActiveDataSets.Contains(dataSet))
			mActiveDataSets.Add(dataSet);
		return true;
	}

	public bool DeactivateDataSet(DataSet dataSet)
	{
		return mActiveDataSets.Remove(dataSet);
	}

	// Destroys the dataset's trackables' objects when asked; the dataset itself is dropped.
	public bool DestroyDataSet(DataSet dataSet, bool destroyGameObjects)
	{
		if (mActiveDataSets.Contains(dataSet))
			return false;
		if (destroyGameObjects)
			foreach (ImageTargetBehaviour tb in dataSet.mTrackables)
				if (tb != null)
					Object.Destroy(tb.gameObject);
		dataSet.mTrackables.Clear();
		return true;
	}
}

public class DataSet
{
	public enum StorageType
	{
		STORAGE_ABSOLUTE
	}

	string mPath;
	internal List<ImageTargetBehaviour> mTrackables = new List<ImageTargetBehaviour>();

	// Loading the same file again (LoadDataSet retries a whole pass) keeps the trackables already made.
	public bool Load(string path, StorageType storageType)
	{
		if (path == mPath)
			return true;
		List<string> names = new List<string>();
		List<Vector2> sizes = new List<Vector2>();
		try
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlElement entry in doc.GetElementsByTagName("ImageTarget"))
			{
				string[] size = entry.GetAttribute("size").Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
				names.Add(entry.GetAttribute("name"));
				sizes.Add(new Vector2(float.Parse(size[0], CultureInfo.InvariantCulture), float.Parse(size[1], CultureInfo.InvariantCulture)));
			}
		}
		catch (System.Exception)
		{
			return false;
		}
		foreach (ImageTargetBehaviour old in mTrackables)
			Object.Destroy(old.gameObject);
		mTrackables.Clear();
		for (int i = 0; i < names.Count; i++)
		{
			ImageTargetBehaviour itb = new GameObject("ImageTarget_" + names[i]).AddComponent<ImageTargetBehaviour>();
			itb.mTrackableName = names[i];
			itb.mSize = sizes[i];
			mTrackables.Add(itb);
		}
		mPath = path;
		return true;
	}
}

public class StateManager
{
	// The trackables of the activated datasets that still exist.
	public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
	{
		List<TrackableBehaviour> result = new List<TrackableBehaviour>();
		foreach (DataSet dataSet in TrackerManager.Instance.GetTracker<ImageTracker>().mActiveDataSets)
			foreach (ImageTargetBehaviour tb in dataSet.mTrackables)
				if (tb != null)
					result.Add(tb);
		return result;
	}
}
