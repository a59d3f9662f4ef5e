using UnityEngine;

/// <summary>
/// Counts a number up from one value to another over a duration; the owner polls currentNumber()
/// each frame and CountingFinish to know when it is done. identifier tells the owner which value
/// is being counted.
/// </summary>
public class NumberCounter : MonoBehaviour
{
	public int identifier;

	private int fromNumber;
	private int toNumber;
	private float duration;
	private float elapseTime;
	private bool counting;

	public bool CountingFinish
	{
		get { return !counting; }
	}

	public void StartCount(int from, int to, float duration)
	{
		fromNumber = from;
		toNumber = to;
		this.duration = duration;
		elapseTime = 0f;
		counting = duration > 0f;
	}

	public int currentNumber()
	{
		if (!counting)
		{
			return toNumber;
		}
		return fromNumber + (int)((toNumber - fromNumber) * (elapseTime / duration));
	}

	void Update()
	{
		if (counting)
		{
			elapseTime += Time.deltaTime;
			if (elapseTime >= duration)
			{
				elapseTime = duration;
				counting = false;
			}
		}
	}
}
