/*
 * Draws a full-screen progress and error overlay with Unity's immediate-mode GUI, but only while
 * this component's camera has depth above 9. Callers choose what is shown by calling one of the
 * Show methods. Each method stores a state string, the source to read (a WWW handle, indices into
 * m1.web_obj, counts, or a tween value) and, for most of them, a cancel_id. OnGUI switches on that
 * state every frame and reads progress straight from the stored source. The progress Show methods
 * save intr_1.audio_gui_is_enable and turn it off; the cancel and OK buttons restore it, clear
 * state and lower a camera depth to -10.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	/// <summary>
	/// Layout values in design units, passed through ResizeGUI with "cc", so x and y are offsets
	/// from screen center; w1 is also the distance the filled bar slides across.
	/// </summary>
	public int x1,x2,x3,x4,y1,y2,y3,y4,w1,xx1,xx2,xx3,xx4,xx5,xx6,xx7,xx10,yy1,y_error,x_OK,y_OK;

	public Texture2D LCadr, RCadr, cancel, bg, logo, Syvanix, downloading_text, loading_text, loading_text_2, error_1_no_internet_text, error_2_during_download_text, error_3_during_load_text, error_4_server_not_available, empty_box1, full_box, left_right_mask, percent_texture, slash_texture, obsatia;
	/// <summary>
	/// Indexed directly by download_item_number, and by the percentage loops, which can reach index
	/// 100, so the array needs at least 101 entries.
	/// </summary>
	public Texture2D[] numbers_texture;

	public GUIStyle style1,style2,style3;

	int download_item_number;
	int load_item_number, current_number;
	float percent;

	/// <summary>
	/// Selects the OnGUI branch; null or any unmatched value falls to the default case, which shows
	/// only loading_text.
	/// </summary>
	public string state;
	/// <summary>
	/// Chooses the cancel or OK behaviour on the download and error screens that check it. Only
	/// "main1_id", "trackable_touched_in_first_id" and "data_set_download_id" are matched there;
	/// any other value leaves that screen without a button.
	/// </summary>
	string cancel_id;

	main1 m1;

	/// <summary>
	/// Three indices set by ShowDownloadProgressBar that select the element of m1.web_obj whose
	/// progress is drawn.
	/// </summary>
	int[] index = new int[3];

	/// <summary>
	/// Read every frame while their state is active, then disposed and set to null by the cancel
	/// buttons, which reset state in the same step.
	/// </summary>
	WWW WWW_normal_download, www_standard_multi;

	/// <summary>
	/// Target object for the iTween value tweens started by ShowVirtualLoadProgressBar; it is
	/// created in Start.
	/// </summary>
	GameObject itween_container;
	/// <summary>
	/// Tween value from 0 to 1, written by tweenOnUpdateCallBack and used as the fill fraction in
	/// has_virtual_load.
	/// </summary>
	float x_new;
	/// <summary>
	/// Value of intr_1.audio_gui_is_enable captured by the most recent progress Show call and
	/// written back when a button closes the overlay.
	/// </summary>
	bool prev_audio_gui_is_enable;

	PersistentScript1 ps1;
	Interface_1 intr_1;


	/// <summary>
	/// Looks up intr_1 and ps1, which every Show method and most button paths use, so none of those
	/// should run before Start.
	/// </summary>
	void Start()
	{

		intr_1 = FindObjectOfType(typeof(Interface_1)) as Interface_1;
		ps1 = GameObject.Find ("PersistentObject").GetComponent<PersistentScript1>();

		itween_container = new GameObject("itween_container");

		// With state null, OnGUI draws the default loading text whenever the camera depth is above
		// 9.
		state = null;
	}

    void Update()
    {

    }

    void OnGUI()
    {
		// Visibility depends only on this camera's depth, not on state, so closing paths lower a
		// depth to -10.
		if (camera.depth>9) {
			// Background in raw screen pixels; it is the one rectangle here not passed through
			// ResizeGUI.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), bg);
			switch (state){
			// Progress is read from m1.web_obj at the stored indices. This case ignores cancel_id,
			// so its cancel button always runs the full teardown.
			case "has_download_from_main1":
				
				GUI.DrawTexture (ResizeGUI(new Rect(0,y1,285,34),"cc"), downloading_text);
				GUI.DrawTexture (ResizeGUI(new Rect(0,y2,582,90),"cc"), empty_box1);
				// The filled bar is shifted by the unfilled part. If w1 is 582 and progress is
				// 0.25, x is -436.5, and because "cc" halves x, the bar sits 218.25 design units
				// right of empty_box1. At progress 1, x is 0 and both boxes line up.
				GUI.DrawTexture (ResizeGUI(new Rect(-1*(w1-m1.web_obj[index[0]][index[1]][index[2]].progress*w1),y2,582,90),"cc"), full_box);
				// Both bg strips are drawn after full_box on the same row, so they paint over
				// whatever part of it they overlap.
				GUI.DrawTexture (ResizeGUI(new Rect(x1,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(x2,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(0,y3,582,156),"cc"), Syvanix);
				GUI.DrawTexture (ResizeGUI(new Rect(xx5,yy1,156,106),"cc"), LCadr);
				GUI.DrawTexture (ResizeGUI(new Rect(xx6,yy1,156,106),"cc"), RCadr);
				GUI.DrawTexture (ResizeGUI(new Rect(xx1,yy1,160,110),"cc"), percent_texture);
				// Item total, followed by a slash and, at xx4, the current item number.
				GUI.DrawTexture (ResizeGUI(new Rect(xx2,yy1,160,110),"cc"), numbers_texture[download_item_number]);
				GUI.DrawTexture (ResizeGUI(new Rect(xx3,yy1,160,110),"cc"), slash_texture);
				// Draws the digit at the first index not below current_number, so values of 0 or
				// less show 0 and values above 99 draw nothing.
				for(int i=0;i<100;i++){
					if (current_number <= i) {
						GUI.DrawTexture (ResizeGUI(new Rect(xx4,yy1,160,110),"cc"), numbers_texture[i]);
						break;
					}
				}
				// Picks the first i where progress < (i+1)/100: 0.257 gives 25, 0.999 gives 99,
				// and exactly 1.0 runs on to i = 100.
				for(int i=0;i<101;i++){
					if (m1.web_obj[index[0]][index[1]][index[2]].progress < (i+1f)/100f) {
						GUI.DrawTexture (ResizeGUI(new Rect(xx7,yy1,160,110),"cc"), numbers_texture[i]);
						break;
					}
				}
					
				// Icon is 221 units square and the invisible button is 400 square, both at x xx10
				// and y 0. With "cc" both are centered on the same point, so the hit area extends
				// past the icon on every side.
				GUI.DrawTexture (ResizeGUI(new Rect(xx10,0,221,221),"cc"), cancel);
				if (GUI.Button(ResizeGUI(new Rect(xx10,0,400,400),"cc"), string.Empty, style1)){
					// Teardown order: release the element, clear the ps1 caches and tracker,
					// destroy parent_cube and every main1 object, lower _cam[3], clear
					// Main_Camera_Above, reset state and restore the audio flag.
					m1.web_obj[index[0]][index[1]][index[2]].Dispose();
					m1.web_obj[index[0]][index[1]][index[2]] = null;

					ps1.jsonInRamDic.Clear();
					ps1.main1ContainerInRamDic.Clear();
					ps1.current_name_tracker = null;

					main1 [] m1_array = FindObjectsOfType(typeof(main1)) as main1[];

					Destroy(GameObject.Find ("parent_cube"));

					foreach (main1 item in m1_array) {
						Destroy(item.gameObject);
					}
					GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
					GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
					state=null;
					
					// Restores the flag saved by ShowDownloadProgressBar; the if/else has the same
					// effect as a direct assignment.
					if (prev_audio_gui_is_enable) {
						intr_1.audio_gui_is_enable = true;
					}
					else{
						intr_1.audio_gui_is_enable = false;
					}
				}
				break;
			case "has_standard_multi_download":
				// The label depends on cancel_id, while the bar and digits match the main1 case
				// but read www_standard_multi.
				if (cancel_id == "data_set_download_id") {
					GUI.DrawTexture (ResizeGUI(new Rect(0,y1,451,42),"cc"), loading_text_2);
				}
				else{
					GUI.DrawTexture (ResizeGUI(new Rect(0,y1,285,34),"cc"), downloading_text);
				}
				GUI.DrawTexture (ResizeGUI(new Rect(0,y2,582,90),"cc"), empty_box1);

				GUI.DrawTexture (ResizeGUI(new Rect(-1*(w1-www_standard_multi.progress*w1),y2,582,90),"cc"), full_box);
				GUI.DrawTexture (ResizeGUI(new Rect(x1,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(x2,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(0,y3,582,156),"cc"), Syvanix);
				GUI.DrawTexture (ResizeGUI(new Rect(xx5,yy1,156,106),"cc"), LCadr);
				GUI.DrawTexture (ResizeGUI(new Rect(xx6,yy1,156,106),"cc"), RCadr);
				GUI.DrawTexture (ResizeGUI(new Rect(xx1,yy1,160,110),"cc"), percent_texture);
				GUI.DrawTexture (ResizeGUI(new Rect(xx2,yy1,160,110),"cc"), numbers_texture[download_item_number]);
				GUI.DrawTexture (ResizeGUI(new Rect(xx3,yy1,160,110),"cc"), slash_texture);
				for(int i=0;i<100;i++){
					if (current_number <= i) {
						GUI.DrawTexture (ResizeGUI(new Rect(xx4,yy1,160,110),"cc"), numbers_texture[i]);
						break;
					}
				}
				for(int i=0;i<101;i++){
					if (www_standard_multi.progress < (i+1f)/100f) {
						GUI.DrawTexture (ResizeGUI(new Rect(xx7,yy1,160,110),"cc"), numbers_texture[i]);
						break;
					}
				}
				// The trackable id tears down the scene like the main1 case. The data set id only
				// releases the download, resets intr_1.touched and hides the overlay.
				if (cancel_id == "trackable_touched_in_first_id") {
					GUI.DrawTexture (ResizeGUI(new Rect(xx10,0,221,221),"cc"), cancel);
					if (GUI.Button(ResizeGUI(new Rect(xx10,0,400,400),"cc"), string.Empty, style1)){

						www_standard_multi.Dispose();
						www_standard_multi = null;

						ps1.jsonInRamDic.Clear();
						ps1.main1ContainerInRamDic.Clear();
						ps1.current_name_tracker = null;
						
						main1 [] m1_array = FindObjectsOfType(typeof(main1)) as main1[];
						
						Destroy(GameObject.Find ("parent_cube"));
						
						foreach (main1 item in m1_array) {
							Destroy(item.gameObject);
						}
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
						
						if (prev_audio_gui_is_enable) {
							intr_1.audio_gui_is_enable = true;
						}
						else{
							intr_1.audio_gui_is_enable = false;
						}
					}
				}
				else if (cancel_id == "data_set_download_id") {
					GUI.DrawTexture (ResizeGUI(new Rect(xx10,0,221,221),"cc"), cancel);
					if (GUI.Button(ResizeGUI(new Rect(xx10,0,400,400),"cc"), string.Empty, style1)){
						www_standard_multi.Dispose();
						www_standard_multi = null;

						intr_1.touched = false;
						ps1.Main_Camera_Above = false;
						// Lowers this component's own camera here rather than _cam[3].
						camera.depth = -10;
						state=null;
					}
				}
				break;
			// A single download, so no item counter is drawn, only the percentage.
			case "has_normal_download":
				if (cancel_id == "data_set_download_id") {
					GUI.DrawTexture (ResizeGUI(new Rect(0,y1,451,42),"cc"), loading_text_2);
				}
				else{
					GUI.DrawTexture (ResizeGUI(new Rect(0,y1,285,34),"cc"), downloading_text);
				}
				GUI.DrawTexture (ResizeGUI(new Rect(0,y2,582,90),"cc"), empty_box1);
				
				GUI.DrawTexture (ResizeGUI(new Rect(-1*(w1-WWW_normal_download.progress*w1),y2,582,90),"cc"), full_box);
				GUI.DrawTexture (ResizeGUI(new Rect(x1,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(x2,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(0,y3,582,156),"cc"), Syvanix);
				GUI.DrawTexture (ResizeGUI(new Rect(xx5,yy1,156,106),"cc"), LCadr);
				GUI.DrawTexture (ResizeGUI(new Rect(xx6,yy1,156,106),"cc"), RCadr);
				GUI.DrawTexture (ResizeGUI(new Rect(xx1,yy1,160,110),"cc"), percent_texture);

				// Same percentage lookup as the other cases, reading WWW_normal_download.progress.
				for(int i=0;i<101;i++){
					if (WWW_normal_download.progress < (i+1f)/100f) {
						GUI.DrawTexture (ResizeGUI(new Rect(xx7,yy1,160,110),"cc"), numbers_texture[i]);
						break;
					}
				}
				// Button handling mirrors has_standard_multi_download, but disposes
				// WWW_normal_download.
				if (cancel_id == "trackable_touched_in_first_id") {
					GUI.DrawTexture (ResizeGUI(new Rect(xx10,0,221,221),"cc"), cancel);
					if (GUI.Button(ResizeGUI(new Rect(xx10,0,400,400),"cc"), string.Empty, style1)){
						WWW_normal_download.Dispose();
						WWW_normal_download = null;

						ps1.jsonInRamDic.Clear();
						ps1.main1ContainerInRamDic.Clear();
						ps1.current_name_tracker = null;
						
						main1 [] m1_array = FindObjectsOfType(typeof(main1)) as main1[];
						
						Destroy(GameObject.Find ("parent_cube"));
						
						foreach (main1 item in m1_array) {
							Destroy(item.gameObject);
						}
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
						
						if (prev_audio_gui_is_enable) {
							intr_1.audio_gui_is_enable = true;
						}
						else{
							intr_1.audio_gui_is_enable = false;
						}
					}
				}
				else if (cancel_id == "data_set_download_id") {
					GUI.DrawTexture (ResizeGUI(new Rect(xx10,0,221,221),"cc"), cancel);
					if (GUI.Button(ResizeGUI(new Rect(xx10,0,400,400),"cc"), string.Empty, style1)){
						WWW_normal_download.Dispose();
						WWW_normal_download = null;

						intr_1.touched = false;
						ps1.Main_Camera_Above = false;
						camera.depth = -10;
						state=null;
					}
				}
				break;
			// Fill comes from percent, fixed when ShowLoadProgressBar was called; there are no
			// digits or buttons, so this screen stays until another call changes state.
			case "has_load":
				GUI.DrawTexture (ResizeGUI(new Rect(0,y1,451,42),"cc"), loading_text);
				GUI.DrawTexture (ResizeGUI(new Rect(0,y2,582,90),"cc"), empty_box1);
				GUI.DrawTexture (ResizeGUI(new Rect(-1*(w1-percent*w1),y2,582,90),"cc"), full_box);
				GUI.DrawTexture (ResizeGUI(new Rect(x1,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(x2,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(0,y3,582,156),"cc"), Syvanix);
				break;
			// Fill follows x_new as the tweens advance; with no button, state stays here after the
			// tweens end until another call changes it.
			case "has_virtual_load":
				GUI.DrawTexture (ResizeGUI(new Rect(0,y1,451,42),"cc"), loading_text);
				GUI.DrawTexture (ResizeGUI(new Rect(0,y2,582,90),"cc"), empty_box1);
				GUI.DrawTexture (ResizeGUI(new Rect(-1*(w1-x_new*w1),y2,582,90),"cc"), full_box);
				GUI.DrawTexture (ResizeGUI(new Rect(x1,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(x2,y2,3000,200),"cc"), bg);
				GUI.DrawTexture (ResizeGUI(new Rect(0,y3,582,156),"cc"), Syvanix);
				break;
			// Each error screen shows one image and an invisible OK button at x_OK, y_OK, whose
			// action depends on cancel_id.
			case "has_error_1_no_internet":
				
				GUI.DrawTexture (ResizeGUI(new Rect(0,y_error,828,296),"cc"), error_1_no_internet_text);
				// For main1_id only the camera, flag and state are reset; no download is released
				// and no objects are destroyed.
				if (cancel_id == "main1_id") {
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
					}
					if (prev_audio_gui_is_enable) {
						intr_1.audio_gui_is_enable = true;
					}
					else{
						intr_1.audio_gui_is_enable = false;
					}
				}
				else if (cancel_id == "trackable_touched_in_first_id") {
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
						if (prev_audio_gui_is_enable) {
							intr_1.audio_gui_is_enable = true;
						}
						else{
							intr_1.audio_gui_is_enable = false;
						}
					}
				}
				else if (cancel_id == "data_set_download_id") {
					// The data set path resets intr_1.touched and this component's camera, like
					// its cancel buttons above.
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						intr_1.touched = false;
						ps1.Main_Camera_Above = false;
						camera.depth = -10;
						state=null;
					}
				}
				
				break;
			case "has_error_2_during_download":
				
				GUI.DrawTexture (ResizeGUI(new Rect(0,y_error,828,296),"cc"), error_2_during_download_text);
				
				if (cancel_id == "main1_id") {
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
					}
					if (prev_audio_gui_is_enable) {
						intr_1.audio_gui_is_enable = true;
					}
					else{
						intr_1.audio_gui_is_enable = false;
					}
				}
				else if (cancel_id == "trackable_touched_in_first_id") {
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
						if (prev_audio_gui_is_enable) {
							intr_1.audio_gui_is_enable = true;
						}
						else{
							intr_1.audio_gui_is_enable = false;
						}
					}
				}
				else if (cancel_id == "data_set_download_id") {
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						intr_1.touched = false;
						ps1.Main_Camera_Above = false;
						camera.depth = -10;
						state=null;
					}
				}
				
				break;
			case "has_error_3_during_load":
				
				GUI.DrawTexture (ResizeGUI(new Rect(0,y_error,828,296),"cc"), error_3_during_load_text);
				
				if (cancel_id == "main1_id") {
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
					}
					if (prev_audio_gui_is_enable) {
						intr_1.audio_gui_is_enable = true;
					}
					else{
						intr_1.audio_gui_is_enable = false;
					}
				}
				else if (cancel_id == "trackable_touched_in_first_id") {
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
						if (prev_audio_gui_is_enable) {
							intr_1.audio_gui_is_enable = true;
						}
						else{
							intr_1.audio_gui_is_enable = false;
						}
					}
				}
				else if (cancel_id == "data_set_download_id") {
					if (GUI.Button(ResizeGUI(new Rect(x_OK,y_OK,120,60),"cc"), string.Empty, style1)){
						intr_1.touched = false;
						ps1.Main_Camera_Above = false;
						camera.depth = -10;
						state=null;
					}
				}
				
				break;
			case "has_error_4_server_not_available":
				
				// This error uses fixed design coordinates and a 155 by 55 button instead of
				// y_error, x_OK and y_OK.
				GUI.DrawTexture (ResizeGUI(new Rect(0,-260,753,193),"cc"), error_4_server_not_available);
				
				if (cancel_id == "main1_id") {
					if (GUI.Button(ResizeGUI(new Rect(520,-390,155,55),"cc"), string.Empty, style1)){
						
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
					}
					if (prev_audio_gui_is_enable) {
						intr_1.audio_gui_is_enable = true;
					}
					else{
						intr_1.audio_gui_is_enable = false;
					}
				}
				else if (cancel_id == "trackable_touched_in_first_id") {
					if (GUI.Button(ResizeGUI(new Rect(520,-390,155,55),"cc"), string.Empty, style1)){
						GameObject.Find("CameraContainer").GetComponent<CameraContainer>()._cam[3].depth = -10;
						GameObject.Find("PersistentObject").GetComponent<PersistentScript1>().Main_Camera_Above = false;
						state=null;
						if (prev_audio_gui_is_enable) {
							intr_1.audio_gui_is_enable = true;
						}
						else{
							intr_1.audio_gui_is_enable = false;
						}
					}
				}
				else if (cancel_id == "data_set_download_id") {
					if (GUI.Button(ResizeGUI(new Rect(520,-390,155,55),"cc"), string.Empty, style1)){
						intr_1.touched = false;
						ps1.Main_Camera_Above = false;
						camera.depth = -10;
						state=null;
					}
				}
				
				break;
			default:
				// Reached while state is null, for example before any Show call.
				GUI.DrawTexture (ResizeGUI(new Rect(0,y1,451,42),"cc"), loading_text);
				break;
			}
			// Logo drawn last, over everything, at the full 2560 by 1600 design size. On a
			// 1920x1080 landscape screen it becomes 1728 by 1080 at left 96, top 0.
			GUI.DrawTexture (ResizeGUI(new Rect(0,0,2560,1600),"cc"), logo);

		
			
		}

	}

	/// <summary>
	/// Error Show methods set only cancel_id and state and save no audio flag, so their OK paths
	/// restore whatever the last progress Show call stored.
	/// </summary>
	public void ShowErrore1(string _cancel_id)
	{
		cancel_id = _cancel_id;
		state = "has_error_1_no_internet";
	
	}
	
	public void ShowErrore2(string _cancel_id)
	{	
		cancel_id = _cancel_id;
		state = "has_error_2_during_download";
	}

	public void ShowErrore3(string _cancel_id)
	{	
		cancel_id = _cancel_id;
		state = "has_error_3_during_load";
	}

	public void ShowErrore4(string _cancel_id)
	{	
		cancel_id = _cancel_id;
		state = "has_error_4_server_not_available";
	}

        /// <summary>
        /// Sets no cancel_id because its case ignores it; _m1 and its web_obj element at [i][j][k]
        /// are read every frame while this state is active.
        /// </summary>
        public void ShowDownloadProgressBar(main1 _m1, int i, int j, int k, int download_num = 0, int current_num = 0)
	{
		index[0] = i;
		index[1] = j;
		index[2] = k;

		download_item_number = download_num;
		current_number = current_num;
		m1 = _m1;
		state = "has_download_from_main1";

		// A second progress Show call before closing stores false here, since the first call
		// already turned the flag off.
		prev_audio_gui_is_enable = intr_1.audio_gui_is_enable;
		intr_1.audio_gui_is_enable = false;
	}

	/// <summary>
	/// download_num indexes numbers_texture directly; current_num is shown through the loop in
	/// OnGUI.
	/// </summary>
	public void ShowStandardMultiDownloadProgressBar(WWW _www, int download_num, int current_num, string _cancel_id)
	{
		download_item_number = download_num;
		current_number = current_num;
		www_standard_multi = _www;

		cancel_id = _cancel_id;
		state = "has_standard_multi_download";

		prev_audio_gui_is_enable = intr_1.audio_gui_is_enable;
		intr_1.audio_gui_is_enable = false;
	}

	/// <summary>
	/// Stores the handle whose progress drives both the bar and the percentage digits.
	/// </summary>
	public void ShowNormalDownloadProgressBar(WWW www, string _cancel_id)
	{
		WWW_normal_download = www;

		cancel_id = _cancel_id;
		state = "has_normal_download";

		prev_audio_gui_is_enable = intr_1.audio_gui_is_enable;
		intr_1.audio_gui_is_enable = false;
	}

	/// <summary>
	/// Example: load_num 4 and current_num 3 give 0.75. Results above 1 are clamped to 1, but
	/// values below 0 are not. With load_num 0, a positive count gives +Infinity, which is clamped
	/// to 1, while 0/0 gives NaN, which fails the comparison and stays NaN.
	/// </summary>
	public void ShowLoadProgressBar(int load_num, int current_num)
	{
		load_item_number = load_num;
		current_number = current_num;
		percent = (float)current_number / load_item_number;
		if (percent >= 1) {
			percent = 1;
		}
		state = "has_load";

		prev_audio_gui_is_enable = intr_1.audio_gui_is_enable;
		intr_1.audio_gui_is_enable = false;
	}

	/// <summary>
	/// Two tweens on itween_container: 0 to 0.5 over time/2, then after a delay of 3·time/4, 0.5 to
	/// 1 over time/4. For time 4, the bar fills to half in 2 s, holds until 3 s and is full at 4 s.
	/// </summary>
	public void ShowVirtualLoadProgressBar(float time)
	{
		iTween.ValueTo(itween_container, iTween.Hash(
				"from", 0,
				"to", 0.5f,
				"time", time/2,
				"onupdatetarget", gameObject,
				"onupdate", "tweenOnUpdateCallBack",
				"easetype", iTween.EaseType.easeOutQuad
		));
		iTween.ValueTo(itween_container, iTween.Hash(
			"delay", time/2+time/4,
			"from", 0.5f,
			"to", 1,
			"time", time/4,
			"onupdatetarget", gameObject,
			"onupdate", "tweenOnUpdateCallBack",
			"easetype", iTween.EaseType.easeOutQuad
	));
		state = "has_virtual_load";
		
		prev_audio_gui_is_enable = intr_1.audio_gui_is_enable;
		intr_1.audio_gui_is_enable = false;
	}

	/// <summary>
	/// iTween calls this by the name given in "onupdate", so renaming it requires changing that
	/// string too.
	/// </summary>
	void tweenOnUpdateCallBack( float newValue ){
		x_new = newValue;
	}

	/// <summary>
	/// The scale is Screen.width/2560 in portrait and Screen.height/1600 in landscape. One factor
	/// applies to x, y, w and h, so proportions hold. On a 1080x1920 screen the factor is 0.421875,
	/// so a 582 by 90 rect becomes about 245.5 by 38 pixels.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect,string _type){//c=center,t=top,b=button,l=left,r=right,f=free
		float w,h,x,y;
		Rect new_rect_zero = new Rect(0,0,0,0);
		if (Screen.width <= Screen.height) {
			w = Screen.width*_rect.width/2560 ;
			h = Screen.width*_rect.height/2560;
			x = Screen.width*_rect.x/2560;
			y = Screen.width*_rect.y/2560;
		}
		else{
			w = Screen.height*_rect.width/1600;
			h = Screen.height*_rect.height/1600;
			x = Screen.height*_rect.x/1600;
			y = Screen.height*_rect.y/1600;
		}
		/****************	Left	***************/
		if (_type == "lt" || _type == "tl") {		//left-top
			new_rect_zero = new Rect (0 + x, 0 + y, w, h);
		} else if (_type == "lb" || _type == "bl") {	//left-bottom
			new_rect_zero = new Rect (0 + x, Screen.height - y - h, w, h);
		}
		/****************	Right	***************/
		else if (_type == "rt" || _type == "tr") {	//right-top
			new_rect_zero = new Rect (Screen.width - x - w, 0 + y, w, h);
		} else if (_type == "rb" || _type == "br") {	//right-bottom
			new_rect_zero = new Rect (Screen.width - x - w, Screen.height - y - h, w, h);
		}
		/****************	Center	***************/
		else if (_type == "cb" || _type == "bc") {	//center-bottom
			new_rect_zero = new Rect (Screen.width / 2 - x / 2 - w / 2, Screen.height - y - h, w, h);
		} else if (_type == "cc") {	//center-center
			// Positive x moves the rect left and positive y moves it up, each by half its scaled
			// value, so a rect at 0,0 is exactly centered.
			new_rect_zero = new Rect (Screen.width / 2 - x / 2 - w / 2, Screen.height / 2 - y / 2 - h / 2, w, h);
		} else if (_type == "ct" || _type == "tc") {	//center-top
			new_rect_zero = new Rect (Screen.width / 2 - x / 2 - w / 2, 0 + y, w, h);
		} else if (_type == "lc" || _type == "cl") {	//center-left
			new_rect_zero = new Rect (0 + x, Screen.height / 2 - y / 2 - h / 2, w, h);
		} else if (_type == "rc" || _type == "cr") {	//center-rigth
			new_rect_zero = new Rect (Screen.width - x - w, Screen.height / 2 - y / 2 - h / 2, w, h);
		} else if (_type == "free") {		//free
			new_rect_zero = new Rect (x, y, w, h);
		}
		
		// An unmatched _type returns a zero-size rect at the origin, so anything drawn with it is
		// invisible.
		return new_rect_zero;
	}

	
}
