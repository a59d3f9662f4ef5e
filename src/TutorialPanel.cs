/*
 * Shows tutorial text and completes the tutorial when it is dismissed. ForcedShow types its text
 * out letter by letter at 0.07 seconds per character, hiding the exit button and ignoring back
 * until the text is done or Skip ends it. Show sets the whole text at once, and only for a
 * tutorial not yet completed. Dismissing marks selectedType complete and then runs the stored
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class TutorialPanel : BackButtonSupportMonoBehaviour 
{
    public Text descriptionText;
    public GameObject exitButton;

    private TutorialController.TYPE selectedType = TutorialController.TYPE.NONE;
    private const float perTextAnimatingTime = 0.07f;
    private System.Action okAction;
    private bool textAnimating = false;
    private string title;
    private float elapseTime = 0f;
    private float totalTextAnimatingTime;

    void Start ()
    {
        FindObjectOfType<UIController>().ingamePanel.RearrangeByNoAds();
    }

    void Update ()
    {
        if (textAnimating)
        {
            elapseTime += Time.deltaTime;

            if (elapseTime >= totalTextAnimatingTime)
            {
                OnTextAnimatingEnd();
            }
            else
            {
                // Characters appear in proportion to time: a 20-character text takes 1.4 seconds,
                // and at 0.7 seconds 0.7 / 1.4 * 20 = 10 characters are visible.
                int textIndex = (int)(elapseTime / totalTextAnimatingTime * title.Length);
                descriptionText.text = title.Substring(0, textIndex);
            }
        }
    }

    public override void BackAction()
    {
        // Back is ignored while the text is still appearing, so the tutorial cannot be closed
        // mid-animation.
        if (!textAnimating)
        {
            ExitButtonAction();
            base.BackAction();
        }
    }

    void OnTextAnimatingEnd()
    {
        textAnimating = false;
        descriptionText.text = title;
        exitButton.SetActive(true);
    }

    public void ForcedShow(TutorialScene.PHASE type, System.Action theAction)
    {
        descriptionText.text = string.Empty;
        elapseTime = 0f;
        // Resets to NONE, so dismissing a forced tutorial passes NONE to CompleteTutorial rather
        // than a real type.
        selectedType = TutorialController.TYPE.NONE;
        gameObject.SetActive(true);
        okAction = theAction;
        title = Marathon.Util.LocalizedText(Marathon.Singleton<TutorialInfoParser>.Instance.GetTutorialInfo((int)type).description_key);
        textAnimating = true;
        totalTextAnimatingTime = perTextAnimatingTime * title.Length;
        exitButton.SetActive(false);
    }

    public void Show(TutorialController.TYPE type, System.Action theAction)
    {
        if (!Marathon.Singleton<TutorialController>.Instance.IsCompleteTutorial(type))
        {
            selectedType = type;
            okAction = theAction;
            gameObject.SetActive(true);
            descriptionText.text = Marathon.Util.LocalizedText(Marathon.Singleton<TutorialInfoParser>.Instance.GetTutorialInfo((int)type).description_key);
        }
    }

    public void ExitButtonAction()
    {
        gameObject.SetActive(false);
        Marathon.Singleton<TutorialController>.Instance.CompleteTutorial(selectedType);

        if (okAction != null)
        {
            okAction();
        }
    }

    public void Skip()
    {
        if (textAnimating)
        {
            OnTextAnimatingEnd();
        }
    }
}
