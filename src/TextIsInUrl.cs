/*
 * Downloads text from the address in txt.s[2] and hands it to txt.ContinueCreatText, or calls
 * txt.SetParentAndOthersOnError if the request fails.
 */
using System.Collections;
using UnityEngine;

public class TextIsInUrl : MonoBehaviour {

	private Txt txt;
	private bool error_no_internet_access = false;
	public int id = -1;
	public bool id_set_flag = false;

	private bool can_find = false;
	public int random_id = 1;

	void Start () {
	}

	public void ReadURL(Txt _txt)
	{
		txt = _txt;
		StartCoroutine(IEReadURL());
	}
	
	private IEnumerator IEReadURL()
	{
		// When f[42] and f[43] are both 0 the address is used as is; otherwise a number is
		// appended to it.
		if((int)txt.f[42] == 0 && (int)txt.f[43] == 0){
			WWW www_text = new WWW(txt.s[2]) ; 
			yield return www_text ; 		
			if(www_text.error == null)
			{			
				txt.ContinueCreatText(www_text.text);				
			}else{
				txt.SetParentAndOthersOnError();
				error_no_internet_access = true;
			}
		}
		else{
			// An instance with the same id that has already set id_set_flag supplies its
			// random_id, so instances sharing an id request the same address.
			TextIsInUrl[] tiiu = (TextIsInUrl[])GameObject.FindObjectsOfType(typeof(TextIsInUrl));
			can_find = false;
			foreach(TextIsInUrl _tiiu in tiiu)
			{
				if(_tiiu.id == id && _tiiu.id_set_flag == true){
					can_find = true;
					random_id = _tiiu.random_id;
				}
			}
			if(can_find == true){
				WWW www_text = new WWW(txt.s[2] + random_id.ToString()) ; 
				yield return www_text ; 		
				if(www_text.error == null)
				{			
					txt.ContinueCreatText(www_text.text);				
				}else{
					txt.SetParentAndOthersOnError();						
				}
				id_set_flag = true;
			}
			else{
				id_set_flag = true;
				// The integer Random.Range excludes its upper bound: with 1 and 5 the suffix is 1
				// to 4.
				random_id = Random.Range((int)txt.f[42],(int)txt.f[43]);
				WWW www_text = new WWW(txt.s[2] + random_id.ToString()) ; 
				yield return www_text ; 		
				if(www_text.error == null)
				{		
					print("www_text.text: " + www_text.text + "  www: " + txt.s[2] + random_id.ToString());						
					txt.ContinueCreatText(www_text.text);				
				}else{
					txt.SetParentAndOthersOnError();
					error_no_internet_access = true;
				}
			}
		}
		
	}
	
	void OnGUI(){
		if(error_no_internet_access == true){
		}
	}
}
