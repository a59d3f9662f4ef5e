/*
 * Shows the price and unlock progress of an item not yet owned and runs its purchase. One of three
 * setters picks a costume, an accessory or a gun. BuyAction then checks the balance and asks for
 * confirmation. Only on confirm does it grant the item, log it, refresh the matching panel and
 * deduct the price.
 */
using UnityEngine;
using UnityEngine.UI;
using Marathon;
using SmartLocalization;

public class CostumeRightIapPanel : MonoBehaviour {

	/// <summary>
	/// The costume last passed to SetCostume; it is bought only when accessary and gunInfo are both
	/// null.
	/// </summary>
	private Costume model;
	private AccessaryInfo accessary;
	private Marathon.GunInfo gunInfo;

	public Text nameText;
	public Text detailText;
	public Text priceText;
	public Button buyButton;
	public Image priceTypeImage;

	public GaugeView missionGaugeView;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clears the accessory and the gun so BuyAction treats a costume as chosen.
	/// </summary>
	public void SetCostume(Costume costume)
	{
		model = costume;
		
		accessary = null;
		gunInfo = null;
		
		nameText.text = model.Name();
		priceText.text = Util.ToFormattedThousands(model.priceGold);
		// The description reports how many birds must be hunted to meet openCondition.
		detailText.text = string.Format ( Util.LocalizedText ( "hunt_x_birds" ), Util.ToFormattedThousands ( costume.openCondition ) );

		// The costume with index 0 can always be bought; any other costume needs the costume named
		// by buyCondition to be owned.
		buyButton.interactable = costume.index == 0 || Marathon.Singleton<CostumeController>.Instance.Contains(costume.buyCondition);
		missionGaugeView.gaugeText.text = Util.ToFormattedThousands(Marathon.Singleton<GameProperty>.Instance.GetKilledBirds())+"/"+Util.ToFormattedThousands(costume.openCondition);
		// Progress is killed birds divided by openCondition; for example, 250 of 1000 gives a
		// portion of 0.25.
		missionGaugeView.SetPortion((float)Marathon.Singleton<GameProperty>.Instance.GetKilledBirds()/(float)costume.openCondition);
	}


	public void SetAccessary(AccessaryInfo info){


		accessary = info;
		// Accessories and guns have no unlock condition here, so buying is always allowed.
		buyButton.interactable = true;
		nameText.text = accessary.Name();
		priceText.text = Util.ToFormattedThousands(accessary.price);
		detailText.text = accessary.GetDetailEffectString();


		// The price icon follows the price type: the coin sprite when IsPriceTypeGold, otherwise
		// the gem sprite used for rubi prices.
		if (info.IsPriceTypeGold) {
			priceTypeImage.sprite = Resources.Load<Sprite>("ui02_coin");
		} else {
			priceTypeImage.sprite = Resources.Load<Sprite>("ui02_gem00");
		}
	}

	public void SetGunInfo(Marathon.GunInfo info)
	{
		gunInfo = info;
		// Clearing accessary makes BuyAction take the gun branch.
		accessary = null;
		buyButton.interactable = true;
		nameText.text = info.Name;
		priceText.text = Util.ToFormattedThousands(info.price);
		detailText.text = info.GetDetailEffectString();

		if (info.IsPriceTypeGold) {
			priceTypeImage.sprite = Resources.Load<Sprite>("ui02_coin");
		} else {
			priceTypeImage.sprite = Resources.Load<Sprite>("ui02_gem00");
		}
	}

	public void BuyAction()
	{
		// Order of checks: an accessory wins over a gun, and a costume is bought only when neither
		// is set.
		if (accessary != null) {
			if (accessary.IsPriceTypeGold) {
				// If the balance check fails, no confirmation is shown and nothing is charged.
				if (Marathon.Singleton<BuyItemCenter>.Instance.CheckCoin (accessary.price)) {
					string s = string.Format(Util.LocalizedText("confirm_buy_message"), accessary.Name());
					Marathon.Singleton<AlertViewController>.Instance.Confirm (s,
						delegate() {
							// The accessory is granted as a subscription lasting durationDays, and
							// the coin is deducted after the panel refresh, all inside the confirm
							// callback.
							Marathon.Singleton<SubscriptionController>.Instance.AddSubscription(accessary.id, accessary.durationDays);
							Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent ("game","buy_accessary_"+accessary.id);
							FindObjectOfType<AccessaryPanel>().Refresh();
							Marathon.Singleton<GameProperty>.Instance.SetCoin(Marathon.Singleton<GameProperty>.Instance.GetCoin() - accessary.price);
						},
						delegate() {
							
						}
					);
				} 
			}
			else {
				
				// Rubi-priced accessories follow the same flow but deduct rubi.
				if (Marathon.Singleton<BuyItemCenter>.Instance.CheckRubi (accessary.price)) {
					string s = string.Format(Util.LocalizedText("confirm_buy_message"), accessary.Name());
					Marathon.Singleton<AlertViewController>.Instance.Confirm (s,
						delegate() {
							Marathon.Singleton<SubscriptionController>.Instance.AddSubscription(accessary.id, accessary.durationDays);
							Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent ("game","buy_accessary_"+accessary.id);
							FindObjectOfType<AccessaryPanel>().Refresh();
							Marathon.Singleton<GameProperty>.Instance.SetRubi(Marathon.Singleton<GameProperty>.Instance.GetRubi() - accessary.price);
						},
						delegate() {
							
						}
					);
				}
				
			}
		} else if (gunInfo != null) {

			if (gunInfo.IsPriceTypeGold) {
				if (Marathon.Singleton<BuyItemCenter>.Instance.CheckCoin (gunInfo.price)) {

					string s = string.Format(Util.LocalizedText("confirm_buy_message"), gunInfo.Name);

					Marathon.Singleton<AlertViewController>.Instance.Confirm (s,
						delegate() {
							// Guns are also granted as timed subscriptions, and their analytics
							// event reuses the accessary event name with the gun's id.
							Marathon.Singleton<SubscriptionController>.Instance.AddSubscription(gunInfo.id, gunInfo.durationDays);
							Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent ("game","buy_accessary_"+gunInfo.id);
							FindObjectOfType<GunPanel>().Refresh();
							Marathon.Singleton<GameProperty>.Instance.SetCoin(Marathon.Singleton<GameProperty>.Instance.GetCoin() - gunInfo.price);
						},
						delegate() {
							
						}
					);
	
				} 
			}
			else {
				// Rubi-priced guns mirror the coin branch above.
				if (Marathon.Singleton<BuyItemCenter>.Instance.CheckRubi (gunInfo.price)) {
					string s = string.Format(Util.LocalizedText("confirm_buy_message"), gunInfo.Name);

					Marathon.Singleton<AlertViewController>.Instance.Confirm (s,
						delegate() {
							Marathon.Singleton<SubscriptionController>.Instance.AddSubscription(gunInfo.id, gunInfo.durationDays);
							Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent ("game","buy_accessary_"+gunInfo.id);
							FindObjectOfType<GunPanel>().Refresh();
							Marathon.Singleton<GameProperty>.Instance.SetRubi(Marathon.Singleton<GameProperty>.Instance.GetRubi() - gunInfo.price);
						},
						delegate() {
							
						}
					);
				}
			}
		} else {

			// Costumes are always paid in coin through priceGold.
			if (Marathon.Singleton<BuyItemCenter>.Instance.CheckCoin (model.priceGold)) {
				Marathon.Singleton<AlertViewController>.Instance.Confirm (string.Format(Util.LocalizedText("confirm_buy_message"),model.Name()),
					delegate() {
						// The costume is added to owned items, then CostumePanel.Refresh switches
						// its right side to the detail view.
						Marathon.Singleton<CostumeController>.Instance.AddItem(model.id, true);
						Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent ("game","buy_csotume_"+model.typeFlag);
						FindObjectOfType<CostumePanel>().Refresh();
						Marathon.Singleton<GameProperty>.Instance.SetCoin(Marathon.Singleton<GameProperty>.Instance.GetCoin() - model.priceGold);
					},
					delegate() {
						
					}
				);

			} 
		}
	}
}
