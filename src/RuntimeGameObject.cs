using UnityEngine;
using Marathon;

/// <summary>
/// References to the game scene's UIController, GameController and AudioController. They are null
/// where the scene is not loaded (boot) and go stale when a level load destroys the scene;
/// Refresh (called from Initialize and from GameController.Awake) finds them again.
/// </summary>
public class RuntimeGameObject : Singleton<RuntimeGameObject>
{
	public UIController uiController;
	public GameController gameController;
	public AudioController audioController;

	protected override void Initialize()
	{
		base.Initialize();
		Refresh();
	}

	/// <summary>
	/// Finds each reference that is null or whose object was destroyed.
	/// </summary>
	public void Refresh()
	{
		if (uiController == null)
		{
			uiController = Object.FindObjectOfType<UIController>();
		}
		if (gameController == null)
		{
			gameController = Object.FindObjectOfType<GameController>();
		}
		if (audioController == null)
		{
			audioController = Object.FindObjectOfType<AudioController>();
		}
	}
}
