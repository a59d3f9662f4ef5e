using UnityEngine;
using UnityEngine.UI;
using Marathon;

/// <summary>
/// Collection detail: a bird's level, hunts against the hunts its next level needs, and its coin
/// bonus; Levelup spends the hunts through BirdLevelController.
/// </summary>
public class BirdLevelupPanel : MonoBehaviour
{
	public Text titleText;
	public Text levelText;
	public Text huntText;
	public Text bonusText;
	public Button levelupButton;

	private UniqueBird model;

	/// <summary>
	/// A bird not caught yet (the egg) shows no name. The bonus is the extra coin share over the
	/// bird's base coins: level 1 gives +0%, level 3 +10%.
	/// </summary>
	public void LoadBird(UniqueBird bird)
	{
		model = bird;
		BirdLevelController levels = Singleton<BirdLevelController>.Instance;

		titleText.text = bird.Islock ? "?" : bird.Title();
		levelText.text = Util.TEMPSTRING("Lv.") + levels.GetLevel(bird.id);
		huntText.text = levels.GetHuntBird(bird.id) + "/" + levels.NumberOfBirdForLevelup(bird.id);
		bonusText.text = "+" + Mathf.RoundToInt((levels.BonusRate(bird.id) - 1f) * 100f) + "%";
		levelupButton.interactable = levels.CanLevelup(bird.id);
	}

	/// <summary>
	/// The level-up button: raises the level when enough hunts are in, then refreshes this panel,
	/// the collection's up marks and the shop's collection mark.
	/// </summary>
	public void Levelup()
	{
		BirdLevelController levels = Singleton<BirdLevelController>.Instance;
		if (!levels.CanLevelup(model.id)) {
			return;
		}

		levels.Levelup(model.id);
		LoadBird(model);
		FindObjectOfType<CollectionPanel>().RefreshAllCirclieUniqueBirdItem();
		FindObjectOfType<ItemShopPanel>().RefreshNewMark();
	}
}
