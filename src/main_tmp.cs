using UnityEngine;
using System.IO;

public class main_tmp : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        read_json();
    }
	
	public void read_json(){
		// Reads jsn.txt from the data folder and prints it for debugging; a missing file throws
		// here.
		StreamReader sr =  new StreamReader(Application.dataPath+ "/jsn.txt");
		string sr_text = sr.ReadToEnd();
		sr.Close();
		print(sr_text);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
