using UnityEngine;
using System.Collections;

/// <summary>
/// On the touch overlay that ContentManager puts on a found page. A tap on it makes the page
/// current, fetches the page's content JSON with the progress screen, keeps it in
/// PersistentScript1.jsonInRamDic and has "Main1_Container_<name>" (main1) build the content.
/// </summary>
public class TrackerTouchedInFirst : MonoBehaviour
{
	public string tracker_name;
	public GameObject trackable_gmo;

	PersistentScript1 ps1;
	ProgressBar progress_bar;
	WWW www_json;

	void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickObject == gameObject) {
			ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
			progress_bar = GameObject.Find("Main_Camera").GetComponent<ProgressBar>();
			// A progress or error screen is up: the tap belongs to it.
			if (ps1.Main_Camera_Above) {
				return;
			}
			StartCoroutine(LoadContent());
		}
	}

	IEnumerator LoadContent()
	{
		ps1.current_name_tracker = tracker_name;
		GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = 10;
		ps1.Main_Camera_Above = true;
		// The screen's buttons come up a frame later, so this tap does not also press them.
		yield return null;

		GameObject main1_container = GameObject.Find("Main1_Container_" + tracker_name);

		// The page is still held in memory: build it again from there.
		if (main1_container != null && ps1.main1ContainerInRamDic.ContainsKey(tracker_name)) {
			main1_container.GetComponent<main1>().trackable_gmo = trackable_gmo;
			main1_container.GetComponent<main1>().Befor_creat_elements_And_creat_elements(true);
			yield break;
		}

		if (!ps1.jsonInRamDic.ContainsKey(tracker_name)) {
			www_json = new WWW("http://ar.magazine.example/asset/json_data/" + "YOUR_ACCESS_TOKEN__" + tracker_name + ".php");
			progress_bar.ShowNormalDownloadProgressBar(www_json, "trackable_touched_in_first_id");
			yield return www_json;

			// The progress screen's cancel clears the current page.
			if (ps1.current_name_tracker != tracker_name) {
				yield break;
			}
			if (www_json.error != null) {
				print("TrackerTouchedInFirst: content of " + tracker_name + " not loaded: " + www_json.error);
				ps1.current_name_tracker = null;
				progress_bar.ShowErrore1("trackable_touched_in_first_id");
				yield break;
			}
			ps1.jsonInRamDic[tracker_name] = www_json.text;
		}

		if (main1_container == null) {
			main1_container = new GameObject("Main1_Container_" + tracker_name);
			main1_container.AddComponent<main1>();
		}
		ps1.main1ContainerInRamDic[tracker_name] = true;

		main1 m1 = main1_container.GetComponent<main1>();
		m1.tracker_name = tracker_name;
		m1.trackable_gmo = trackable_gmo;
		m1.Befor_creat_elements_And_creat_elements(false);
	}
}
