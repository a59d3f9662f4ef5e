using UnityEngine;
using Marathon;

/// <summary>
/// Holds a reference to the "new" marker object of one bird cell on the game-over screen.
/// </summary>
public class GameoverCircleBirdCell : MonoBehaviour {
    public GameObject newMrak;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    	
	}
}
