/*
 * Shows a scrollable menu built from two downloaded catalogs and, on a tap, fetches the data sets
 * needed for the next scene. DownloadJson fetches the menu and pattern catalogs, caching them or
 * reading cached copies when offline, and read_json turns them into rows of name, version and id.
 * OnGUI draws a button per row, scaled by ResizeGUI and scrolled by the touch handlers. On a tap,
 * every pattern set is taken from the cache or queued, and then the tapped set and the queued sets
 * are downloaded. Each id and version reaching ps1 is later read by LoadDataSet, and the
 * coroutines finally load "main_test_1".
 */
using System.Collections;
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using SimpleJSON;
using System.Collections.Generic;
using PersianRenderer; //importing the  namespace for use of the classes and enums
public class ScrollMenu : MonoBehaviour {
	public GUISkin mySkin;
	private const float DEFAULT_DPI = 101;
	

	
	/// <summary>
	/// Screen.dpi is 0 when the platform cannot report it, so DEFAULT_DPI is used then.
	/// </summary>
	private static float GetDPI()
	{
		return (Screen.dpi == 0) ? DEFAULT_DPI : Screen.dpi;
	}
	
	private static float GetScale()
	{
		return GetDPI() / DEFAULT_DPI;
	}
	void Awake()
	{
		// At 202 dpi the scale is 2 and the font size 40; with dpi unknown the scale is 1 and the
		// size 20.
		style3.fontSize = (int)(20 * GetScale());
	}
	public GUIStyle style4;
	public GUIStyle style3;
	public int scroll_move;
	public int scroll_begin;
	public int scroll_end = 2000;
	public int scroll_width = 2048;
	public int scroll_height = 1000 ;
	public int menu_height = 100;
	public int menu_padding = 10;
	public int BTN_padding = 10;
	/// <summary>
	/// Column order of each row: 0 persian_name, 1 version, 2 id, which is how the whole class
	/// indexes rows.
	/// </summary>
	string [] array_Of_String = {"persian_name","version","id"};
	string [] array_Of_String2 = {"persian_name","version","id"};
	List <List<string>> layer = new List <List<string>>();
	/// <summary>
	/// Rows of the pattern catalog in the same column order; each tap fetches every one of them
	/// alongside the tapped set.
	/// </summary>
	List <List<string>> layer2 = new List <List<string>>();
	public string[] title;
	int i;
	string title_temp ;
	float scroll_gain;//نسبت پیکسل به اینچ در سیستم عامل اندروید

	/// <summary>
	/// Indexes into layer2 of pattern sets not found in the cache; rebuilt on each tap and read by
	/// the download coroutines.
	/// </summary>
	List<int> patternIndexForDownload = new List<int>();
	string renderStr; // string to be rendered
	NumberMode numbermode;
	Vector2 LogicScroll ;
	Vector2 renderScroll ;

	/// <summary>
	/// Set on a tap and cleared when downloads finish or the tapped set fails, so only one tap at a
	/// time starts downloads.
	/// </summary>
	public bool _touched;

	string RootFolderPath ;
	string CacheFolderPath ;

	WWW www;
	WWW www_pattern;
	WWW wwwDataSetDat;
	WWW wwwDataSetXML;
	string serverURL;
	int layer_size;
	int layer_size2;

	// Use this for initialization
	PersistentScript1 ps1;
	void Start () {
		// Scroll speed grows with screen height: 800 pixels gives 80, 1600 gives 160.
		scroll_gain = Screen.height*80f/800f;
		ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
		RootFolderPath = Application.persistentDataPath;
		CacheFolderPath = Path.Combine(RootFolderPath,"CacheJasonContent");


		StartCoroutine (DownloadJson());
		
		

	}
	
	private bool newPivot;
	private Vector3 deltaPosition;
	
	
	/// <summary>
	/// Removing in both OnDisable and OnDestroy keeps the static EasyTouch events from calling a
	/// disabled or destroyed menu.
	/// </summary>
	private void OnEnable(){
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_Cancel += On_Cancel;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
	}
	
	private void OnDisable(){
		UnsubscribeEvent();
	}
	
	private void OnDestroy(){
		UnsubscribeEvent();
	}
	
	private void UnsubscribeEvent()
	{
		EasyTouch.On_Cancel -= On_Cancel;
		EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
		EasyTouch.On_TouchDown -= On_TouchDown;
	}
	
	private void On_Cancel2Fingers(Gesture gesture)
	{
		// A cancelled gesture with touches left marks the next touch-down as a new pivot.
		if( gesture.touchCount > 0)
		{
			newPivot =true;
		}
	}
	
	private void On_Cancel(Gesture gesture)
	{
		if( gesture.touchCount > 0)
		{
			newPivot =true;
		}
	}
	private void On_TouchDown(Gesture gesture)
	{
		if (gesture.touchCount == 1)
		{
			Vector3 position = gesture.GetTouchToWordlPoint(1f, false);
			
			if (newPivot)
			{
				deltaPosition  = position -transform.position;
				
				newPivot = false;
			}

			// Step is drag delta times frame time times scroll_gain; bounds are checked before
			// stepping, so scroll_move can pass scroll_begin or scroll_end + 200 by up to one
			// step.
			deltaPosition = Time.deltaTime*gesture.deltaPosition * scroll_gain;
			
			if(deltaPosition.y > 0 && scroll_move > scroll_begin)
			{
				scroll_move = scroll_move -(int)deltaPosition.y;
			}
			if(deltaPosition.y < 0 && scroll_move < scroll_end + 200)
			{
				scroll_move = scroll_move -(int)deltaPosition.y;
			}
		}
	}
	void ScrollMove(int newValue)
	{
		
		scroll_move = newValue;
	}
	public bool downloadProgressBarAbove;
	public GUIStyle font_style;
	void OnGUI () {
		// Nothing is drawn while a progress bar is up or before read_json has set title.
		if(!downloadProgressBarAbove && title != null){
			GUI.skin = mySkin;
			
			GUI.BeginGroup(ResizeGUI(new Rect (0, 0, 2048, 1536), "lt"));//General Block
			
			// The inner group grows with the row count, and its y offset scroll_move is what the
			// touch handler changes.
			scroll_height = title.Length* menu_height;
			
			
			
			
			GUI.BeginGroup(ResizeGUI(new Rect (0 , scroll_move, scroll_width, scroll_height), "lt"));
			
			i= 0;
			foreach (string x in title)  //for convert array '1 dimention' to variable 'x' 
			{
				if(x != null)
				{

					renderStr = PersianRenderer.PersianRenderer.RenderStr(x,numbermode);
					// The button has no text; the TextArea drawn after it shows the rendered
					// title, and i, the row index, picks the layer row a tap refers to.
					if (GUI.Button(ResizeGUI(new Rect (0, i* menu_height + menu_padding , 2048, menu_height - menu_padding), "lt"),string.Empty))
					{
						print("menu_"+i);

						if(!_touched){

							_touched = true;
							// Each pattern set is either taken from the cache now or queued by
							// index for download (a new queue each tap); the ids and versions come
							// from the server, so IsCacheEntry is checked first to keep their paths
							// inside the cache folder.
							patternIndexForDownload.Clear();
							for(int j = 0 ; j<  layer2.Count; j++){ 
								if(IsCacheEntry(layer2[j][2], layer2[j][1]) && File.Exists(Path.Combine(CacheFolderPath,layer2[j][2]+"_"+layer2[j][1]+".dat"))){
									print("####################################");
									ps1.DataSetID.Add(layer2[j][2]);
									ps1.DataSetVersion.Add(layer2[j][1]);
								}else{
									patternIndexForDownload.Add(j);
								}
							}



							// If the tapped set is cached, only queued pattern sets are fetched;
							// with none queued, the coroutine loads the scene at once.
							if(IsCacheEntry(layer[ i][2], layer[i][1]) && File.Exists(Path.Combine(CacheFolderPath,layer[ i][2]+"_"+layer[i][1]+".dat"))){
								ps1.DataSetID.Add(layer[i][2]);
								ps1.DataSetVersion.Add(layer[i][1]);
								StartCoroutine(DownloadPatternDataSet(patternIndexForDownload.Count));
							}else{
								// Otherwise the tapped set downloads first and the pattern sets
								// follow.
								StartCoroutine (DownloadDataSet(i));
							}

					}//END OF CHECKING 'IF SOME THING DOWNLOADING'
					}
					GUI.TextArea(ResizeGUI(new Rect (0 , i* menu_height + BTN_padding, 2048, menu_height - BTN_padding), "lt"),renderStr,20,style3);
				}
				i++;
			}
			GUI.EndGroup();
			
			GUI.EndGroup();
			
		}//END FOR SHOW PROGRESBAR ON SCREEN
	}
	/// <summary>
	/// Fetches each queued pattern set as step tt+1 of _download_number; a failed set is logged and
	/// skipped, and the scene loads after the loop either way.
	/// </summary>
	IEnumerator DownloadPatternDataSet(int _download_number){


		downloadProgressBarAbove = true;
		// A higher depth draws this camera after cameras of lower depth, keeping the progress bar
		// on top.
		camera.depth = 10;

		int tt = 0;
		while(tt < patternIndexForDownload.Count){
			print("layer2[patternIndexForDownload[tt]][2]: "+layer2[patternIndexForDownload[tt]][2]);

		wwwDataSetXML = new WWW (serverURL + layer2[patternIndexForDownload[tt]][2] + ".xml");
		wwwDataSetDat = new WWW (serverURL + layer2[patternIndexForDownload[tt]][2] + ".dat");
		// Progress follows only the .dat request.
		GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat , _download_number , tt+1 , "data_set_download_id");
		
		
		// Both requests were started above, so they download side by side; waiting on each in turn
		// resumes once both are done.
		yield return wwwDataSetXML;
		yield return wwwDataSetDat;
		
		// Ids and versions come from the server, so a pair that would resolve outside the cache
		// folder is treated as a failed download.
		if (wwwDataSetDat.error == null && wwwDataSetXML.error == null && IsCacheEntry(layer2[patternIndexForDownload[tt]][2], layer2[patternIndexForDownload[tt]][1])) {
				print("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
				// Files are named id_version, which is what the tap check and LoadDataSet look
				// for.
				File.WriteAllBytes(Path.Combine (CacheFolderPath, layer2[patternIndexForDownload[tt]][2] + "_" + layer2[patternIndexForDownload[tt]][1] + ".xml"), wwwDataSetXML.bytes);
				File.WriteAllBytes(Path.Combine (CacheFolderPath, layer2[patternIndexForDownload[tt]][2] + "_" + layer2[patternIndexForDownload[tt]][1] + ".dat"), wwwDataSetDat.bytes);
				ps1.DataSetID.Add(layer2[patternIndexForDownload[tt]][2]);
				ps1.DataSetVersion.Add(layer2[patternIndexForDownload[tt]][1]);
				
				
				
				
			} else {
				print("we have error, wwwDataSetDat.error: " + wwwDataSetDat.error+", wwwDataSetXML.error: "+wwwDataSetXML.error+"======");
			}
			tt++;
		}//END OF tt
		
		_touched = false;

		Application.LoadLevelAsync("main_test_1");
		
	}
	/// <summary>
	/// Downloads the tapped menu set as step 1 of the queued count plus one; on success it chains
	/// to the pattern downloads, and on failure it shows the error and reopens the menu without
	/// fetching pattern sets.
	/// </summary>
	IEnumerator DownloadDataSet(int index){
		bool ther_is_error = false;
		wwwDataSetXML = new WWW (serverURL + layer[ index][2] + ".xml");
		wwwDataSetDat = new WWW (serverURL + layer[ index][2] + ".dat");
		
		downloadProgressBarAbove = true;
		camera.depth = 10;

		GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat , patternIndexForDownload.Count + 1 , 1 , "data_set_download_id");


		yield return wwwDataSetXML;
		yield return wwwDataSetDat;
		
		if (wwwDataSetDat.error == null && wwwDataSetXML.error == null && IsCacheEntry(layer[ index][2], layer[index][1])) {
			File.WriteAllBytes (Path.Combine (CacheFolderPath, layer[ index][2] + "_" + layer[index][1] + ".xml"), wwwDataSetXML.bytes);
			File.WriteAllBytes (Path.Combine (CacheFolderPath, layer[ index][2] + "_" + layer[index][1] + ".dat"), wwwDataSetDat.bytes);
			ps1.DataSetID.Add(layer[ index][2]);
			ps1.DataSetVersion.Add(layer[ index][1]);


			
		} else {
			ther_is_error = true;
			// The menu shows again and takes a new tap.
			_touched = false;
			downloadProgressBarAbove = false;
GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");
			print("we have error, wwwDataSetDat.error: " + wwwDataSetDat.error+", wwwDataSetXML.error: "+wwwDataSetXML.error);
		} 
		if(!ther_is_error){
			StartCoroutine(DownloadPatternDataSetAfterDownloadingNormalDataSet(patternIndexForDownload.Count + 1));			
		
		}

	}
	/// <summary>
	/// Step numbers start at 2 because the tapped set was step 1. Any failure keeps the scene from
	/// loading, though the menu shows again and takes a new tap.
	/// </summary>
	IEnumerator DownloadPatternDataSetAfterDownloadingNormalDataSet(int _download_number){

		downloadProgressBarAbove = true;
		camera.depth = 10;
		bool ther_is_error_2 = false;
		int tt = 0;
		while(tt < patternIndexForDownload.Count){
			
			wwwDataSetXML = new WWW (serverURL + layer2[patternIndexForDownload[tt]][2] + ".xml");
			wwwDataSetDat = new WWW (serverURL + layer2[patternIndexForDownload[tt]][2] + ".dat");
			// Steps count from 2, after the tapped set.
			GetComponent<ProgressBar>().ShowStandardMultiDownloadProgressBar(wwwDataSetDat , _download_number , 1+tt+1 , "data_set_download_id");
			
			
			yield return wwwDataSetXML;
			yield return wwwDataSetDat;
			
			if (wwwDataSetDat.error == null && wwwDataSetXML.error == null && IsCacheEntry(layer2[patternIndexForDownload[tt]][2], layer2[patternIndexForDownload[tt]][1])) {
				
				File.WriteAllBytes(Path.Combine (CacheFolderPath, layer2[patternIndexForDownload[tt]][2] + "_" + layer2[patternIndexForDownload[tt]][1] + ".xml"), wwwDataSetXML.bytes);
				File.WriteAllBytes(Path.Combine (CacheFolderPath, layer2[patternIndexForDownload[tt]][2] + "_" + layer2[patternIndexForDownload[tt]][1] + ".dat"), wwwDataSetDat.bytes);
				ps1.DataSetID.Add(layer2[patternIndexForDownload[tt]][2]);
				ps1.DataSetVersion.Add(layer2[patternIndexForDownload[tt]][1]);
				
				
				
				
			} else {
				ther_is_error_2 = true;
				GetComponent<ProgressBar>().ShowErrore1("data_set_download_id");

				print("we have error, wwwDataSetDat.error: " + wwwDataSetDat.error+", wwwDataSetXML.error: "+wwwDataSetXML.error);
			}
			tt++;
		}//END OF tt
		
		_touched = false;
		
		if(!ther_is_error_2){
			Application.LoadLevelAsync("main_test_1");
			
		}else{
			downloadProgressBarAbove = false;
		}

	}
	/// <summary>
	/// Both catalogs are requested before either is awaited; when both succeed each is cached under
	/// the MD5 of its request URL, otherwise both cached files are read back. If either cached file
	/// is missing, title stays null and the menu never draws.
	/// </summary>
	IEnumerator DownloadJson(){
		

		serverURL = "http://assets.example/asset/YOUR_SERVER_KEY/dataset/";

		www = new WWW ("http://assets.example/webservice.php?Server_Key=YOUR_SERVER_KEY&Type=cat");
		www_pattern = new WWW ("http://assets.example/webservice.php?Server_Key=YOUR_SERVER_KEY&Type=cat//@@@@@@@@");

		yield return www;
		yield return www_pattern;
		
		
		if (www.error == null && www_pattern.error == null) {
			
			string md5 = CalculateMD5Hash("http://assets.example/webservice.php?Server_Key=YOUR_SERVER_KEY&Type=cat");
			// The folder is created only on this branch, so the offline branch can only find files
			// an earlier successful run wrote.
			if (!Directory.Exists(CacheFolderPath))
				Directory.CreateDirectory(CacheFolderPath);
			File.WriteAllBytes(Application.persistentDataPath + "/CacheJasonContent/" + md5 + ".DS", www.bytes);



			md5 = CalculateMD5Hash("http://assets.example/webservice.php?Server_Key=YOUR_SERVER_KEY&Type=cat//@@@@@@@@");
			File.WriteAllBytes(Application.persistentDataPath + "/CacheJasonContent/" + md5 + ".PDS", www_pattern.bytes);
			
			
			read_json();
			
			
		} else {
			
			print("we have error, www.error, www_pattern.error: " + www.error+" ,"+www_pattern.error);
			
			string md5 = CalculateMD5Hash("http://assets.example/webservice.php?Server_Key=YOUR_SERVER_KEY&Type=cat");
			string md5_2 = CalculateMD5Hash("http://assets.example/webservice.php?Server_Key=YOUR_SERVER_KEY&Type=cat//@@@@@@@@");

			if(File.Exists(Application.persistentDataPath + "/CacheJasonContent/" + md5 + ".DS") && 
					   File.Exists(Application.persistentDataPath + "/CacheJasonContent/" + md5_2 + ".PDS")){

				// Windows paths start with a drive letter and need the third slash for a file URL;
				// other absolute paths already begin with one.
				if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer){
					www = new WWW("file:///" + Application.persistentDataPath + "/CacheJasonContent/" + md5 + ".DS");
					www_pattern = new WWW("file:///" + Application.persistentDataPath + "/CacheJasonContent/" + md5_2 + ".PDS");
					
				}else{
					www = new WWW("file://" + Application.persistentDataPath + "/CacheJasonContent/" + md5 + ".DS");
		www_pattern = new WWW("file://" + Application.persistentDataPath + "/CacheJasonContent/" + md5_2 + ".PDS");
				}
				yield return www;
				yield return www_pattern;
				
				read_json();
				
			}else{
				Debug.Log("this page is new and you need to connect to the internet and try again");
			}
		}
	}
	
	
	
	/// <summary>
	/// Reads layer_size, then the objects layer_1 to layer_N into rows; each row is first filled
	/// with placeholders so fields can be set by index. Rows are appended rather than replaced, and
	/// title takes column 0 of each menu row.
	/// </summary>
	public void read_json(){
		
			JSONInStream inStream = new JSONInStream(www.text);
			
			
			inStream.Content("layer_size",out layer_size);
			for(int i = 0 ; i < layer_size; i++){ layer.Add(new List<string>());
				for(int ii = 0 ; ii < array_Of_String.Length; ii++){ layer[i].Add ("Nand"); }}
			
			
			for(int i = 0 ; i < layer_size; i ++){inStream.Start ("layer_"+(i+1)); //go into file 
				for(int ii = 0; ii < array_Of_String.Length; ii++){		string value;
					inStream.Content(array_Of_String[ii],out value); layer[i][ii] = value;
				}
				inStream.End();}
			
			title = new string[layer_size];
			for(int tt = 0 ; tt < layer.Count; tt++)      {title[tt] = layer[tt][0];}
			
			
			JSONInStream inStream2 = new JSONInStream(www_pattern.text);
			
			
			inStream2.Content("layer_size",out layer_size2);
			for(int i = 0 ; i < layer_size2; i++){ layer2.Add(new List<string>());
				for(int ii = 0 ; ii < array_Of_String2.Length; ii++){ layer2[i].Add ("Nand"); }}
			

			for(int i = 0 ; i < layer_size2; i ++){inStream2.Start ("layer_"+(i+1));
				for(int ii = 0; ii < array_Of_String2.Length; ii++){		string value;
					inStream2.Content(array_Of_String2[ii],out value); layer2[i][ii] = value;	
				}
				inStream2.End();}
		
	}
	
	
	

	/// <summary>
	/// Uppercase hex of the MD5 of the ASCII bytes, always 32 characters, so a URL maps to a
	/// fixed-length file name.
	/// </summary>
	public string CalculateMD5Hash (string input)
	{
		// step 1, calculate MD5 hash from input
		MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);
		
		// step 2, convert byte array to hex string
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("X2"));
		}
		return sb.ToString();
	}
	
	private bool IsCacheEntry(string id, string version)
	{
		// The trailing separator stops a sibling folder whose name begins with the cache folder's
		// name from passing the prefix test.
		string root = Path.GetFullPath(CacheFolderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		foreach (string ext in new string[] { ".xml", ".dat" })
		{
			// GetFullPath resolves ".." segments, so an id such as ../x lands outside the cache
			// and the pair is rejected.
			string full = Path.GetFullPath(Path.Combine(CacheFolderPath, id + "_" + version + ext));
			if (!full.StartsWith(root, StringComparison.Ordinal))
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// Maps a rect laid out on a 2048x1536 canvas to the screen, scaling by width/2048 in portrait
	/// and height/1536 in landscape, then anchors it by _type. Left or top offsets count from those
	/// edges, right or bottom ones from the far edge, and centred ones halve the offset. On a
	/// 1024-wide portrait screen, a 2048x100 rect at y 200 becomes 1024x50 at y 100. An unknown
	/// _type gives an empty rect.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect,string _type)
	{
		//ناحیه ای از روی تمام صفحه نمایش بر اساس رزولوشن 
		float FinalWidth;
		float FinalHeigth;
		float TLx;
		float TLy;
		Rect myrect = new Rect(0,0,0,0);
		
		if(Screen.width <= Screen.height)//Portrait
		{
			FinalWidth = Screen.width * _rect.width / 2048;
			FinalHeigth = Screen.width * _rect.height / 2048;
			TLx = Screen.width * _rect.x / 2048;
			TLy = Screen.width * _rect.y / 2048;
		}
		else//Landscape
		{
			FinalWidth  = Screen.height * _rect.width / 1536;
			FinalHeigth = Screen.height * _rect.height / 1536;
			TLx = Screen.height * _rect.x / 1536;
			TLy = Screen.height * _rect.y / 1536;

		}

		if(_type == "lt" || _type == "tl") 
		{return new Rect(0 + TLx,0 + TLy, FinalWidth, FinalHeigth);}
		else if(_type == "lb" || _type == "bl") 
		{return new Rect(0 + TLx , Screen.height - TLy - FinalHeigth, FinalWidth,FinalHeigth);}
		else if(_type == "rt" || _type == "tr") 
		{return new Rect(Screen.width - TLx - FinalWidth,0 + TLy, FinalWidth, FinalHeigth);}
		else if(_type == "rb" || _type == "br") 
		{return new Rect(Screen.width - TLx - FinalWidth,Screen.height - TLy - FinalHeigth, FinalWidth,FinalHeigth);}
		else if(_type == "cb" || _type == "bc") 
		{//DIRECTION FOR CENTER BOTTOM BASED ON X
			return new Rect((Screen.width / 2) - TLx/2 - FinalWidth/2,Screen.height - TLy - FinalHeigth,FinalWidth,FinalHeigth);
		}
		else if(_type == "cc") 
		{return new Rect((Screen.width / 2) - TLx/2 - FinalWidth/2,(Screen.height / 2) - TLy/2 - FinalHeigth/2,FinalWidth,FinalHeigth);}
		else if(_type == "ct" || _type == "tc") 
		{//DIRECTION FOR CENTER TOP BASED ON X
			return new Rect((Screen.width / 2) - TLx/2 - FinalWidth/2,0 +TLy, FinalWidth,FinalHeigth);
		}
		else if(_type == "lc" || _type == "cl") 
		{  return new Rect(0 + TLx,(Screen.height / 2) - TLy/2 - FinalHeigth/2, FinalWidth, FinalHeigth);}
		else if(_type == "rc" || _type == "cr") 
		{  return new Rect(Screen.width - TLx - FinalWidth, (Screen.height / 2) - TLy/2 - FinalHeigth/2, FinalWidth,FinalHeigth);}
		else if(_type == "free") 
		{  return new Rect(TLx , TLy ,FinalWidth, FinalHeigth);}
		else {return myrect;}
		
	}

}
