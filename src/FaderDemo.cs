/*
 * Pressing the 1 key fades the screen out, logs a message while faded, then fades back in.
 */
using UnityEngine;

public class FaderDemo : MonoBehaviour
{
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            Fader.Instance.FadeOutAndIn(delegate{
                Debug.Log("I'm faded out. I can do something now before fading back in");
            },null);
        }
    }
}
