using UnityEngine;

/// <summary>
/// Tutorial overlay that freezes gameplay while it is shown.
/// </summary>
public class DeathModeTutorialPanel : BackButtonSupportMonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		base.OnEnable ();
		// A time scale of 0 stops scaled time, pausing play until OnDisable restores it to 1.
		Time.timeScale = 0;
	}

	void OnDisable()
	{
		base.OnDisable();
		Time.timeScale = 1;
	}
}
