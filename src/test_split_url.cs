/*
 * Creates a WWW request for a fixed URL at start, splits its url on '/' and prints the whole URL
 * with its last segment.
 */
using UnityEngine;

public class test_split_url : MonoBehaviour {
	
	void Start () {
		
		WWW url=new WWW(@"http://cms.example/server/asset/dc62ea1f86ba68d2dc6ad17923d4b941.461");
		string[] split_url=url.url.Split('/');
		
		print("======== split_url: "+url.url+"  split_url[split_url.Length-1]: "+split_url[split_url.Length-1]);
		
	}
	
	void Update () {
	
	}
}
