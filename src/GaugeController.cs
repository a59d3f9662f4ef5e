/*
 * Eases a gauge's x scale toward a fraction of initialScale: SetPortion starts a LerpController
 * move of 0.3, Update ticks it, and the delegate from Start writes each step to localScale.
 */
using UnityEngine;

public class GaugeController : MonoBehaviour {
	public float initialScale;

	LerpController lerpController = new LerpController();
	
	// Use this for initialization
	void Start () {
		lerpController.lerpDelegate += SetScale;
	}
	
	void Update () {
		lerpController.Tick();
	}
	
	void SetScale (Vector3 scale) {
		transform.localScale = scale;
	}
	
	
	public void SetPortion(float percentage)
	{
		// Only x changes: with initialScale 2 and percentage 0.25 the target x is 0.5, while y and
		// z keep their current values.
		Vector3 dest = new Vector3(initialScale*percentage, transform.localScale.y, transform.localScale.z);
		
		lerpController.Lerp (transform.localScale, dest, 0.3f);
	}

	public bool IsLerping()
	{
		return lerpController.isLerping;
	}

	public void Test()
	{
	}

}
