using UnityEngine;

/// <summary>
/// Moves a Vector3 in a straight line from start to end over a time (in game time), sending each
/// step to lerpDelegate from Tick. Like Marathon.BezierController, but linear.
/// </summary>
public class LerpController
{
	public delegate void LerpDelegate(Vector3 pos);

	public Vector3 startPos;
	public Vector3 endPos;
	public float duringTime;
	public bool isLerping;

	public LerpDelegate lerpDelegate;

	private float startTime;

	public LerpController()
	{
	}

	/// <summary>
	/// lerpDelegate must be set before Tick runs.
	/// </summary>
	public void Lerp(Vector3 start, Vector3 end, float time)
	{
		isLerping = true;
		duringTime = time;
		startTime = Time.time;

		startPos = start;
		endPos = end;
	}

	/// <summary>
	/// Sends the current position; the last step lands exactly on the end and stops.
	/// </summary>
	public void Tick()
	{
		if (isLerping)
		{
			float t = duringTime > 0f ? (Time.time - startTime) / duringTime : 1f;
			if (t >= 1f)
			{
				t = 1f;
				isLerping = false;
			}
			Vector3 v = new Vector3(startPos.x + (endPos.x - startPos.x) * t,
				startPos.y + (endPos.y - startPos.y) * t,
				startPos.z + (endPos.z - startPos.z) * t);
			lerpDelegate(v);
		}
	}
}
