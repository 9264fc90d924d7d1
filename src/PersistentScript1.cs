/*
 * Keeps one object alive across scenes that holds shared state for the app: panorama textures,
 * model name, GUI state, and the dataset lists for the current magazine. Start sets limits and
 * IDs, then after one second reads a saved first-run flag; when it is false,
 * LoadDownloadDatasetList fetches a main list and a pattern list, saves them, parses their layer
 * entries and checks the cache folder. It then either has Interface_1 download datasets or runs
 * LoadOfflineData, which rereads the saved lists, loads the cached XML files, counts trackables
 * and records which datasets LoadDataSet should activate. A static ResizeGUI offers the same
 * edge-anchored scaling as PanoramaSetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Collections;


public class PersistentScript1 : MonoBehaviour
{
	
	/// <summary>
	/// PanoramaSetData reads these as 0 front, 1 back, 2 right, 3 left, 4 up, 5 down.
	/// </summary>
	public Texture2D[] pano_img = new Texture2D[6];
	
	public bool DataSetIsCloud;
	public string org_model_3d_name;
	public Texture2D model_3d_texture;
	public float zoom;
	
	public float[] vr_color = new float[4];
	
	public int point_number;
	public float[] x_point;
	public float[] y_point;
	public string[] point_title;
	public string[] point_icon;
	public string current_name_tracker;
	public bool Main_Camera_Above;
	public string _gui_state;
	public float Cache_Size;
	
	public int[] magazineIDNumbers;
	public int currentMagazine;
  	
	private string RootFolderPath;
	private string CacheFolderPath;
	
	private Interface_1 intr_1;
	
	public Dictionary<string, string> jsonInRamDic = new Dictionary<string, string>();
  	public Dictionary<string, bool> main1ContainerInRamDic = new Dictionary<string, bool>();
  
  	/// <summary>
  	/// Indexed by magazine index, not by server ID; the index must also stay below the 12 entries
  	/// of magazineIDNumbers.
  	/// </summary>
  	public UnityEngine.WWW[] www_dataset_list = new UnityEngine.WWW[20];
	public UnityEngine.WWW[] www_pattern_dataset_list = new UnityEngine.WWW[20];

	private List<int>[] layer_number = new List<int>[10];
	/// <summary>
	/// LoadOfflineData appends pattern layer 0 first when there is one, then the kept main layers;
	/// DataSetVersion moves in step, but PersianName gets main layers only, so its indices trail by
	/// one when a pattern layer was added.
	/// </summary>
	public List<string> DataSetID = new List<string>();
	public List<string> DataSetVersion = new List<string>();
	public List<string> PersianName = new List<string>();
	public string[] last_dataset_id = new string[20];
	
	
	/// <summary>
	/// Field order inside every layer entry: 0 persian_name, 1 version, 2 id. Cache file stems are
	/// built as id + "_" + version, i.e. layer[j][2] + "_" + layer[j][1].
	/// </summary>
	private string[] array_Of_String = new string[]{ "persian_name","version","id"};

	private string[]  array_Of_String2 = new string[]{ "persian_name","version","id"};
	/// <summary>
	/// One inner list per layer_N object of the main JSON, in key order; layer2 holds the pattern
	/// JSON the same way.
	/// </summary>
	public List<List<string>> layer = new List<List<string>>();
	public List<List<string>> layer2 = new List<List<string>>();
  	public List<int> patternIndexForDownload = new List<int>();
	public string[] newDataset; 
	/// <summary>
	/// Decided only by main layer_1: true when its id_version stem passes IsInCacheFolder and both
	/// .dat and .xml exist there.
	/// </summary>
	private bool hasNewMainDataSetInCache;
	public int layer_size;
	
	public int layer_size2;
	
	bool is_first_run = true;
  	public bool firstTime;
	
	
	private string DataSetDownloadServerIP;
	private string serverURL;
	  
	  
	/// <summary>
	/// Ends true only when main layer_1 and every pattern layer are cached; false sends
	/// LoadDownloadDatasetList to the download instead of the offline load.
	/// </summary>
	private bool hasNewMainAndPatternDatasetInCache;
    public string popUpState;
	 
    /// <summary>
    /// dayLimit caps how many main layers get their XML read offline (7); trackableNumberLimit caps
    /// the running trackable total (30). Both are set in Start.
    /// </summary>
    public int dayLimit;
    public int trackableNumberLimit;
 
	void Start()
    {
		_gui_state = "interface_1";
		DontDestroyOnLoad(gameObject);
		DataSetIsCloud = false;
 	  
		intr_1 = FindObjectOfType<Interface_1>();

 	    RootFolderPath = Application.persistentDataPath;
     	CacheFolderPath = Path.Combine(RootFolderPath, "CacheJasonContent");

		// With two or more objects tagged permenentGMO this object is destroyed. Destroy is
		// deferred to the end of the frame, so the rest of Start still runs, but the coroutine
		// started below stops once the object is gone.
		if (GameObject.FindGameObjectsWithTag ("permenentGMO").Length >= 2) { 	    
			Destroy (this.gameObject);
	    }

     
       dayLimit = 7;
       trackableNumberLimit = 30;
		DataSetDownloadServerIP = "ar.magazine.example";
		serverURL = "http://" + DataSetDownloadServerIP + "/asset/dataset/";
		
       // Maps magazine index to server ID: index 0 is ID 17, index 3 is ID 8.
       magazineIDNumbers = new int[]{17 , 18 , 19 , 8 , 9 , 10, 11, 12, 13, 14, 15, 16};
       
       // Sized to the three field names so layer_1 of the main list can be read into it.
       newDataset = new string[array_Of_String.Length];
	    firstTime = true;
	  	StartCoroutine (AfterSomSecond ());
	}

	IEnumerator AfterSomSecond ()
	{
		yield return new UnityEngine.WaitForSeconds (1);
		
		
		 
		// Only the second line matters. A missing file makes ReadAllLines throw and ends the
		// coroutine. A line that does not parse sets is_first_run to false through TryParse but
		// starts nothing; a parsed false starts the online load for magazine 0.
		string[] readText = File.ReadAllLines(Application.persistentDataPath + "/ARCLoudData.txt");
		for(int i = 0; i < readText.Length; i++)
		{
			if (i == 1)
			{
				if (bool.TryParse(readText[i], out is_first_run)) {
					if (is_first_run) {
						print ("@@@@@@@@ is_first_run is true and is_first_run: !" + is_first_run);
					
					}
					else {
					
						print ("@@@@@@@@ is_first_run is false and is_first_run: !" + is_first_run);
						StartCoroutine (LoadDownloadDatasetList (0));
					}
				
				}
				else {
				
					print ("@@ bool.TryParse(readText, is_first_run) returns false! and is_first_run: " + is_first_run);
				}
			
			}
		}  
	}


	/// <summary>
	/// Fetches the main and pattern lists for one magazine index, waits for both, and picks between
	/// cache and download. An error on either request sends control to LoadOfflineData with
	/// _internetAccess false, which then uses the copies saved by an earlier run.
	/// </summary>
	public IEnumerator LoadDownloadDatasetList(int _current)
	{
		 
		print ("## here 222");
		 
		
 	
		currentMagazine = _current; 
		 
		www_dataset_list [currentMagazine] = new UnityEngine.WWW ("http://ar.magazine.example/asset/json_data/" + "YOUR_ACCESS_TOKEN__" + magazineIDNumbers[currentMagazine] + "__0.php");
		www_pattern_dataset_list [_current] = new UnityEngine.WWW ("http://ar.magazine.example/asset/json_data/" + "YOUR_ACCESS_TOKEN__" + magazineIDNumbers[currentMagazine] + "__1.php"); 
				       
    	    // Both requests must finish before their errors are checked below.
    	    yield return www_dataset_list [currentMagazine];
			yield return www_pattern_dataset_list[_current];
		
		 
		
			if(www_dataset_list[currentMagazine].error == null && www_pattern_dataset_list[_current].error == null)
			{
				print ("#1 currentMagazine: " + currentMagazine);

				FindObjectOfType<Interface_1>().DisableInternetAccessIcon();
			  	JSONInStream inStream = new JSONInStream (www_dataset_list[currentMagazine].text);
			  	inStream.Content("layer_size", out layer_size);
			  		
			  	JSONInStream inStream2 = new JSONInStream (www_pattern_dataset_list[currentMagazine].text);
			  	inStream2.Content("layer_size", out layer_size2);


			    // Empty lists on both sides mean nothing new is on the server, so the cache (left
			    // as it was) is used while online.
			    if (layer_size == 0 && layer_size2 == 0) {
					print("layer_size of DatasetList Json (Pattern and NonPattern) is 0");
					StartCoroutine(LoadOfflineData(currentMagazine, true));
					FindObjectOfType<Interface_1>().touched = false;

			    }
			    else 
			    {
					// Saved copies are named by index (DSJ0.DSJ, PDSJ0.PDSJ for magazine 0) and
					// are what LoadOfflineData reads back; they are only rewritten when at least
					// one list is non-empty.
					File.WriteAllBytes(Application.persistentDataPath+"/DSJ"+currentMagazine+".DSJ", www_dataset_list[currentMagazine].bytes);
					File.WriteAllBytes(Application.persistentDataPath+"/PDSJ"+currentMagazine+".PDSJ", www_pattern_dataset_list[currentMagazine].bytes);
				   
					layer.Clear();
					layer2.Clear();
					patternIndexForDownload.Clear();
					hasNewMainAndPatternDatasetInCache = false;
					hasNewMainDataSetInCache = false;

					// Before anything new is parsed, every load after the first deactivates the
					// datasets activated by the previous one.
					if (!firstTime)
                   	{       		
	                   	FindObjectOfType<LoadDataSet>().DeactiveAllDataSet();          	
                   	}

			      	if (layer_size != 0) 		
			      	{
				    	// Each layer is prefilled with three "Nand" entries so values can be set
				    	// by index; JSON keys are one-based (layer_1 to layer_N) while list
				    	// indices start at 0.
				    	for(int j = 0; j < layer_size ; j++) { 
		   
		         	 		layer.Add(new List<string>());
				         	for (int i = 0; i < array_Of_String.Length; ++i) {
		        	 
		         		 		layer[j].Add("Nand");
		         			}
         
				     	}
				     	for(int j = 0; j < layer_size ; j++) 
				     	{
	        	
				        	inStream.Start("layer_"+(j+1));
	        	 			for(int i = 0 ; i < array_Of_String.Length ; i++)
				        	{
	             	  			string value;
							  	inStream.Content(array_Of_String[i], out value);
							  	layer[j][i] = value;
				         	}
	        	 			inStream.End();
	        	

				     	} 
				     	 
				     	hasNewMainDataSetInCache = false;
				     	// Only layer_1 is checked for the cache flag; when layer_size is 0 this
				     	// block is skipped and the flag stays false, forcing the download path.
				     	inStream.Start("layer_1");
		       			for(int i = 0 ; i < array_Of_String.Length ; i++)
				       	{
				    		inStream.Content(array_Of_String[i], out newDataset[i]);
				       	}
				       	inStream.End();
						// IsInCacheFolder rejects a stem that would resolve outside
						// CacheJasonContent before the file checks use it.
						if (IsInCacheFolder(newDataset[2] + "_" + newDataset[1])
								&& File.Exists(Path.Combine(CacheFolderPath,  newDataset[2] + "_" + newDataset[1] + ".dat")) 
			    	     			&& File.Exists(Path.Combine(CacheFolderPath,  newDataset[2] + "_" + newDataset[1] + ".xml"))) 
						{
			        		hasNewMainDataSetInCache = true;
						}
             		}
			    
				    for(int j = 0; j < layer_size2 ; j++) 
				    { 
		   
		  				layer2.Add(new List<string>());
				  		for (int i = 0; i < array_Of_String2.Length; ++i) 
				  		{
		        
		  		 	 		layer2[j].Add("Nand");
				   		}
       
				    }
		
				    print(www_pattern_dataset_list[currentMagazine].text);
				    for(int j = 0; j < layer_size2 ; j++) 
				    {
	           			print("layer_size2: " + layer_size2);
				        inStream2.Start("layer_" + (j + 1));
	        		   	for(int i = 0 ; i < array_Of_String2.Length ; i++) 
				        {
	            	  		print("j: " + i);
	            	  		string value;
						  	inStream2.Content(array_Of_String2[i], out value);
						  	layer2[j][i] = value;
				    	}
	        		   	inStream2.End();
				    }
				      
				    for(int i = 0; i < layer_size2 ; i++) 
				    {

				      	// The flag stays true only while every pattern layer so far is cached. Every
				      	// missing layer is queued by index for download.
				      	if(IsInCacheFolder(layer2[i][2] + "_" + layer2[i][1])
				      	 		&& File.Exists( Path.Combine(CacheFolderPath,  layer2[i][2] + "_" + layer2[i][1] + ".dat")) 
				      	 		&& File.Exists(Path.Combine(CacheFolderPath,  layer2[i][2] + "_" + layer2[i][1] + ".xml")))
				      	{
					  		// Example: main layer_1 cached, three pattern layers with layer 1
					  		// missing: i=0 sets true, i=1 sets false and queues 1, i=2 stays false
					  		// because the flag already is. With zero pattern layers the loop never
					  		// runs, the flag stays false, and a download starts.
					  		if(hasNewMainDataSetInCache && (i == 0 || hasNewMainAndPatternDatasetInCache)) {
						  		hasNewMainAndPatternDatasetInCache = true;
					  		}
					  		else { 
					    		hasNewMainAndPatternDatasetInCache = false; 
					  		}
				      	}
				      	else
				      	{
				          	hasNewMainAndPatternDatasetInCache = false;
				           	patternIndexForDownload.Add(i);
				      	}
				    
				    }

			   		print(" # Befor" );
			   		 
				    if(!hasNewMainAndPatternDatasetInCache)
				    {
						print ("DownloadNewMainAndPatternDataSet");
					  	// patternIndexForDownload and newDataset keep the values filled above when
					  	// this starts.
					  	StartCoroutine (intr_1.DownloadNewMainAndPatternDataSet ());
				    }
				    else 
				    {
						print ("OfflineData Loading");
				      	StartCoroutine(LoadOfflineData(currentMagazine, true));
				    }
			   	}
			
		
			  	// Only the success branch clears firstTime here; on a request error
			  	// LoadOfflineData clears it at its end.
			  	firstTime = false;
		   }
		else
		{
		 	StartCoroutine(LoadOfflineData(currentMagazine, false));
		}
		
		
  
	}
	
	
	/// <summary>
	/// Rebuilds layer and layer2 from the saved DSJ/PDSJ copies, checks names, reads pattern layer
	/// 0 and up to dayLimit main XML files from the cache, counts trackables and records which
	/// datasets to activate. With _internetAccess false it shows the offline icon and, when the
	/// lists have entries, the offlineMode popup. Missing copies, two empty lists or any read
	/// failure show noInternetNoCache and reset touched instead.
	/// </summary>
	IEnumerator LoadOfflineData(int _current, bool _internetAccess)
	{
		 
		currentMagazine = _current;
		print("#2 currentMagazine: " + currentMagazine);
		print("www_dataset_list[currentMagazine].error: " + www_dataset_list[currentMagazine].error);

		

		if(!_internetAccess)
		{
			FindObjectOfType<Interface_1>().EnableInternetAccessIcon();
		}
		
  		if(File.Exists(Application.persistentDataPath+"/DSJ"+ currentMagazine + ".DSJ") 
     				&& File.Exists(Application.persistentDataPath+"/PDSJ"+ currentMagazine + ".PDSJ"))
  		{
  			
			// On Windows the path starts with a drive letter, so file URLs need three slashes; on
			// other platforms the path already begins with a slash.
			if (Application.platform == RuntimePlatform.WindowsEditor
				|| Application.platform == RuntimePlatform.WindowsPlayer) {
				
				www_dataset_list [currentMagazine] = new WWW ("file:///" + Application.persistentDataPath + "/DSJ" + currentMagazine + ".DSJ");
				www_pattern_dataset_list [currentMagazine] = new WWW ("file:///" + Application.persistentDataPath + "/PDSJ" + currentMagazine + ".PDSJ");
			} else {
				
				www_dataset_list [currentMagazine] = new WWW ("file://" + Application.persistentDataPath + "/DSJ" + currentMagazine + ".DSJ");
				www_pattern_dataset_list [currentMagazine] = new WWW ("file://" + Application.persistentDataPath + "/PDSJ" + currentMagazine + ".PDSJ");
			}
			
			yield return www_dataset_list [currentMagazine];
			yield return www_pattern_dataset_list [currentMagazine];
			
			JSONInStream inStream = new JSONInStream (www_dataset_list [currentMagazine].text);
			inStream.Content ("layer_size", out layer_size);
			
			JSONInStream inStream2 = new JSONInStream (www_pattern_dataset_list [currentMagazine].text);
			inStream2.Content ("layer_size", out layer_size2);
			
			
			
			if(layer_size == 0 && layer_size2 == 0) {

				intr_1.ShowPopUP("noInternetNoCache");
				FindObjectOfType<Interface_1>().touched = false;
			}
			else {
				
				if(!_internetAccess)
				{
					intr_1.ShowPopUP("offlineMode");
				}
				layer.Clear ();
				layer2.Clear ();
				patternIndexForDownload.Clear ();
				hasNewMainDataSetInCache = false;
				if (!firstTime) {

					FindObjectOfType<LoadDataSet>().DeactiveAllDataSet();
				}
				
				if (layer_size != 0) {
					for (int j = 0; j < layer_size; j++) { 
		   
						layer.Add (new List<string> ());
						for (int i = 0; i < array_Of_String.Length; ++i) {
		         
							layer [j].Add ("Nand");
						}
       
					}
					for (int j = 0; j < layer_size; j++) {
	         
						inStream.Start ("layer_" + (j + 1));
	        	
						for (int i = 0; i < array_Of_String.Length; i++) {
	             	  		string value;
							inStream.Content (array_Of_String [i], out value);
							layer [j] [i] = value;
						}
	        	
						inStream.End ();
	        	

					} 
				  
				}					
							
			
				
				for (int j = 0; j < layer_size2; j++) { 
		   
					layer2.Add (new List<string> ());
					for (int i = 0; i < array_Of_String2.Length; ++i) {
		         
						layer2 [j].Add ("Nand");
					}
       
				}
				for (int j = 0; j < layer_size2; j++) {
					inStream2.Start ("layer_" + (j + 1));
	        	
					for (int i = 0; i < array_Of_String2.Length; i++) {
						string value;
						inStream2.Content (array_Of_String2 [i], out value);
						layer2 [j] [i] = value;
					}
	        	
					inStream2.End ();
				}
		
				bool ther_is_error = false;
				bool ther_is_error_2 = false;

				// Every stem that is opened later is checked first: pattern layer 0 and the first
				// dayLimit main layers. With no pattern layers that part of the check passes.
				bool cacheNamesValid = layer_size2 <= 0 || IsInCacheFolder(layer2 [0] [2] + "_" + layer2 [0] [1]);
				for (int i = 0; i < layer_size && i < dayLimit; i++) {
					if (!IsInCacheFolder(layer [i] [2] + "_" + layer [i] [1])) {
						cacheNamesValid = false;
					}
				}
				if (!cacheNamesValid) {
					ther_is_error = true;
					print("# ERROR : dataset name outside cache folder");
					intr_1.ShowPopUP("noInternetNoCache");
					FindObjectOfType<Interface_1>().touched = false;
				}
			
				// Without a pattern layer this request is never awaited, and the count below
				// starts from 0 rather than reading its text.
				UnityEngine.WWW www_pattern_dataset_xml = new WWW ("Nand");
				if(layer_size2 > 0 && cacheNamesValid) {
						
					if (Application.platform == RuntimePlatform.WindowsEditor
						|| Application.platform == RuntimePlatform.WindowsPlayer) {
					
						www_pattern_dataset_xml = new WWW ("file:///" + Application.persistentDataPath + "/CacheJasonContent/" + layer2 [0] [2] + "_" + layer2 [0] [1] + ".xml");
					} else {
					
						www_pattern_dataset_xml = new WWW ("file://" + Application.persistentDataPath + "/CacheJasonContent/" + layer2 [0] [2] + "_" + layer2 [0] [1] + ".xml");
					}
				
					yield return www_pattern_dataset_xml;
				 
					if(www_pattern_dataset_xml.error != null) {
					
						ther_is_error = true;
						print("# ERROR : we have error, www_pattern_dataset_xml.error: " + www_pattern_dataset_xml.error);
						intr_1.ShowPopUP("noInternetNoCache");
						FindObjectOfType<Interface_1>().touched = false;
					}
				}
				
				
				WWW[] www_main_dataset_xml;
				// Reads at most dayLimit main files: layer_size 10 with dayLimit 7 gives 7
				// elements.
				if(layer_size < dayLimit) {
					www_main_dataset_xml = new WWW[layer_size];
				}
				else {
					www_main_dataset_xml = new WWW[dayLimit];
				}
				// A failed name check skips every read and leaves the elements null; ther_is_error
				// is already true then, so the counting block that reads them does not run.
				for(int i = 0; i < www_main_dataset_xml.Length && cacheNamesValid; i++) {

					if (Application.platform == RuntimePlatform.WindowsEditor
						|| Application.platform == RuntimePlatform.WindowsPlayer) {
					
						www_main_dataset_xml [i] = new WWW ("file:///" + Application.persistentDataPath + "/CacheJasonContent/" + layer [i] [2] + "_" + layer [i] [1] + ".xml");
					} else {
					
						www_main_dataset_xml [i] = new WWW ("file://" + Application.persistentDataPath + "/CacheJasonContent/" + layer [i] [2] + "_" + layer [i] [1] + ".xml");
					}
				
				
					yield return www_main_dataset_xml[i];
				
					if(www_main_dataset_xml[i].error != null) {
						
						ther_is_error = true;
						print("# ERROR : we have error, www_main_dataset_xml[" + i + "].error: " + www_main_dataset_xml[i].error);
						intr_1.ShowPopUP("noInternetNoCache");
						FindObjectOfType<Interface_1>().touched = false;
					}
				}

				if (!ther_is_error)
				{
					
					
					
					int trackableNumber = 0;
					int mainDataSetDownloadNumber = 0;
					
					// Counts trackables by splitting the XML on '<' and subtracting 6 fixed pieces
					// per file. The main datasets are then counted in list order, and each one is
					// kept only while the running total stays at or below trackableNumberLimit (30).
					string[] pattern_xml_pieces = www_pattern_dataset_xml.text.Split ("<" .ToCharArray ());
					trackableNumber = layer_size2 > 0 ? pattern_xml_pieces.Length - 6 : 0;
					for (int i = 0; i < www_main_dataset_xml.Length; i++) {
						string[] main_xml_pieces = www_main_dataset_xml [i].text.Split ("<" .ToCharArray ());
						trackableNumber += main_xml_pieces.Length - 6;
						// Example: a pattern file of 9 pieces gives 3; main files of 8, 20 and 10
						// pieces add 2, 14 and 4, giving totals 5, 19 and 23, so all 3 are kept. A
						// file that lifts the total past 30 is not counted, and
						// mainDataSetDownloadNumber is then used as a count of leading layers
						// below.
						if(trackableNumber <= trackableNumberLimit)
						{
							mainDataSetDownloadNumber ++;
						}
					}
					
					print("### trackableNumber in this scene: " + trackableNumber);
					
					
					// Pattern layer 0, when there is one, is added first.
					if (layer_size2 <= 0) {
					}
					else if (File.Exists (Application.persistentDataPath + "/CacheJasonContent/" + layer2 [0] [2] + "_" + layer2 [0] [1] + ".xml") 
						&& File.Exists (Application.persistentDataPath + "/CacheJasonContent/" + layer2 [0] [2] + "_" + layer2 [0] [1] + ".dat")) 
					{
					
						// Pattern IDs go into DataSetID and DataSetVersion but not PersianName.
						DataSetID.Add (layer2 [0] [2]);
						DataSetVersion.Add (layer2 [0] [1]);
					
					}
					else {
						print("# ERROR: DataSet Does Not Exist");
						ther_is_error_2 = true;
						intr_1.ShowPopUP("noInternetNoCache");
						FindObjectOfType<Interface_1>().touched = false;
					}
					
					// A missing pair shows the popup and marks the error, but the loop still goes
					// on with the remaining layers.
					for (int i = 0; i < mainDataSetDownloadNumber; i++) {
						if (File.Exists (Application.persistentDataPath + "/CacheJasonContent/" + layer [i] [2] + "_" + layer [i] [1] + ".xml") 
						    && File.Exists (Application.persistentDataPath + "/CacheJasonContent/" + layer [i] [2] + "_" + layer [i] [1] + ".dat")) 
						{
							
							DataSetID.Add (layer [i] [2]);
							DataSetVersion.Add (layer [i] [1]);
							PersianName.Add(layer[i][0]);
						}
						else {
							print("# ERROR: DataSet Does Not Exist");
							ther_is_error_2 = true;
							intr_1.ShowPopUP("noInternetNoCache");
							FindObjectOfType<Interface_1>().touched = false;
						}
					}
					
					
				}
				else {
					// Any XML read failure also blocks activation.
					ther_is_error_2 = true;
					print("# ther_is_error " + ther_is_error);
				}
				
				print("ther_is_error_2 " + ther_is_error_2);
				// Activation needs every expected pair to have been found. The three lists are not
				// cleared in this file, so each successful load appends after what earlier loads
				// added.
				if (!ther_is_error_2) {
					print("ActiveAllNewDataSet After Loading");
					FindObjectOfType<LoadDataSet>().ActiveAllNewDataSet();
				}
			
			}
			
		}
		else
		{
			intr_1.ShowPopUP("noInternetNoCache");
			FindObjectOfType<Interface_1>().touched = false;
		}				
				// Reached on every path, so the next load deactivates the current datasets first.
				firstTime = false;
	}


	/// <summary>
	/// True only when Combine(CacheFolderPath, fileName) resolves inside the cache folder. The
	/// trailing separator stops a sibling such as CacheJasonContentX from matching the prefix, a
	/// stem with ".." that climbs out fails, and an absolute fileName replaces the base in
	/// Path.Combine and fails too. Any exception, for example from invalid path characters, returns
	/// false.
	/// </summary>
	private bool IsInCacheFolder(string fileName)
	{
		try
		{
			string cacheDir = Path.GetFullPath(CacheFolderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(Path.Combine(CacheFolderPath, fileName));
			return fullPath.StartsWith(cacheDir, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
	}

	void Update()
	{
     
    }
	
	/// <summary>
	/// Same anchoring as PanoramaSetData.ResizeGUI but static, with 1280 as the portrait width and
	/// 800 as the landscape height; on a 1280x800 landscape screen the values come out unchanged.
	/// </summary>
	public static Rect ResizeGUI(Rect _rect, string _type)
	{
    
		Rect new_rect = new Rect (0, 0, 0, 0);
		float _x, _y, _w, _h;
		
		if(Screen.width <= Screen.height)
		{
			_w = (Screen.width * _rect.width)/1280;
			_h = (Screen.width * _rect.height)/1280;
			_x = (Screen.width * _rect.x)/1280;
			_y = (Screen.width * _rect.y)/1280;
		}
		else
		{
			_w = (Screen.height * _rect.width)/800;
			_h = (Screen.height * _rect.height)/800;
			_x = (Screen.height * _rect.x)/800;
			_y = (Screen.height * _rect.y)/800;
		}
		
		

		if(_type == "lt" || _type == "tl")//left top
		{
			new_rect = new Rect(0 + _x, 0 + _y, _w, _h);
		}
		else if(_type == "lb" || _type == "bl")//left down
		{
			new_rect = new Rect(0 + _x, Screen.height - _y - _h, _w, _h);
		}
		else if(_type == "rt" || _type == "tr")//right top
		{
			new_rect = new Rect(Screen.width - _x - _w, 0 + _y, _w, _h);
		}
		else if(_type == "rb" || _type == "br")//right down
		{
			new_rect = new Rect(Screen.width - _x - _w, Screen.height - _y - _h, _w, _h);
		}
		else if(_type == "cb" || _type == "bc")//center down
		{
			// Centre anchors subtract half of _x as well as half the width: screen width 800, _x
			// 0, _w 200 gives left 400 - 100 = 300.
			new_rect = new Rect((Screen.width/2)-((_x/2) + (_w/2)), Screen.height - _y - _h, _w, _h);
		}
		else if(_type == "cc")//center
		{
			new_rect = new Rect((Screen.width/2)-((_x/2) + (_w/2)), (Screen.height/2)-((_y/2) + (_h/2)), _w, _h);
		}
		else if(_type == "ct" || _type == "tc")//center top
		{
			new_rect = new Rect((Screen.width/2)-((_x/2) + (_w/2)), 0 + _y, _w, _h);
		}
		else if(_type == "lc" || _type == "cl")//left center
		{
			new_rect = new Rect(0 + _x, (Screen.height/2)-((_y/2) + (_h/2)), _w, _h);
		}
		else if(_type == "rc" || _type == "cr")//right center
		{
			new_rect = new Rect(Screen.width - _x - _w, (Screen.height/2)-((_y/2) + (_h/2)), _w, _h);
		}
		else if(_type == "free")//free
		{
			new_rect = new Rect(_x, _y, _w, _h);
		}
		return new_rect;
	}
}
