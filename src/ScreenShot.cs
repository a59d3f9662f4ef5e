using UnityEngine;

/// <summary>
/// Gives the screen capture shown by the share panel. Nothing is rendered here, so the capture is
/// a blank texture of the screen's size.
/// </summary>
public class ScreenShot : MonoBehaviour
{
	public Texture2D getTexture2D()
	{
		return new Texture2D(Screen.width, Screen.height);
	}
}
