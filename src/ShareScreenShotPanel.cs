/*
 * Shows the captured screenshot whenever the panel is enabled, and on back resumes the game if it
 * was paused.
 */
using UnityEngine;
using Marathon;
using UnityEngine.UI;

public class ShareScreenShotPanel : BackButtonSupportMonoBehaviour 
{
    public RawImage  rawImage;
    public ScreenShot screenShot;

    void Start () 
    {
    
    }
    
    void Update () 
    {
    
    }

    public void GasconadeAction()
    {
    }

    public void SaveAction()
    {
    }

    public override void BackAction()
    {
        base.BackAction();

        // FindObjectOfType returns null when no GameController is in the scene, so the next line
        // assumes one exists.
        GameController gameController = GameObject.FindObjectOfType<GameController>();

        if (gameController.gameStatus == GameController.GAMESTATUS.PAUSE)
        {
            gameController.Resume();
        }
    }

    void OnEnable()
    {
        base.OnEnable();
        rawImage.texture = screenShot.getTexture2D();
    }
}
