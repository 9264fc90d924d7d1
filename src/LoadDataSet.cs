/*
 * Loads the image-target data sets listed in the shared PersistentScript1 lists from the cache
 * folder and prepares their trackables. Start or ActiveAllNewDataSet queues the .xml path of each
 * id and version pair whose .xml and .dat both exist, then clears mLoaded. Update then creates,
 * loads and activates each queued set once the runtime is enabled. When every set has loaded, it
 * rotates, renames and adds a TrackableEventHandler to each reported trackable. ScrollMenu appends
 * the ids and versions read here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
public class LoadDataSet : MonoBehaviour {
	public GameObject ARCameraPrefab;

	private bool mLoaded;
	/// <summary>
	/// Entry i tells whether the set at externalPath[i] has loaded; this list, mDataset and
	/// externalPath are grown and cleared together.
	/// </summary>
	private List<bool> mLoadedArray = new List<bool>(); 

	private List<DataSet> mDataset = new List<DataSet>(); 
	private List<string> externalPath = new List<string>();
	PersistentScript1 ps1;


	string RootFolderPath ;
	string CacheFolderPath ;



	bool DataSetIsCloud;//Local or Upline

	ImageTracker tracker;

	bool buildArCamera;
	void Start () {
		DataSetIsCloud = false;
		mLoaded = true;
		if(!DataSetIsCloud){//Local
			ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
			RootFolderPath = Application.persistentDataPath;
			CacheFolderPath = Path.Combine(RootFolderPath,"CacheJasonContent");
		}
		// When firstTime is set no queue is built and mLoaded stays true, so nothing loads until
		// ActiveAllNewDataSet runs.
		if(!ps1.firstTime){
			

			mDataset.Clear(); 
			mLoadedArray.Clear();
			externalPath.Clear();



			for(int i = 0 ; i < ps1.DataSetID.Count ; i++){
				if(File.Exists(Path.Combine(CacheFolderPath,ps1.DataSetID[i]+"_"+ps1.DataSetVersion[i]+".xml")) && 
				   File.Exists(Path.Combine(CacheFolderPath,ps1.DataSetID[i]+"_"+ps1.DataSetVersion[i]+".dat"))){
					externalPath.Add(Path.Combine(CacheFolderPath,ps1.DataSetID[i]+"_"+ps1.DataSetVersion[i]+".xml"));
					mDataset.Add(null);
					mLoadedArray.Add(false);

					// i indexes the ps1 lists and differs from the queue index once a pair has
					// been skipped.
					print("externalPath[" +i+"]: "+externalPath[externalPath.Count-1]);

				}else{
					print("# ERROR: file in address: "+ Path.Combine(CacheFolderPath,ps1.DataSetID[i]+"_"+
											   ps1.DataSetVersion[i]+".xml")+" or .dat Does Not Exist");
				}



			}
			mLoaded = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!DataSetIsCloud){//Local
			if (QCARRuntimeUtilities.IsQCAREnabled() && !mLoaded){

				// The loop runs over the queued paths, which leave out the sets missing from the
				// cache.
				for(int i = 0 ; i < externalPath.Count ; i++){

					// A set is created once per queue slot; a later pass after a failed load
					// reuses it.
					if (mDataset[i] == null) {
							tracker = TrackerManager.Instance.GetTracker<ImageTracker>();

							mDataset[i] = tracker.CreateDataSet();
						}

					if (mDataset[i].Load(externalPath[i],DataSet.StorageType.STORAGE_ABSOLUTE)) {
							Debug.Log("true,true, true, true, true, true, true, true, true,  i: "+i);

				tracker.ActivateDataSet(mDataset[i]);

							mLoadedArray[i] = true;


					} else {
							Debug.Log("###### ERROR : Failed to load dataset!");
						}



				}



				mLoaded = true;
				// Any slot still false keeps mLoaded false, so the whole loop runs again next
				// frame.
				for(int i = 0 ; i < externalPath.Count ; i++){
				if(!mLoadedArray[i]){
						print("mLoaded = false;");
						mLoaded = false;
					}
				}
				if(mLoaded){


					IEnumerable<TrackableBehaviour> tbs = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();
					
					foreach (TrackableBehaviour tb in tbs)
					{
						
						string name = tb.TrackableName;
						Debug.Log("Trackable name: " + name);
						
						// add additional script components for trackable
						
						tb.transform.Rotate(270, 0, 0);

						tb.gameObject.AddComponent<TrackableEventHandler>();
						tb.gameObject.name = "Trackable_"+name;
						tb.gameObject.active = true;
					}
					
					


				}



				FindObjectOfType<Interface_1>().touched = false;//On LoadForNewTrackable
				print("_touched = false");
			}
		}
	}
	/// <summary>
	/// Drops the sets loaded before (and their trackables), rebuilds the queue from the current ID
	/// and version lists, in the same way as Start, and asks Update to load it.
	/// </summary>
	public void ActiveAllNewDataSet(){

		// Non-null entries come from tracker.CreateDataSet in Update, so tracker is already set
		// when this body runs.
		foreach(DataSet ds in mDataset){
			if(ds != null){
				tracker.DeactivateDataSet(ds);
				tracker.DestroyDataSet(ds, true);
			}
		}
mDataset.Clear(); 
		mLoadedArray.Clear();
		externalPath.Clear();
		
		
		
		for(int i = 0 ; i < ps1.DataSetID.Count ; i++){
			if(File.Exists(Path.Combine(CacheFolderPath,ps1.DataSetID[i]+"_"+ps1.DataSetVersion[i]+".xml")) && 
			   File.Exists(Path.Combine(CacheFolderPath,ps1.DataSetID[i]+"_"+ps1.DataSetVersion[i]+".dat"))){
				externalPath.Add(Path.Combine(CacheFolderPath,ps1.DataSetID[i]+"_"+ps1.DataSetVersion[i]+".xml"));
				mDataset.Add(null);
				mLoadedArray.Add(false);
				
				print("externalPath[" +i+"]: "+externalPath[externalPath.Count-1]);
				
			}else{
				print("# ERROR: file in address: "+ Path.Combine(CacheFolderPath,ps1.DataSetID[i]+"_"+
				                                                 ps1.DataSetVersion[i]+".xml")+" or .dat Does Not Exist");
			}
			
			
			
		}
		mLoaded = false;


		}
	public void DeactiveAllDataSet(){
		// Only the shared lists are cleared; sets already active stay so until ActiveAllNewDataSet
		// destroys them.
		ps1.DataSetID.Clear();
		ps1.DataSetVersion.Clear();
		ps1.PersianName.Clear();
	}
}
