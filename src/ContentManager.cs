/*
 * Shows, hides and decorates the content on the cloud-recognized target as Vuforia reports
 * tracking changes. OnTrackableStateChanged toggles renderers and colliders through ShowObject,
 * then runs OnTrackingFound or OnTrackingLost. The found path either hands over to the main1
 * component of the matching container, or builds a touchable cube with two signal overlays whose
 * fades loop through tween1, tween_2 and after_some_time_do_loop. Shared state in
 * PersistentScript1 gates this: while Main_Camera_Above is set, found events build nothing. Update
 * pauses the target's video after more than two seconds of lost tracking, and the found path
 * resumes or restarts it.
 */
using UnityEngine;
using System.Collections;
using Vuforia;
public class ContentManager : MonoBehaviour, ITrackableEventHandler
{
    #region PUBLIC_MEMBERS

    public GameObject CloudRecoTargetGameObject;
    public TrackableBehaviour mTrackableBehaviour;
    /// <summary>
    /// mHasBeenFound and mLostTracking together gate the lost-time counter in Update;
    /// mSecondsSinceLost restarts at 0 on each loss.
    /// </summary>
    private bool mHasBeenFound; // To track if the content has ever been found 
    private bool mLostTracking; // To track if content was lost 
    private float mSecondsSinceLost; // Number of seconds since tracking lost
    public GUIText guitxt1;
    public WWW www_json;
    public GameObject main1_container;
	private static bool first_found=true;
	/// <summary>
	/// True when no found event has been handled since the last loss. OnTrackingFound builds
	/// content only while it is true, and OnTrackingLost sets it again.
	/// </summary>
	public bool tracker_is_in_lost= true;
    public string dataSetNameForThisTrackable;
	/// <summary>
	/// Start replaces this with the CameraContainer's array, so the size of two given here does not
	/// limit indexing.
	/// </summary>
	public Camera[] _cam = new Camera[2];

	bool start_js_download=false;
	GameObject tracker_touch_cube;
	GameObject signal_1;
	GameObject signal_2;

	PersistentScript1 ps1;
	bool firstBuild=true;
	Texture2D imageOnTrackable;
	Texture2D signal_1_texture;
	Texture2D signal_2_texture;

    #endregion //PUBLIC_MEMBERS

    #region MONOBEHAVIOUR_METHODS
    // Use this for initialization
    void Start()
    {	
		// Resources.Load returns null for a missing asset, so these textures have to exist under a
		// Resources/Images folder.
		imageOnTrackable = (Texture2D)Resources.Load("Images/imageOnTrackable");
		signal_1_texture = (Texture2D)Resources.Load("Images/signal1");
		signal_2_texture = (Texture2D)Resources.Load("Images/signal2");
		
		_cam =GameObject.Find("CameraContainer").GetComponent<CameraContainer>() ._cam;
		
		ps1= GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
        // Registering routes Vuforia's status changes to OnTrackableStateChanged; if the target
        // has no TrackableBehaviour, this script never receives them.
        mTrackableBehaviour = CloudRecoTargetGameObject.GetComponent<TrackableBehaviour>();

        if (mTrackableBehaviour)
        {
            // Register this script as an event handler on the TrackableBahaviour
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        // Initially we don't show the content
        ShowObject(false);
		
		
    }

    void Update()
    {
        // The check comes before the increment, so at 60 fps (deltaTime about 0.0167) the pause
        // happens roughly 120 frames after the loss, once the sum passes 2.0.
        if (mHasBeenFound && mLostTracking)
        {
            // If we did lose tracking then we pause the video as soon as we lost
            // tracking for more than x seconds.

            // We don't do it as soon as we lose tracking because it can lose tracking easily
            // for 1 frame or 2 depending on the phone and we don't want to pause every time
            // that happens or it would be really noisy.

            if (mSecondsSinceLost > 2.0f)
            {
                VideoPlaybackBehaviour video = CloudRecoTargetGameObject.GetComponentInChildren<VideoPlaybackBehaviour>();
                if (video != null)
                {
                    if (video.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
                        video.VideoPlayer.Pause();
                }
                // Clearing the flag makes the pause happen once per loss rather than every frame.
                mLostTracking = false;
            }

            mSecondsSinceLost += Time.deltaTime;
        }
    }
    #endregion //MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // DETECTED and TRACKED count as found; every other status hides the content and takes the
        // lost path.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            // Show the content when target is found
            ShowObject(true);
        }
        else
        {
            // Else hide it
            ShowObject(false);
        }

        // ShowObject has already run, so it only touched children that existed before; the cube
        // and signals created in OnTrackingFound come with their renderers already enabled.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    /// <summary>
    /// Hiding also disables colliders, so hidden content cannot be touched.
    /// </summary>
    public void ShowObject(bool tf)
    {
        Renderer[] rendererComponents = CloudRecoTargetGameObject.GetComponentsInChildren<Renderer>();
        Collider[] colliderComponents = CloudRecoTargetGameObject.GetComponentsInChildren<Collider>();

        // Enable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = tf;
        }

        // Enable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = tf;
        }
    }
    #endregion //PUBLOC_MEMBERS

    #region PRIVATE_METHODS
    private void OnTrackingFound()
    {

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        // Nothing is built while Main_Camera_Above is set, or when a found event arrives with no
        // loss since the previous one.
        if (tracker_is_in_lost && !ps1.Main_Camera_Above)
        {
					// A target matching current_name_tracker reuses its Main1_Container_<name>
					// object: camera 3 drops to depth -10, reversing the depth 10 set by the error
					// callbacks, and main1 creates its elements.
					if (mTrackableBehaviour.TrackableName == ps1.current_name_tracker)
					{
						tracker_is_in_lost = false;
						MonoBehaviour.print("------------------------11");
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>() ._cam[3].depth=-10;

						ps1.Main_Camera_Above = false;
						GameObject.Find("Main1_Container_" + mTrackableBehaviour.TrackableName).GetComponent<main1>().Befor_creat_elements_And_creat_elements(true);
					}
					else
					{
				
						// The shorter side of the target sets the size. For a GetSize of (0.3,
						// 0.2), size is 0.2, and each quad below is scaled to 0.1 by 0.1 by 0.01.
						Vector2 vector_size = ((ImageTargetBehaviour)CloudRecoTargetGameObject.GetComponent("ImageTargetBehaviour")).GetSize();
						float size;
				
						if (vector_size.y > vector_size.x)
						{
							size = vector_size.x;
						}
						else
						{
							size = vector_size.y;
						}
				
						tracker_is_in_lost=false;
						// Any parent_cube is found by name and removed before the new overlay is
						// made.
						Destroy(GameObject.Find("parent_cube"));
						MonoBehaviour.print("------------------------1");
	
						tracker_touch_cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
						tracker_touch_cube.name = "tracker_touch_cube";
						tracker_touch_cube.renderer.material.mainTexture = imageOnTrackable;
						// A texture scale of (-1, -1) flips the image on both axes.
						tracker_touch_cube.renderer.material.mainTextureScale = new Vector2(-1, -1);
						tracker_touch_cube.renderer.material.shader = Shader.Find("Custom/newTransparentDiffuse");
						// Render queues 1, 2 and 3 draw the cube first, then signal_1, then
						// signal_2 on top.
						tracker_touch_cube.renderer.material.renderQueue = 1;
						tracker_touch_cube.renderer.material.color = new Color(1, 1, 1, 1);
						tracker_touch_cube.transform.position = CloudRecoTargetGameObject.transform.position;
						tracker_touch_cube.transform.localScale = new Vector3(size / 2, size / 2, 0.01f);
						
						BoxCollider touchCollider = tracker_touch_cube.GetComponent<BoxCollider>();
						// A local collider depth of 300 offsets the 0.01 z scale, giving touches a
						// deep hit volume.
						touchCollider.size = new Vector3(touchCollider.size.x, touchCollider.size.y, 300);
						// As a child of the target the cube follows its pose;
						// TrackerTouchedInFirst receives the trackable name and object.
						tracker_touch_cube.transform.parent = CloudRecoTargetGameObject.transform;
						tracker_touch_cube.AddComponent<TrackerTouchedInFirst>();
						tracker_touch_cube.GetComponent<TrackerTouchedInFirst>().tracker_name = mTrackableBehaviour.TrackableName;
						tracker_touch_cube.GetComponent<TrackerTouchedInFirst>().trackable_gmo = CloudRecoTargetGameObject.gameObject;
				
						signal_1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
						signal_1.name = "signal_1";
						signal_1.renderer.material.mainTexture = signal_1_texture;
						signal_1.renderer.material.mainTextureScale = new Vector2(-1, -1);
						signal_1.renderer.material.shader = Shader.Find("Custom/newTransparentDiffuse");
						signal_1.renderer.material.renderQueue = 2;
						// The signals start fully transparent and become visible only through the
						// fade loop.
						signal_1.renderer.material.color = new Color(1, 1, 1, 0);
						signal_1.transform.position = CloudRecoTargetGameObject.transform.position;
						signal_1.transform.localScale = new Vector3(size / 2, size / 2, 0.01f);
						signal_1.transform.parent = tracker_touch_cube.transform;
						// Signal colliders are off so touches reach the cube's collider.
						signal_1.GetComponent<BoxCollider>().enabled = false;
						
						// tween1 starts before signal_2 exists, but its 0.5 s delay and 0.25 s
						// fade mean tween_2 runs after signal_2 has been assigned below.
						tween1();
						
						signal_2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
						signal_2.name = "signal_2";
						signal_2.renderer.material.mainTexture = signal_2_texture;
						signal_2.renderer.material.mainTextureScale = new Vector2(-1, -1);
						signal_2.renderer.material.shader = Shader.Find("Custom/newTransparentDiffuse");
						signal_2.renderer.material.renderQueue = 3;
						signal_2.renderer.material.color = new Color(1, 1, 1, 0);
						signal_2.transform.position = CloudRecoTargetGameObject.transform.position;
						signal_2.transform.localScale = new Vector3(size / 2, size / 2, 0.01f);

						signal_2.transform.parent = tracker_touch_cube.transform;
						signal_2.GetComponent<BoxCollider>().enabled = false;
					}
            }



            // This is cleared even when the branches above were skipped, so a found event during a
            // camera switch still needs a loss before content can be built.
            tracker_is_in_lost = false;

        // Pause other videos
        VideoPlaybackBehaviour currentVideo = CloudRecoTargetGameObject.GetComponentInChildren<VideoPlaybackBehaviour>();
        // Only auto-play videos that can play on a texture are handled. Paused, ready or stopped
        // ones resume from their current position, and a finished one restarts from 0; other
        // states are left alone.
        if (currentVideo != null && currentVideo.AutoPlay)
        {
            if (currentVideo.VideoPlayer.IsPlayableOnTexture())
            {
                VideoPlayerHelper.MediaState state = currentVideo.VideoPlayer.GetStatus();
                if (state == VideoPlayerHelper.MediaState.PAUSED ||
                    state == VideoPlayerHelper.MediaState.READY ||
                    state == VideoPlayerHelper.MediaState.STOPPED)
                {
                    PauseOtherVideos(currentVideo);
                    currentVideo.VideoPlayer.Play(false, currentVideo.VideoPlayer.GetCurrentPosition());
                }
                else if (state == VideoPlayerHelper.MediaState.REACHED_END)
                {
                    PauseOtherVideos(currentVideo);
                    currentVideo.VideoPlayer.Play(false, 0);
                }
            }
        }
		
        // Setting mLostTracking to false stops Update's lost timer.
        mHasBeenFound = true;
        mLostTracking = false;
    }


    private void OnTrackingLost()
    {
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

		// Both branches mark the target lost. Only when Main_Camera_Above is false are the touch
		// cube, its signal children and any parent_cube destroyed.
		if (ps1.Main_Camera_Above)
		{
			MonoBehaviour.print("------------------------2");
			tracker_is_in_lost = true;
		}
		else
		{
			MonoBehaviour.print("------------------------3");
			tracker_is_in_lost = true;
			Destroy(GameObject.Find("tracker_touch_cube"));
			Destroy(GameObject.Find("parent_cube"));
		}
        mLostTracking = true;
        mSecondsSinceLost = 0;
    }


    /// <summary>
    /// Scans the whole scene, so every playing video except the given one is paused, not only those
    /// under this target.
    /// </summary>
    private void PauseOtherVideos(VideoPlaybackBehaviour currentVideo)
    {
        VideoPlaybackBehaviour[] videos = (VideoPlaybackBehaviour[])
                FindObjectsOfType(typeof(VideoPlaybackBehaviour));

        foreach (VideoPlaybackBehaviour video in videos)
        {
            if (video != currentVideo)
            {
                if (video.CurrentState == VideoPlayerHelper.MediaState.PLAYING)
                {
                    video.VideoPlayer.Pause();
                }
            }
        }
    }


    /// <summary>
    /// One cycle is 0.5 s delay and 0.25 s fade for signal_1, then 0.25 s delay and 0.25 s fade for
    /// signal_2, then a 0.5 s wait and a reset to alpha 0: 1.75 s in total. The oncomplete
    /// callbacks are sent to this gameObject by method name, so renaming tween_2 or
    /// after_some_time_do_loop breaks the chain.
    /// </summary>
    void tween1()
    {
		if(signal_1 == null)
		{
			return;
		}
        iTween.FadeTo(signal_1, iTween.Hash("alpha",1,"delay", 0.5f, "time", 0.25f,"easetype",iTween.EaseType.linear, "oncomplete", "tween_2", "oncompletetarget", gameObject));
    }
    void tween_2()
    {
		if(signal_2 == null)
		{
			return;
		}
        iTween.FadeTo(signal_2, iTween.Hash("alpha", 1, "delay", 0.25f, "time", 0.25f, "easetype", iTween.EaseType.linear, "oncomplete", "after_some_time_do_loop", "oncompletetarget", gameObject));
    }
    IEnumerator after_some_time_do_loop()
    {
		// Destroyed objects compare equal to null in Unity, so destroying the touch cube in
		// OnTrackingLost ends the loop. The check repeats after the wait because the loss can
		// happen during it.
		if(signal_1 == null || signal_2 == null)
		{
			yield break;
		}
        yield return new WaitForSeconds(0.5f);
		if(signal_1 == null || signal_2 == null)
		{
			yield break;
		}
        signal_1.renderer.material.color = new Color(1, 1, 1, 0);
        signal_2.renderer.material.color = new Color(1, 1, 1, 0);
        tween1();
    }
    #endregion //PRIVATE_METHODS
}
