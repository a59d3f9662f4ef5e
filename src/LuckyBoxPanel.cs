/*
 * Shows a reward box popup and credits the reward when it is opened. Show(int) stores the amount,
 * plays the box-open animation and sets the icon and text from rewardType, so rewardType must be
 * set first, as the three-argument overload does before also swapping box sprites by box level.
 * OnEnable hides the button, text and icon until the animation event PrepareOpenBoxEvent reveals
 * them. OpenReward closes the panel and adds the stored amount to the matching GameProperty
 * balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;

public class LuckyBoxPanel : MonoBehaviour
{
	public Image lockBoxImage;
	public Image unLockBoxImage;
	public Image rewardImage;
	public Text rewardText;
	public Animator animator;
	public GamblePanel.REWARD_TYPE rewardType;
	public Button rewardButton;
	/// <summary>
	/// Set by Show and consumed by OpenReward, which resets it to 0 so a repeated call adds
	/// nothing.
	/// </summary>
	int reward;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	/// <summary>
	/// Runs whenever the panel goes from inactive to active, so reward parts stay hidden until the
	/// open animation reaches its event.
	/// </summary>
	void OnEnable()
	{
		rewardButton.gameObject.SetActive(false);
		rewardText.gameObject.SetActive(false);
		rewardImage.gameObject.SetActive(false);
	}

	public void OpenReward()
	{
		Hide ();

		// Any other reward type credits nothing, though the amount is still cleared below.
		if (rewardType == GamblePanel.REWARD_TYPE.RUBI)
			Singleton<GameProperty>.Instance.AddRubi (reward);
		else if (rewardType == GamblePanel.REWARD_TYPE.GOLD)
			Singleton<GameProperty>.Instance.AddCoin (reward);
		else if (rewardType == GamblePanel.REWARD_TYPE.DEATHMODE_TICKET)
			Singleton<GameProperty>.Instance.SetHeroDeathModeTicket (Singleton<GameProperty>.Instance.GetHeroDeathModeTicket () + reward);

		reward = 0;
	}

	public void Show(int value)
	{
		gameObject.SetActive (true);

		Singleton<RuntimeGameObject>.Instance.audioController.PlayGetUniqueBird ();

		reward = value;
		animator.Play("gui_boxopen");

		if (rewardType == GamblePanel.REWARD_TYPE.RUBI)
		{
			rewardImage.sprite = Resources.Load<Sprite> ("ui02_gem02");
			rewardText.text = string.Format(Util.LocalizedText("x_rubi"), reward);
		}
		else if (rewardType == GamblePanel.REWARD_TYPE.GOLD)
		{
			rewardImage.sprite = Resources.Load<Sprite> ("ui02_cash01");
			rewardText.text = string.Format(Util.LocalizedText("x_coin_charge"), Util.ToFormattedThousands(reward));
		}
		else if (rewardType == GamblePanel.REWARD_TYPE.DEATHMODE_TICKET)
		{
			rewardImage.sprite = Resources.Load<Sprite> ("ui02_ticket");
			// Unlike the other two types, this label is fixed text and does not show the amount.
			rewardText.text = "DEATHMODE TICKET";
		}
	}

	// 보상에 따라 상자의 모양을 다르게 설정
	public void Show(int value ,GamblePanel.REWARD_TYPE type ,GamblePanel.BOX_TYPE boxType)
	{
		rewardType = type;
		// Box sprites are set after Show; a box type other than these three levels keeps the
		// previous sprites.
		Show (value);

		if (boxType == GamblePanel.BOX_TYPE.LV1_BOX)
		{
			lockBoxImage.sprite = Resources.Load<Sprite>("ui04_gamble/ui04_gamBox00");
			unLockBoxImage.sprite = Resources.Load<Sprite>("ui04_gamble/ui04_gamBox001");
		}
		else if (boxType == GamblePanel.BOX_TYPE.LV2_BOX)
		{
			lockBoxImage.sprite = Resources.Load<Sprite>("ui04_gamble/ui04_gamBox01");
			unLockBoxImage.sprite = Resources.Load<Sprite>("ui04_gamble/ui04_gamBox011");
		}
		else if (boxType == GamblePanel.BOX_TYPE.LV3_BOX)
		{
			lockBoxImage.sprite = Resources.Load<Sprite>("ui04_gamble/ui04_gamBox02");
			unLockBoxImage.sprite = Resources.Load<Sprite>("ui04_gamble/ui04_gamBox021");
		}
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}

	// 박스를 여는 에니메이션에서 이벤트로 메소드 호출.
	public void PrepareOpenBoxEvent()
	{
		rewardButton.gameObject.SetActive(true);
		rewardText.gameObject.SetActive(true);
		rewardImage.gameObject.SetActive (true);
	}
}
