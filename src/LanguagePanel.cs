using UnityEngine;

/// <summary>
/// Language list screen; back-button handling comes from the base class.
/// </summary>
public class LanguagePanel : BackButtonSupportMonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	}
}
