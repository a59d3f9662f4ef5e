/*
 * Fits the camera viewport to a 16:9 area centred on the screen once at start, with bars above and
 * below on narrower screens and at the sides on wider ones.
 */
using UnityEngine;

public class CustomCamera : MonoBehaviour
{
	void Start ()
	{
		GL.Clear (false, true, new Color (0.0f, 0.0f, 0.0f));
		
		float targetAspect = 16.0f / 9.0f;
		float screenAspect = (float)Screen.width / (float)Screen.height;
		// Example: a 4:3 screen gives 1.333 / 1.778 = 0.75, so the height is 0.75 at y 0.125. A
		// 21:9 screen gives 1.3125, so the width is about 0.762 at x 0.119.
		float length = screenAspect / targetAspect;
		
		Camera camera = GetComponent<Camera>();
		if (length < 1.0f)
		{
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = length;
			rect.x = 0;
			rect.y = (1.0f - length) / 2.0f;
			
			camera.rect = rect;
		}
		else
		{
			float invertLength = 1.0f / length;
			Rect rect = camera.rect;
			
			rect.width = invertLength;
			rect.height = 1.0f;
			rect.x = (1.0f - invertLength) / 2.0f;
			rect.y = 0.0f;
			
			camera.rect = rect;
		}		
	}

	void Update () {
	}
}
