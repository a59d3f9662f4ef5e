using UnityEngine;
using UnityEngine.UI;

public class GaugeView : MonoBehaviour {
	public GaugeController gaugeController;
	public Text gaugeText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Forwards to gaugeController, so that reference must be assigned in the inspector.
	/// </summary>
	public void SetPortion(float portion)
	{
		gaugeController.SetPortion (portion);
	}
}
