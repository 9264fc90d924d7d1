using UnityEngine;
using System.IO;

public class main_tmp : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        read_jason();
    }
	
	public void read_jason(){
		string the_text = null;
		// Reads jsn.txt from the data folder and prints it for debugging; a missing file throws
		// here.
		StreamReader sr =  new StreamReader(Application.dataPath+ "/jsn.txt");
		string sr_text = sr.ReadToEnd();
		sr.Close();
		the_text = sr_text;
		print(the_text);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
