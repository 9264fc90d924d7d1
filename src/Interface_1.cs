/*
 * Draws the on-screen GUI over an AR camera view and runs the dataset download flow behind it.
 * Start reads or creates a two-line settings file in persistent storage: a cache size, which is
 * multiplied by 1024 into main1.Max_Cache_Size, and a first-run flag. It then probes the server
 * and starts an 8-second timer that hides the help hints. Each OnGUI pass draws, in order, the
 * connectivity icon and the pop-up named by ps1.popUpState, the main buttons, the first-run intro
 * and the settings page, each placed through ResizeGUI from a 2560x1600 design canvas.
 * DownloadNewMainAndPatternDataSet and the EasyTouch handlers work on state shared with ps1
 * (_gui_state, popUpState, layer lists, Main_Camera_Above).
 */
using UnityEngine;
using System.Runtime.InteropServices;

using System.IO;
using System.Collections;
using System.Collections.Generic;
using PersianRenderer;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;


public class Interface_1 : MonoBehaviour
{
	/// <summary>
	/// Fallback when Screen.dpi reports 0, and the divisor in GetScale, so a 101 dpi screen gets
	/// scale 1 and a 202 dpi screen gets scale 2.
	/// </summary>
	private const float DEFAULT_DPI = 101.0f;
	
	public int xx = 0;
	public int yy = 0;
	
	public	Texture2D menu_open;
	public	Texture2D menu_close;
	public	Texture2D menu_close2;

	public	Texture2D text;
	public	Texture2D setting_open;

	public	Texture2D archive;
	
	public	Texture2D setting;
	

	
	public	Texture2D rozname;
	public	Texture2D syvanix2;
	public	Texture2D syvanix67;
	public	Texture2D gorohemajalat;
	public	Texture2D danestaniha;
	public	Texture2D bistochar;
	public	Texture2D dastan;
	public	Texture2D javan;
	public	Texture2D sarnakh;
	public	Texture2D bacheha;
	public	Texture2D sarzamin;
	public	Texture2D tamashagar;
	public	Texture2D docharkhe;
	public	Texture2D zamaem;
	
	public	Texture2D intro;
	public	Texture2D background;
	
	public	Texture2D in_tracker_lost_help_1;
	public	Texture2D in_tracker_lost_help_2;
	public	Texture2D syvanix_always_on_logo;
	// First Page ini
	public	Texture2D focus_BTN;
	public	Texture2D focus_Help;
	// Setting Page ini
	public	Texture2D Setting_BTN;
	public	Texture2D Setting_Help;
	public	Texture2D Setting_text;
	public	Texture2D Setting_back_BTN;
	public	Texture2D Setting_evlarix_logo;
	public	Texture2D close;
	
	/// <summary>
	/// Switches OnGUI between the main overlay and the settings page.
	/// </summary>
	bool show_setting_page = false;
	/// <summary>
	/// Cleared 8 seconds after each diactiveFocusHelp start; hides the focus and settings hint
	/// textures.
	/// </summary>
	bool show_focus_help   = true;
	/// <summary>
	/// Cleared while any pop-up is drawn, so the tracker-lost hint does not overlap it.
	/// </summary>
	bool show_tracker_lost_help = true;

	bool is_rozname_on     = true;
	bool is_syvanix2_on  = false;
	bool is_syvanix67_on = false;
	bool is_gorohemajalat_on = false;
	bool is_danestaniha_on = false;
	bool is_24_on          = false;
	bool is_dastan_on      = false;
	bool is_javan_on       = false;
	bool is_sarnakh_on     = false;
	bool is_bacheha_on     = false;
	bool is_sarzamin_on    = false;
	bool is_tamashagar_on  = false;
	bool is_zamaem_on      = false;
	bool is_docharkhe_on   = false;
	
	public GUIStyle style3;
	public GUIStyle style5;
	public GUIStyle style4;
	public GUISkin mySkin; 
	public GUISkin mySkin2; 
	/// <summary>
	/// renderStr1 is the cache size text shown and edited in the settings TextArea; cach_size_text
	/// receives its parsed value.
	/// </summary>
	string renderStr = string.Empty;
	string renderStr1 = string.Empty;
	int cach_size_text = 0;

	public GameObject cube;
	int menu_open_width = -650;
	int menu_close_width = 0;
	int setting_open_width = -650;
	
	
	//Scrollable thing to adding magzine
	public GUISkin minetia_style;
	/// <summary>
	/// Set in Start to Screen.height*80/800, so a 1600 px tall screen gives 160; multiplies each
	/// touch delta in On_TouchDown.
	/// </summary>
	float scroll_gain;
	/// <summary>
	/// Moved by On_TouchDown; a step is taken only while the value is still inside
	/// scroll_begin..scroll_end.
	/// </summary>
	public int scroll_move = -60;
	public int scroll_begin = -60;
	public int scroll_end = 200;
	private bool newPivot;
	private Vector3 deltaPosition;

	NumberMode numbermode = default(NumberMode);
	
	Vector2 LogicScroll = new Vector2(); 
	Vector2 renderScroll = new Vector2();

	public GUIStyle font_style;
	public GUIStyle hiddenButtonStyle;

	public Texture2D newDataSetAvailable;
	public Texture2D NoInternetNoOfflineData;
	public Texture2D OfflineMode;
	public Texture2D internetAccessIcon;
	public Texture2D internetAccessText;
	/// <summary>
	/// False after a failed connectivity check; OnGUI then draws the icon and a retry button.
	/// </summary>
	bool internetAccess = true;

	/// <summary>
	/// Reset to false in Start; OnGUI draws the icon and pop-ups only while it is false.
	/// </summary>
	bool DataSetIsCloud = false;
	PersistentScript1 ps1;
	string DataSetDownloadServerIP;
	string serverURL;

	/// <summary>
	/// Request handles reused for every XML/DAT pair in DownloadNewMainAndPatternDataSet.
	/// </summary>
	WWW wwwDataSetDat;
	WWW wwwDataSetXML;
	WWW www_archive_dataset;
	WWW www_archive_pattern_dataset;
	public bool touched = false;

	string RootFolderPath;
	string CacheFolderPath;
	
	string[] array_Of_String = new string[]{"persian_name", "version", "id"};
	string[] array_Of_String2 = new string[]{"persian_name", "version", "id"};
	
	public	List< List<string> > layer = new List< List<string> >();
	public	List< List<string> > layer2 = new List< List<string> >();
	bool archive_touched = false;
	/// <summary>
	/// Keeps the connectivity text visible for 5 seconds after a failed check.
	/// </summary>
	bool int_acc_notif = false;
	/// <summary>
	/// Read from the second line of the settings file; while true, OnGUI draws the intro screen
	/// over everything before it.
	/// </summary>
	bool is_first_run = true;
	public string active_logo;
	bool _topTextActive = false;


	WWW www_pattern_dataset_xml;
	/// <summary>
	/// Header requests for main datasets, sized min(layer_size, dayLimit).
	/// </summary>
	WWW [] www_main_dataset_xml;

	/// <summary>
	/// While true, the settings button and its hint are not drawn.
	/// </summary>
	public bool audio_gui_is_enable = false;

	public static string logicStr = string.Empty;





	void Start () {
		
		// Scales touch scrolling to screen height.
		scroll_gain = Screen.height * 80f / 800f;
		DataSetIsCloud = false;
		// Requires an object named PersistentObject carrying PersistentScript1; the connectivity
		// check and OnGUI read ps1 on every pass.
		ps1 =  GameObject.Find ("PersistentObject").GetComponent<PersistentScript1> ();
		
		
		RootFolderPath = Application.persistentDataPath;
		// Downloaded datasets are written here as id_version.xml and id_version.dat.
		CacheFolderPath = Path.Combine (RootFolderPath, "CacheJasonContent");
		
		DataSetDownloadServerIP = "ar-content.example";
		serverURL =  "http://"+ DataSetDownloadServerIP + "/asset/dataset/";
		active_logo = "rozname";
		if(System.IO.File.Exists(Application.persistentDataPath +  "/ARCLoudData.txt")){
			string[] readText = System.IO.File.ReadAllLines(Application.persistentDataPath +  "/ARCLoudData.txt");
			
			for (int i=0 ; i< readText.Length ; i++) {
				
				if(i == 0){ // cach size settings cahr
					
					// TryParse writes straight into Max_Cache_Size. The raw value is shown in the
					// settings field, then scaled, e.g. "300" becomes 307200.
					if(int.TryParse(readText[i], out main1.Max_Cache_Size)){
						UnityEngine.MonoBehaviour.print("####### int.TryParse(readText, main1.Max_Cache_Size) returns true and main1.Max_Cache_Size: "+ main1.Max_Cache_Size);
						renderStr1 = main1.Max_Cache_Size.ToString();
						main1.Max_Cache_Size = main1.Max_Cache_Size * 1024;
						
					}else{
						// An unparsable size falls back to 300, the same value written on first
						// launch.
						main1.Max_Cache_Size = 307200;
						renderStr1 = 300.ToString();
						UnityEngine.MonoBehaviour.print("## int.TryParse(readText, main1.Max_Cache_Size) returns false and main1.Max_Cache_Size: "+ main1.Max_Cache_Size);
					}
					
				}else if(i == 1){//for HelpPAge
					if(bool.TryParse(readText[i] , out is_first_run)){
						UnityEngine.MonoBehaviour.print("####### bool.TryParse(readText, is_first_run) returns true and is_first_run: !"+ is_first_run);
						
					}else{
						// An unparsable flag counts as a first run, so the intro is shown.
						is_first_run = true;
						UnityEngine.MonoBehaviour.print("## bool.TryParse(readText, is_first_run) returns false! and is_first_run: "+ is_first_run);
					}
					
				}
				
			}
			
		}else{
			// First launch writes the defaults 300 and true, so later starts take the parse path.
			UnityEngine.MonoBehaviour.print("## creat ARCLoudData.txt in first run only");
			System.IO.FileStream createCache = new System.IO.FileStream(Application.persistentDataPath + "/ARCLoudData.txt", System.IO.FileMode.Create);
			System.IO.StreamWriter rnew = new System.IO.StreamWriter(createCache);
			rnew.WriteLine("300");
			rnew.WriteLine("true");
			rnew.Close();
			
			main1.Max_Cache_Size = 307200;
			renderStr1 = 300.ToString();
		}


		StartCoroutine( diactiveFocusHelp());

		// Must come after ps1 is set, because the request URL uses
		// ps1.magazineIDNumbers[ps1.currentMagazine].
		StartCoroutine(CheckInternetAccess());

		audio_gui_is_enable = false;
	}





	/// <summary>
	/// Works in two phases. First it fetches the XML header of the first pattern dataset (when
	/// layer2 is non-empty) and of up to dayLimit main datasets; any error there skips the
	/// downloads. It then downloads XML/DAT pairs into the cache, records each one in ps1 and
	/// activates them all, but only if no request failed.
	/// </summary>
	public System.Collections.IEnumerator DownloadNewMainAndPatternDataSet(){

		bool ther_is_error = false;
		bool ther_is_error_2 = false;


		// Raises this camera above the scene while downloading; it is lowered only on full
		// success.
		ps1.Main_Camera_Above = true;
		camera.depth = 10;

		// first go for Pattern, then for main
		
		//first pattern dataset 
		if (ps1.layer_size2 > 0) {	
			// Rows are read as [0] name, [1] version, [2] id; only the first pattern row is used.
			www_pattern_dataset_xml = new WWW(serverURL  + ps1.layer2[0][2] +".xml");

			yield return www_pattern_dataset_xml;
		
			// An error here does not stop the loop; the main headers are still fetched, but
			// nothing is downloaded afterwards.
			if(www_pattern_dataset_xml.error != null ){

				// we have download problem
				ther_is_error = true;
				GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
				UnityEngine.MonoBehaviour.print("# ERROR : we have error, www_pattern_dataset_xml.error: " + www_pattern_dataset_xml.error);
			}
		}
		

		//second main dataset 
		if (ps1.layer_size < ps1.dayLimit) {
			// Takes the smaller count, e.g. layer_size 10 with dayLimit 7 gives 7 requests, taken
			// from the first rows of ps1.layer.
			www_main_dataset_xml = new WWW [ps1.layer_size];
		}
		else{
			www_main_dataset_xml = new WWW[ps1.dayLimit];
		}

		for(int i = 0; i< www_main_dataset_xml.Length ; i++){
						
			www_main_dataset_xml[i] = new WWW(serverURL + ps1.layer[i][2] + ".xml");
			
			// Headers are fetched one after another, not in parallel.
			yield return www_main_dataset_xml[i];
			
			if(www_main_dataset_xml[i].error != null){
				// we have download problem
				ther_is_error = true;
				
				GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
				
				UnityEngine.MonoBehaviour.print("# ERROR : we have error, www_main_dataset_xml["+ i +"].error: " + www_main_dataset_xml[i].error);
			}
			
		}




		// Ready To Download archive dataset
			if(!ther_is_error){

					int trackableNumber = 0;
					int mainDataSetDownloadNumber = 0;
					// check the numbers of trackable
					trackableNumber = 0;
					if (ps1.layer_size2 > 0) {
						string[] s2 = www_pattern_dataset_xml.text.Split("<".ToCharArray());
						// Splitting on '<' gives one more piece than there are '<' characters, so
						// this counts '<' characters minus 5. For example, 8 '<' give 9 pieces,
						// which counts as 3 trackables.
						trackableNumber = s2.Length - 6;
					}

					for(int i = 0; i< www_main_dataset_xml.Length ; i++){
						string[] s1 = www_main_dataset_xml[i].text.Split("<".ToCharArray());
						// The running total includes the pattern count. With a limit of 100, a
						// pattern of 20 and main datasets of 50, 40 and 30, the totals are 70, 110
						// and 140, so only 1 main dataset is counted.
						trackableNumber +=  s1.Length - 6;
						if(trackableNumber <= ps1.trackableNumberLimit ){
							// Only the first mainDataSetDownloadNumber rows of ps1.layer are
							// downloaded below.
							mainDataSetDownloadNumber ++;							
						}
					}

					UnityEngine.MonoBehaviour.print("trackableNumber in this scene: " + trackableNumber);



					//Download Multi Pattern (none when the pattern list is empty)
					if (ps1.layer_size2 > 0) {
					UnityEngine.MonoBehaviour.print("Pattern DataSet Downloading ...");


					wwwDataSetXML = new WWW(serverURL  + ps1.layer2[0][2] + ".xml");
					wwwDataSetDat = new WWW(serverURL  + ps1.layer2[0][2] + ".dat");

					// The bar has mainDataSetDownloadNumber+1 steps; the pattern is step 1 and
					// main dataset i is step i+2.
					GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat , (mainDataSetDownloadNumber + 1) ,(1) ,"data_set_download_id");

					// Both requests start when constructed, so they run together; the yields only
					// wait for completion.
					yield return wwwDataSetXML;
					yield return wwwDataSetDat;
					

					if(wwwDataSetDat.error == null && wwwDataSetXML.error == null) {

						// Pattern datasets are added to DataSetID and DataSetVersion but not to
						// PersianName, unlike main datasets.
						System.IO.File.WriteAllBytes(Path.Combine(CacheFolderPath , ps1.layer2[0][2] +"_"+ ps1.layer2[0][1] +".xml"), wwwDataSetXML.bytes);
						System.IO.File.WriteAllBytes(Path.Combine(CacheFolderPath , ps1.layer2[0][2] +"_"+ ps1.layer2[0][1] +".dat"), wwwDataSetDat.bytes);

						ps1.DataSetID.Add( ps1.layer2[0][2] );
						ps1.DataSetVersion.Add( ps1.layer2[0][1] );
						
					}else{
						ther_is_error_2 = true;
						GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
						UnityEngine.MonoBehaviour.print("# ERROR : we have error, wwwDataSetDat.error: " + wwwDataSetDat.error + " , wwwDataSetXML.error: " + wwwDataSetXML.error );
					}
					}






					//Download Multi DataSet
					for(int i = 0 ; i<mainDataSetDownloadNumber ; i++){
						
						UnityEngine.MonoBehaviour.print("Main DataSet["+ i +"] Downloading ...");
						wwwDataSetXML = new WWW(serverURL  + ps1.layer[i][2] + ".xml");
						wwwDataSetDat = new WWW(serverURL  + ps1.layer[i][2] + ".dat");
						
						GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar( wwwDataSetDat , (mainDataSetDownloadNumber + 1) ,(1+i+1) ,"data_set_download_id" );
						
						yield return wwwDataSetXML;
						yield return wwwDataSetDat;
						
						
						if(wwwDataSetDat.error == null && wwwDataSetXML.error == null) {
							
							
							
							// Cache file names join id and version, so a new version gets its own
							// files next to older ones.
							System.IO.File.WriteAllBytes(Path.Combine(CacheFolderPath , ps1.layer[i][2] +"_"+ ps1.layer[i][1] +".xml"), wwwDataSetXML.bytes);
							System.IO.File.WriteAllBytes(Path.Combine(CacheFolderPath , ps1.layer[i][2] +"_"+ ps1.layer[i][1] +".dat"), wwwDataSetDat.bytes);
							
							ps1.DataSetID.Add( ps1.layer[i][2] );
							ps1.DataSetVersion.Add( ps1.layer[i][1] );
							ps1.PersianName.Add( ps1.layer[i][0] );
							
						}else{
							ther_is_error_2 = true ;
							GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
							UnityEngine.MonoBehaviour.print("# ERROR : we have error, wwwDataSetDat.error === ps1.layer["+ i +"]: " + wwwDataSetDat.error + " , wwwDataSetXML.error:  === ps1.layer["+ i +"]: " +  wwwDataSetXML.error);
						}

					}
		}else{
			// A header error also blocks activation below.
			ther_is_error_2 = true ;
		}
		
		
		// On any failure, activation is skipped and Main_Camera_Above stays true with the camera
		// left at depth 10.
		if (!ther_is_error_2){
			UnityEngine.MonoBehaviour.print("ActiveAllNewDataSet After Downloading");
			FindObjectOfType<LoadDataSet>().ActiveAllNewDataSet();
			
			ps1.Main_Camera_Above = false;
			camera.depth = -10;
		}
		
		// Runs on every outcome, returning OnGUI to the main overlay and re-arming the touched
		// guard.
		ps1._gui_state = "interface_1";
		touched = false;
		
	}







	/// <summary>
	/// Sends a single GET. Success hides the icon. Failure shows the icon and a 5-second notice,
	/// and clears touched so the retry button can fire again.
	/// </summary>
	System.Collections.IEnumerator CheckInternetAccess(){
		WWW www_net_check = new WWW ("http://ar-content.example/asset/json_data/YOUR_CONTENT_KEY__" + ps1.magazineIDNumbers[ps1.currentMagazine] + "__0.php");
		
		yield return www_net_check;
		if (www_net_check.error == null) {
			DisableInternetAccessIcon ();
			
		} else {
			this.EnableInternetAccessIcon();
			touched = false;
		}
	}




	private static float GetDPI()
	{
		// Screen.dpi reads 0 when the platform cannot report it.
		return Screen.dpi == 0 ? (DEFAULT_DPI) : Screen.dpi;
	}
	
	//Use this to scale the GUI elements
	//Computes the scale factor as DPI/default DPI (which is 101)
	private static float GetScale()
	{
		return GetDPI() / DEFAULT_DPI;
	}

	
	void Awake()
	{
		
		// At 303 dpi the scale is 3, giving font sizes 30 and 60.
		style3.fontSize  = (int)(10 * GetScale());
		style5.fontSize  = (int)(20 * GetScale());

	}
	
	void MenuOpenWidth(int newValue){
		
		menu_open_width = newValue;
	}

	void SettingOpenWidth(int newValue){
		setting_open_width = newValue;
	}

	
	void MenuCloseWidth(int newValue){
		
		menu_close_width = newValue;
	}
	/// <summary>
	/// Each handler added here is removed in both OnDisable and OnDestroy; removing a handler that
	/// is not subscribed does nothing.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_TouchDown += On_TouchDown;

		EasyTouch.On_Cancel += On_Cancel;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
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
		
		
		
		EasyTouch.On_Cancel -= On_Cancel;
		EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
		EasyTouch.On_TouchDown -= On_TouchDown;
	}
	
	/// <summary>
	/// Marks that the next single-finger touch starts a new drag.
	/// </summary>
	void On_Cancel2Fingers( Gesture gesture ){
		if (gesture.touchCount > 0) {
			newPivot = true;
		}
	}
	
	void On_Cancel( Gesture gesture ){
		if (gesture.touchCount > 0) {
			newPivot = true;
		}
	}


	
	/// <summary>
	/// Only single-finger touches scroll. The pivot offset is overwritten at once by the frame
	/// delta times scroll_gain. Upward movement lowers scroll_move while it is above scroll_begin;
	/// downward movement raises it while it is below scroll_end. The check comes before the step,
	/// so one step can overshoot a bound. For example, deltaTime 0.02, gain 160 and a delta y of 10
	/// give 32, so 0 becomes -32. The int cast drops any step under 1.
	/// </summary>
	void On_TouchDown( Gesture gesture ){
		if (gesture.touchCount == 1) {
			Vector3 Pos = gesture.GetTouchToWordlPoint(1, false);
			if (newPivot) {
				deltaPosition = Pos - transform.position;
				newPivot = false;
			}
			
			deltaPosition = Time.deltaTime * gesture.deltaPosition*scroll_gain;
			
			if(deltaPosition.y>0){
				if (scroll_move > scroll_begin)
				{
					scroll_move = scroll_move - (int)deltaPosition.y;
				}
			}
			if(deltaPosition.y<0){
				
				if (scroll_move < scroll_end)
				{
					scroll_move = scroll_move - (int)deltaPosition.y;
				}
			}
			
			
		}
		
		
		
	}
	
	void ScrollMove(int newValue){
		
		scroll_move = newValue;
	}
	
	
	/// <summary>
	/// The sections draw in sequence, so later ones (intro, settings) cover earlier ones. The icon
	/// and pop-ups appear only while ps1._gui_state is "interface_1".
	/// </summary>
	void OnGUI () {
		
		
		

		if (!DataSetIsCloud && ps1._gui_state == "interface_1") {
				
				if(!internetAccess){
					if(int_acc_notif){
						GUI.DrawTexture(ResizeGUI(new Rect(192 , 194 , 400 , 300) , "lt"),internetAccessText);
					}
					GUI.DrawTexture(ResizeGUI(new Rect(90 , 90 , 221 , 221) , "lt"),internetAccessIcon);
					// touched blocks a second check while one is in flight; only a failed check
					// clears it.
					if (GUI.Button (ResizeGUI (new Rect (50, 50, 300, 300),"lt"),string.Empty , hiddenButtonStyle)) {
						if(!touched){
							this.touched = true;
							StartCoroutine(CheckInternetAccess());
						}
					}
				}
				
				
				// popUpState is set through ShowPopUP or directly on ps1; any other value draws
				// nothing.
				switch(ps1.popUpState) {
				case "newDataSetAvailable":{
					this.show_tracker_lost_help = false; 
					GUI.DrawTexture(ResizeGUI(new Rect(0 , 0 , 828 , 245) , "cc"),newDataSetAvailable);
					// Under "cc" a positive x shifts left and a negative y shifts down, so this
					// button sits at the lower left and the next one at the lower right. Only this
					// one checks and sets touched.
					if (GUI.Button (ResizeGUI (new Rect (510 , -180 , 120 , 60), "cc"),string.Empty , hiddenButtonStyle)) {
						if(!touched){
							this.touched = true;
							ps1.popUpState = null;
							this.show_tracker_lost_help = true; 
						}
						
					}
					if (GUI.Button (ResizeGUI (new Rect (-510 , -180 , 120 , 60), "cc"),string.Empty , hiddenButtonStyle)) {

						ps1.popUpState = null;
						this.show_tracker_lost_help = true; 
					}
				}break;
				case "noInternetNoCache":{
					this.show_tracker_lost_help = false; 
					GUI.DrawTexture(ResizeGUI(new Rect(0 , 0 , 828 , 296) , "cc"),NoInternetNoOfflineData);
					if (GUI.Button (ResizeGUI (new Rect (510 , -240 , 120 , 60), "cc"),string.Empty , hiddenButtonStyle)) {
						
						ps1.popUpState = null;
						// The only action in this pop-up quits the application.
						Application.Quit();
						this.show_tracker_lost_help = true; 
						
					}
				}break;
				case "offlineMode":{
					this.show_tracker_lost_help = false; 
					
					GUI.DrawTexture (ResizeGUI(new Rect (0,0, 828 , 300),"cc"),OfflineMode);
					
					if (GUI.Button (ResizeGUI(new Rect(510, -240, 120 , 60),"cc"), string.Empty,hiddenButtonStyle)){
						
						ps1.popUpState = null;
						//Leave OfflineMOde
						this.show_tracker_lost_help = true; 
					}
				}break;
				default:{
					
				}break;
				}
				// The skin is changed after the pop-ups, so it applies from the next pass onward.
				GUI.skin = minetia_style;
				
		}
		
		if(!show_setting_page){
			
			//----------Focus part----------
			if (show_focus_help){
				GUI.DrawTexture(ResizeGUI(new Rect(172  , 90  , 436 , 118), "br") ,focus_Help);}
			GUI.DrawTexture(ResizeGUI(new Rect(90  , 90  , 221 , 221), "br") ,focus_BTN);
			
			// An invisible button larger than the icon, anchored to the same corner, triggers a
			// single autofocus.
			if(GUI.Button (ResizeGUI(new Rect(0, 0, 350 , 350), "br" ),"")){
				CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
			}
			//------------------------------
			
			//----------exit part-----------
			if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform ==RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor ){
			}else{
				GUI.DrawTexture(ResizeGUI(new Rect(90  , 90  , 93 , 93), "tr") ,	close);
				
				if(GUI.Button (ResizeGUI(new Rect(90, 90, 142 , 142), "tr" ),"")){
					Application.Quit();
					
				}
			}
			//------------------------------
			
			//-------Setting part------------
			if(!audio_gui_is_enable){
				if(show_focus_help){
					GUI.DrawTexture(ResizeGUI(new Rect(215  , 90  , 300 , 118), "bl") ,Setting_Help);}
				GUI.DrawTexture(ResizeGUI(new Rect(90  , 90  , 221 , 221), "bl") ,Setting_BTN);
				
				if(GUI.Button (ResizeGUI(new Rect(0, 0, 350 , 350), "bl"),"")){
					show_setting_page = true;
				}
			}
			
			//---------upper syvanix online logo
			
			GUI.DrawTexture(ResizeGUI(new Rect(0  , 0  , 652 , 162), "ct") ,syvanix_always_on_logo);
			
			//-------------
			if(!TrackableEventHandler.in_tracker_lost_help && show_tracker_lost_help){
				GUI.DrawTexture( ResizeGUI (new Rect(0 , 0  , 492 , 491), "cc") , in_tracker_lost_help_1 );
				GUI.DrawTexture(ResizeGUI(new Rect(0 , 90  , 674 , 216), "cb") , in_tracker_lost_help_2 );
			}
		}
		
		
		
		if (is_first_run){

			
			GUI.DrawTexture(new Rect(0  , 0  , Screen.width , Screen.height),background);
			
			
			GUI.DrawTexture(ResizeGUI(new Rect(0  , 0  , 2560 , 1600), "cc"),intro);
			// Continuing rewrites the settings file with 300 and false, which also resets any
			// saved cache size. It then restarts the hint timer and starts
			// ps1.LoadDownloadDatasetList(0).
			if (GUI.Button(ResizeGUI(new Rect( 1760 , -300 , 350 , 350) , "cc") , string.Empty))
			{

				is_first_run = false;
				StartCoroutine( diactiveFocusHelp() );


				System.IO.FileStream createCache = new System.IO.FileStream(Application.persistentDataPath + "/ARCLoudData.txt", System.IO.FileMode.Create);
				System.IO.StreamWriter rnew = new System.IO.StreamWriter(createCache);
				rnew.WriteLine("300");
				rnew.WriteLine("false");
				rnew.Close();
				
				main1.Max_Cache_Size = 307200;




				UnityEngine.MonoBehaviour.print("### here");

				StartCoroutine(ps1.LoadDownloadDatasetList(0));

			}
			
		}
		
		
		if (show_setting_page){
			GUI.DrawTexture(new Rect(0  , 0  , Screen.width , Screen.height),background);
			GUI.DrawTexture(ResizeGUI(new Rect(0  , 0  , 2560 , 1600), "cc"),Setting_text);
			
			GUI.DrawTexture( ResizeGUI (new Rect(0 , 0  , 649 , 136), "bl") , Setting_evlarix_logo );
			if (GUI.Button(ResizeGUI(new Rect(0 , 0  , 750 , 160), "bl") , string.Empty))
			{
				Application.OpenURL("http://studio.example/");
			}
			
			GUI.DrawTexture(ResizeGUI(new Rect(90  , 90  , 225 , 224), "br") ,Setting_back_BTN);
			if (GUI.Button(ResizeGUI(new Rect(0 , 0  , 350 , 350), "br") , string.Empty))
			{
				show_setting_page = false;
			}

			// The field accepts at most 4 characters, so the largest size that can be entered is
			// 9999.
			renderStr1 = GUI.TextArea( ResizeGUI(new Rect(-546 , -546  , 348 , 78), "cc") , renderStr1, 4,style5);

			if (GUI.Button(ResizeGUI(new Rect(-354 , -770  , 175 , 100), "cc") , string.Empty)){
				
				// Values of 100 or less become 300, e.g. "50" gives 307200 and "500" gives 512000.
				// Text that is not a number saves the default. Both branches store false as the
				// first-run flag.
				if(int.TryParse(renderStr1, out cach_size_text)){
					if (cach_size_text <= 100) cach_size_text = 300;
					System.IO.FileStream createCache = new System.IO.FileStream(Application.persistentDataPath + "/ARCLoudData.txt", System.IO.FileMode.Create);
					System.IO.StreamWriter rnew = new System.IO.StreamWriter(createCache);
					rnew.WriteLine(cach_size_text.ToString());
					rnew.WriteLine("false");
					rnew.Close();
					
					main1.Max_Cache_Size = cach_size_text * 1024;
				}else{
					System.IO.FileStream createCache = new System.IO.FileStream(Application.persistentDataPath + "/ARCLoudData.txt", System.IO.FileMode.Create);
					System.IO.StreamWriter rnew = new System.IO.StreamWriter(createCache);
					rnew.WriteLine("300");
					rnew.WriteLine("false");
					rnew.Close();
					
					main1.Max_Cache_Size = 307200;
					
				}
				
				UnityEngine.MonoBehaviour.print("zakhire");
				show_setting_page = false;
			}




			if (GUI.Button(ResizeGUI(new Rect(650 ,-548 , 487 , 146), "cc") , string.Empty))
			{
				UnityEngine.MonoBehaviour.print("clear cach");
				// Passes the cache folder to main1.DeleteCacheFiles, then closes the page.
				main1.DeleteCacheFiles(CacheFolderPath, 20000000f , "CREATION_TIME");
				show_setting_page = false;
			}
			
			
			
		}
		

		

	}
	
	
	/// <summary>
	/// Each call starts its own 5-second timer, so an earlier timer can hide the text from a later
	/// call early.
	/// </summary>
	public void EnableInternetAccessIcon() {
		this.internetAccess = false;
		this.int_acc_notif = true;
		StartCoroutine(this.DisableIntAccNotif(5f));
	}
	public void DisableInternetAccessIcon() {
		this.internetAccess = true;
		this.int_acc_notif = false;
	}

	System.Collections.IEnumerator DisableIntAccNotif(float _time){
		yield return new WaitForSeconds (_time);
		this.int_acc_notif = false;
	}

	/// <summary>
	/// OnGUI reads the stored value on its next pass.
	/// </summary>
	public void ShowPopUP(string state) {
		ps1.popUpState = state;
	}


	IEnumerator diactiveFocusHelp(){
		yield return new WaitForSeconds(8);
		show_focus_help = false;

	}
	

	
	
	//We want to size the GUI to a control different aspect ratio/resolution
	//this method gets 3 things: the rect file, which area to scale it in, and how it will be scaled in position
	
	//"rect" is for the texture/imagegui
	//"lt" is for left-top, "rt" is for right-top, "lb" is for left-bottom, "rb" is right-bottom, "cc" is for center
	public static Rect ResizeGUI(Rect _rect , string _type)
	{
		//calculate which is the constant scale, depending on height/width ratio
		float rectWidth, rectHeight, rectX, rectY;
		Rect rec = new Rect(0, 0, 0, 0);
		
		
		
		// The scale uses width/2560 in portrait and height/1600 in landscape. On 1920x1080 the
		// scale is 0.675, so a "br" Rect(90,90,221,221) becomes about 149x149 at (1710, 870).
		if (Screen.width <= Screen.height) {
			
			
			rectWidth = Screen.width*_rect.width/2560;
			rectHeight = Screen.width*_rect.height/2560;
			rectX = Screen.width*_rect.x/2560;
			rectY = Screen.width*_rect.y/2560;
			
		} else { // Screen.width > Screen.height

						rectWidth = Screen.height * _rect.width / 1600;
						rectHeight = Screen.height * _rect.height / 1600;
						rectX = Screen.height * _rect.x / 1600;
						rectY = Screen.height * _rect.y / 1600;
				}
				
				if (_type == "lt" || _type == "tl") {
						return new Rect (0 + rectX, 0 + rectY, rectWidth, rectHeight);
				} else if (_type == "lb" || _type == "bl") {
						return new Rect (0 + rectX, Screen.height - rectY - rectHeight, rectWidth, rectHeight);
				} else if (_type == "rt" || _type == "tr") {
						return new Rect (Screen.width - rectX - rectWidth, 0 + rectY, rectWidth, rectHeight);
				} else if (_type == "rb" || _type == "br") {
						return new Rect (Screen.width - rectX - rectWidth, Screen.height - rectY - rectHeight, rectWidth, rectHeight);
				} else if (_type == "cb" || _type == "bc") {
						// Centered axes halve the offset and subtract it, so a positive value
						// moves left or up. For example, "cc" Rect(0,0,2560,1600) on 1920x1080
						// gives 1728x1080 at (96, 0).
						return new Rect (Screen.width / 2 - rectX / 2 - rectWidth / 2, Screen.height - rectY - rectHeight, rectWidth, rectHeight);
				} else if (_type == "cc") {
						return new Rect (Screen.width / 2 - rectX / 2 - rectWidth / 2, Screen.height / 2 - rectY / 2 - rectHeight / 2, rectWidth, rectHeight);
				} else if (_type == "ct" || _type == "tc") {
						return new Rect (Screen.width / 2 - rectX / 2 - rectWidth / 2, 0 + rectY, rectWidth, rectHeight);
				} else if (_type == "lc" || _type == "cl") {
						return new Rect (0 + rectX, Screen.height / 2 - rectY / 2 - rectHeight / 2, rectWidth, rectHeight);
				} else if (_type == "rc" || _type == "cr") {
						return new Rect (Screen.width - rectX - rectWidth, Screen.height / 2 - rectY / 2 - rectHeight / 2, rectWidth, rectHeight);
				} else if (_type == "free") {
						return new Rect (rectX, rectY, rectWidth, rectHeight);
				} else {
						// An unknown anchor returns a zero-size rect, so that element is neither
						// seen nor clickable.
						return rec;
				}
		}
		


}
