/*
 * Widens the view of an orthographic camera on screens narrower than targetAspect by raising its
 * orthographicSize once at start.
 */
namespace Marathon
{
    using UnityEngine;

    public class AspectRatioScript : MonoBehaviour
    {
        public float targetAspect;

        // Use this for initialization
        void Start()
        {
            float windowaspect = (float)Screen.width / (float)Screen.height;
            float scaleheight = windowaspect / targetAspect;
            Camera camera = GetComponent<Camera>();

            // For example, 4:3 against 16:9 gives 0.75, so size 5 becomes about 6.67.
            if (scaleheight < 1.0f)
            {
                camera.orthographicSize = camera.orthographicSize / scaleheight;
            }
        }
    }
}
