using UnityEngine;
using Marathon;
using UnityEngine.UI;

public class PausePanel : BackButtonSupportMonoBehaviour {

	public Image musicStopImage;

	public Image soundStopImage;

	public Button restartButton;

	// Use this for initialization
	void Start () 
	{
		Refresh ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The base class handles closing the panel first, then the game resumes.
	/// </summary>
	public override void BackAction()
	{
		base.BackAction();
		GameObject.FindObjectOfType<GameController>().Resume();
	}
	
	void OnEnable()
	{
		base.OnEnable();
		Refresh ();
		AdMobCenter.Instance.ShowBottomBanner();
		// Restart is disabled in challenge mode.
		restartButton.interactable = !GameObject.FindObjectOfType<GameController>().isDeathMode;
	}
	
	void OnDisable()
	{
		base.OnDisable();
		AdMobCenter.Instance.HideBottomBanner();
	}
	
	public void ToggleMusicOn()
	{
		GameProperty.Instance.SetMusicOn(! GameProperty.Instance.GetMusicOn());
		// Background music is muted right away.
		GameObject.FindObjectOfType<AudioController>().MuteBackgroundMusic(!GameProperty.Instance.GetMusicOn());
		Refresh();
	}

	public void ToggleSoundOn()
	{
		// The sound setting is only stored, with no audio call here.
		GameProperty.Instance.SetSoundOn(! GameProperty.Instance.GetSoundOn());
		Refresh();
	}

	private void Refresh ()
	{
		musicStopImage.gameObject.SetActive (!GameProperty.Instance.GetMusicOn());
		soundStopImage.gameObject.SetActive (!GameProperty.Instance.GetSoundOn ());
	}

}
