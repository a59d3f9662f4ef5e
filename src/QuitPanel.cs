using UnityEngine;

/// <summary>
/// The back button plays the window close animation rather than quitting.
/// </summary>
public class QuitPanel : BackButtonSupportMonoBehaviour {

	public MarathonPanel marathonPanel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void BackAction ()
	{
		marathonPanel.Close ();
	}
}
