using UnityEngine;

/// <summary>
/// Has no behaviour; OnBackAction does nothing when called.
/// </summary>
public class BackButtonHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnBackAction(){
		
	}

}
