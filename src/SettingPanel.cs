/*
 * Settings screen that toggles music and sound, saves or loads game data through Google Play
 * services, and starts sharing. Each toggle flips its stored flag in GameProperty, and Refresh
 * then shows a stop icon for whichever setting is off. OnEnable also runs Refresh, so the icons
 * match the stored flags whenever the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class SettingPanel : BackButtonSupportMonoBehaviour
{
    public Image musicStopImage;
    public Image soundStopImage;

    public Button saveButton;
    public MarathonPanel marathonPanel;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SaveGame()
    {
        // Saving needs a signed-in Google Play session; without one, an alert asks the player to
        // log in and nothing is saved.
        if (Marathon.Singleton<GooglePlayServiceController>.Instance.IsAuthenticate)
        {
            Marathon.Singleton<GameCenter>.Instance.SaveGame();
        }
        else
        {
            Marathon.Singleton<AlertViewController>.Instance.Show(Marathon.Util.LocalizedText("confirm_need_login_gpg"), null);
        }
    }

    public void LoadGame()
    {
        Marathon.Singleton<GooglePlayServiceController>.Instance.LoadGameData();
    }

    public void ShowSaveGameData()
    {
        Marathon.Singleton<GooglePlayServiceController>.Instance.ShowSelectUI();
    }

    void OnEnable()
    {
        base.OnEnable();
        Refresh();
    }

    public void ToggleMusicOn()
    {
        Marathon.Singleton<GameProperty>.Instance.SetMusicOn(!Marathon.Singleton<GameProperty>.Instance.GetMusicOn());

        // Reads the flag after it was flipped, so muting follows the new setting.
        FindObjectOfType<AudioController>().MuteBackgroundMusic(!Marathon.Singleton<GameProperty>.Instance.GetMusicOn());

        Refresh();
    }

    public void ToggleSoundOn()
    {
        // Only the stored flag and the icon change here; no audio object is told.
        Marathon.Singleton<GameProperty>.Instance.SetSoundOn(!Marathon.Singleton<GameProperty>.Instance.GetSoundOn());

      
        Refresh();
    }

    void Refresh()
    {
        musicStopImage.gameObject.SetActive(!Marathon.Singleton<GameProperty>.Instance.GetMusicOn());
        soundStopImage.gameObject.SetActive(!Marathon.Singleton<GameProperty>.Instance.GetSoundOn());
    }

    public void GotoFanPage()
    {
        // Only records the analytics event.
        Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent("ui", "fanpage_en");
    }

    public void ShareLink()
    {
        Marathon.Singleton<ShareImage>.Instance.ShareOsContentTypeText();
    }

    public void Hide()
    {
        marathonPanel.Close();
    }
}
