using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using System.Collections.Generic;

public class AutoLocalizer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//force check text object 
		Text ui = gameObject.GetComponent<Text>();
		if(ui!=null){
			string str = ui.text;
			// Strips the leading "#" and the last character, so "#ok#" looks up the key "ok".
			if(str.StartsWith("#")){
				string trimmed = str.Remove(str.Length-1, 1);
				string key = trimmed.Remove(0, 1);

				ui.text = SmartLocalization.LanguageManager.Instance.GetTextValue(key);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
