using UnityEngine;
using Marathon;

public class GAProxy : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// For UI event hooks; logs the given action under category "ui".
	/// </summary>
	public void ReportUIAction(string action){
		Marathon.GACenter.Instance.LogEvent ("ui", action);
	}
}
