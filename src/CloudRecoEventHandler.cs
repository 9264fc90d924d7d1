/*
 * Connects a cloud recognition behaviour to the scene. Start picks a credential pair and
 * re-enables the behaviour, which then calls back into the ICloudRecoEventHandler methods.
 * OnInitialized caches the image tracker and the ContentManager, and OnStateChanged and
 * OnNewSearchResult need both, so those callbacks depend on initialization having succeeded first.
 * Network and service errors raise camera 3 of CameraContainer to depth 10, set
 * PersistentScript1.Main_Camera_Above (ContentManager reads it and builds no content while it is
 * set), and show an error through the ProgressBar on Main_Camera. A new search result with
 * metadata replaces any tracked target with one made from ImageTargetTemplate.
 */
using UnityEngine;
using System;
using Vuforia;

/// <summary>
/// A custom handler that implements the ICloudRecoEventHandler interface.
/// </summary>
public class CloudRecoEventHandler : MonoBehaviour, ICloudRecoEventHandler
{
    #region PRIVATE_MEMBERS
    private ImageTracker mImageTracker;
    private ContentManager mContentManager;
    private GameObject mParentOfImageTargetTemplate;
	/// <summary>
	/// acc_Key and sec_Key are parallel arrays. Start uses one random index for both, so an access
	/// key is only ever paired with the secret key at the same position, and both arrays need the
	/// same non-zero length.
	/// </summary>
	private string[] acc_Key=new string[] {"YOUR_ACCESS_KEY"};
	private string[] sec_Key=new string[] {"YOUR_SECRET_KEY"};
	private ProgressBar Main_Camera_ProgressBar;
    #endregion // PRIVATE_MEMBERS

    #region PUBLIC_MEMBERS

    /// <summary>
    /// Its GameObject is the template that EnableTracking uses for each new cloud search result.
    /// </summary>
    public ImageTargetBehaviour ImageTargetTemplate;

    #endregion // PUBLIC_MEMBERS

    #region MONOBEHAVIOUR_METHODS

    private void Start()
    {
		
        // Looked up by name once here and used later by the error callbacks, so an object named
        // Main_Camera carrying a ProgressBar must exist when Start runs.
        Main_Camera_ProgressBar = GameObject.Find ("Main_Camera").GetComponent<ProgressBar> ();
        mParentOfImageTargetTemplate = ImageTargetTemplate.gameObject;

        // Provide custom messages and info if you need
        ErrorMsg.Init();
		
        CloudRecoBehaviour mCloudRecoBehaviour = GetComponent<CloudRecoBehaviour>();
        if (mCloudRecoBehaviour)
        {
            // Register this event handler at the cloud reco behaviour
            mCloudRecoBehaviour.RegisterEventHandler(this);
        }
		
        // Credentials are assigned only while this behaviour is disabled, and it is enabled again
        // once both keys are set.
        CloudRecoBehaviour cloudRecoBehaviour = FindObjectOfType<CloudRecoBehaviour>();
        cloudRecoBehaviour.enabled = false;
		
        System.Random rnd = new System.Random();
        // Next(n) returns a value from 0 to n-1, so with a single entry the index is always 0.
        int keyIndex=rnd.Next(acc_Key.Length);
        cloudRecoBehaviour.AccessKey = acc_Key[keyIndex];
        cloudRecoBehaviour.SecretKey = sec_Key[keyIndex];
		
        cloudRecoBehaviour.enabled = true;
    }

    void OnGUI()
    {
        // Display current 'From Cloud' status
        ErrorMsg.Draw();
    }

    #endregion // MONOBEHAVIOUR_METHODS


    #region ICloudRecoEventHandler_IMPLEMENTATION
    
    /// <summary>
    /// called when TargetFinder has been initialized successfully
    /// </summary>
    public void OnInitialized()
    {
        // Both references stay null until this callback runs, and OnStateChanged and
        // OnNewSearchResult dereference them.
        mImageTracker = TrackerManager.Instance.GetTracker<ImageTracker>();
        mContentManager = (ContentManager) FindObjectOfType(typeof(ContentManager));
    }

    /// <summary>
    /// called if TargetFinder.Startup() fails
    /// </summary>
    /// <param name="initError"> error code for initialization</param>
    public void OnInitError(TargetFinder.InitState initError)
    {
        // Only these two init errors get a response; any other state is ignored.
        switch (initError)
        {
            case TargetFinder.InitState.INIT_ERROR_NO_NETWORK_CONNECTION:
                // Depth 10 makes camera 3 render after lower-depth cameras; ContentManager sets
                // the same camera to -10 when a matching target is found.
                GameObject.Find("CameraContainer").GetComponent<CameraContainer>() ._cam[3].depth=10;
				GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=true;
				Main_Camera_ProgressBar.ShowErrore1("main1_id");
                break;
            case TargetFinder.InitState.INIT_ERROR_SERVICE_NOT_AVAILABLE:
				 GameObject.Find("CameraContainer").GetComponent<CameraContainer>() ._cam[3].depth=10;
				GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=true;
                Main_Camera_ProgressBar.ShowErrore4("main1_id");
                break;
        }
    }

    /// <summary>
    /// called if TargetFinder.StartRecognition /// StartTracking /// Update fails
    /// </summary>
    /// <param name="updateError">error code for update</param>
    public void OnUpdateError(TargetFinder.UpdateState updateError)
    {
        // Authorization, frame quality, SDK and timestamp errors do nothing. Network, suspension,
        // timeout and service errors switch the camera and show a message: ShowErrore1 for a lost
        // connection, ShowErrore4 for the others.
        switch (updateError)
        {
            case TargetFinder.UpdateState.UPDATE_ERROR_AUTHORIZATION_FAILED:
				break;
            case TargetFinder.UpdateState.UPDATE_ERROR_BAD_FRAME_QUALITY:
                break;
				
            case TargetFinder.UpdateState.UPDATE_ERROR_UPDATE_SDK:
                break;
				
            case TargetFinder.UpdateState.UPDATE_ERROR_NO_NETWORK_CONNECTION:
				GameObject.Find("CameraContainer").GetComponent<CameraContainer>() ._cam[3].depth=10;
				GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=true;
                Main_Camera_ProgressBar.ShowErrore1("main1_id");
                break;
			
            case TargetFinder.UpdateState.UPDATE_ERROR_PROJECT_SUSPENDED:
                GameObject.Find("CameraContainer").GetComponent<CameraContainer>() ._cam[3].depth=10;
				GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=true;
				Main_Camera_ProgressBar.ShowErrore4("main1_id");
				break;
            case TargetFinder.UpdateState.UPDATE_ERROR_TIMESTAMP_OUT_OF_RANGE:
                break;
				
            case TargetFinder.UpdateState.UPDATE_ERROR_REQUEST_TIMEOUT:
				GameObject.Find("CameraContainer").GetComponent<CameraContainer>() ._cam[3].depth=10;
				GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=true;
                Main_Camera_ProgressBar.ShowErrore4("main1_id");
                break;
            case TargetFinder.UpdateState.UPDATE_ERROR_SERVICE_NOT_AVAILABLE:
				GameObject.Find("CameraContainer").GetComponent<CameraContainer>() ._cam[3].depth=10;
				GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above=true;
                Main_Camera_ProgressBar.ShowErrore4("main1_id");
				break;
        }
    }

    /// <summary>
    /// called when the scanning state changes
    /// </summary>
    /// <param name="scanning">Scanning true/false</param>
    public void OnStateChanged(bool scanning)
    {
        // Entering scanning drops the previous target and hides its content; leaving scanning
        // (false) changes nothing.
        if (scanning)
        {
            // Clear all known trackables
            mImageTracker.TargetFinder.ClearTrackables(false);

            // Clear any existing content immediately
            mContentManager.ShowObject(false);
        }
    }

    /// <summary>
    /// Handles new search results 
    /// </summary>
    /// <param name="targetSearchResult"></param>
    public void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult)
    {
        // Ignore results without metadata
        if (targetSearchResult.MetaData == null)
            return;
		
        // Clear existing trackables from last search
        mImageTracker.TargetFinder.ClearTrackables(false);

        // Create a new trackable from the found target(s)
        ImageTargetBehaviour tb = mImageTracker.TargetFinder.EnableTracking(targetSearchResult, mParentOfImageTargetTemplate) as ImageTargetBehaviour;
    }

    #endregion // ICloudRecoEventHandler_IMPLEMENTATION

    #region PRIVATE_METHODS

    /// <summary>
    /// Loads the scene named Vuforia-1-About in place of the current one.
    /// </summary>
    private void RestartApplication()
    {
        Application.LoadLevel("Vuforia-1-About");
    }

    #endregion // PRIVATE_METHODS
}
