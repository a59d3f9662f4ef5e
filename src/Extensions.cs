using UnityEngine;

/// <summary>
/// Extension methods on Unity types used across the game.
/// </summary>
public static class Extensions
{
	/// <summary>
	/// Destroys every child of the transform (at the end of the frame, like Destroy).
	/// </summary>
	public static void DestroyChildren(this Transform transform)
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(transform.GetChild(i).gameObject);
		}
	}

	public static void SetX(this Transform transform, float x)
	{
		Vector3 p = transform.position;
		transform.position = new Vector3(x, p.y, p.z);
	}

	public static void SetY(this Transform transform, float y)
	{
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x, y, p.z);
	}

	/// <summary>
	/// Plays the state from its start at once, even when it is already playing.
	/// </summary>
	public static void PlayDirect(this Animator animator, string stateName)
	{
		animator.Play(stateName, 0, 0f);
	}
}
