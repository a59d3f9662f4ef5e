/*
 * Toggles an activity indicator by activating or deactivating its GameObject; the static Show and
 * Hide reach the one instance through the singleton's uiController.
 */
using UnityEngine;

public class ActivityIndicatorController : MonoBehaviour
{
    public bool IsShow
    {
        get
        {
            // activeSelf is only this object's own flag, so this reads true even while an inactive
            // parent keeps it hidden.
            return this.gameObject.activeSelf;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show()
    {
        this.gameObject.SetActive(true);
    }

    public void hide()
    {
        this.gameObject.SetActive(false);
    }

    public static void Show()
    {
        // With no uiController the call does nothing, so calls made before it exists are dropped
        // rather than queued.
        if (Marathon.Singleton<RuntimeGameObject>.Instance.uiController != null)
        {
            Marathon.Singleton<RuntimeGameObject> .Instance.uiController.activityIndicatorController.show();
        }
    }

    public static void Hide()
    {
        if (Marathon.Singleton<RuntimeGameObject>.Instance.uiController != null)
        {
            Marathon.Singleton<RuntimeGameObject>.Instance.uiController.activityIndicatorController.hide();
        }
    }
}
