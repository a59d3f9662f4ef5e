/*
 * Drives the player character's look and animations. Start restores the saved costume and gun
 * through GameProperty and draws the balloons held by BalloonController. The appearance setters
 * take a preview flag: without it they save the chosen ID, and with it they only change what is
 * shown. RefreshAccessary clears every balloon slot first, then fills one center slot or a left
 * and right pair depending on how many balloons are listed. The other methods play Animator states
 * and forward resets to the two AimController components.
 */
using UnityEngine;
using Marathon;

public class Hero : MonoBehaviour {
	
	public GameObject leftAim;
	public GameObject rightAim;
	public GameObject leftGun;
	public GameObject rightGun;
	public STAT stat;
	public Costume costume;
	public SpriteRenderer backCostume;
	public SpriteRenderer leftGunSpriteRenderer;
	public SpriteRenderer rightGunSpriteRenderer;
	public GameObject ballonAccessary;
	public GameObject balloonLeftObject;
	public GameObject balloonRightObject;
	public SpriteRenderer ballonSprite;
	public SpriteRenderer ballloonLeftSprite;
	public SpriteRenderer balloonRightSprite;
	public FigureHero figureHero;
	public bool hasAutoShotGun;
	// Use this for initialization
	void Start () {
		// Start passes false for preview, so the costume and gun IDs just read are written back
		// unchanged, and hasAutoShotGun is set from the saved gun.
		int costumeID = GameProperty.Instance.GetCostumeID();
		costume = CostumeInfoParser.Instance.GetCostumeByID(costumeID);
		SetApperance(costume, false);

		RefreshAccessary();
		
		int gunID = GameProperty.Instance.GetHeroGunID();
		
		SetGun(GunInfoParser.Instance.GetGunInfoByID(gunID), false);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayStartAnimation()
	{
		gameObject.SetActive(true);
		GetComponent<Animator>().PlayDirect("gameCha_start");
		leftGun.GetComponent<Animator>().Play("gameGun_start");
        rightGun.GetComponent<Animator>().Play("gameGun_start");
	}
	
	public void PlayAngryAnimation()
	{
		GetComponent<Animator>().PlayDirect("gameCha_angry");
	}
	
	public void PlayShotAnimation()
	{
		GetComponent<Animator>().PlayDirect("gameCha_shot");
	}
	
	public void PlayReloadAnimation()
	{
		GetComponent<Animator>().PlayDirect("gameCha_reload");
		leftGun.GetComponent<Animator>().PlayDirect("gameGun_reload");
		rightGun.GetComponent<Animator>().PlayDirect("gameGun_reload");
	}
	
	public void LeftShot()
	{
		PlayShotAnimation();
		
		 // Both branches play gameGun_shot02, so rage mode and normal mode show the same gun clip
		 // here; RightShot follows the same shape.
		 if (RuntimeGameObject.Instance.gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)
		{
			leftGun.GetComponent<Animator>().PlayDirect("gameGun_shot02");
		}
		else
		{
			leftGun.GetComponent<Animator>().PlayDirect("gameGun_shot02");
		}
		
	}
		
	public void RightShot()
	{	
		PlayShotAnimation();
		
		if (RuntimeGameObject.Instance.gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)
		{
			rightGun.GetComponent<Animator>().PlayDirect("gameGun_shot02");
		}
		else
		{
			rightGun.GetComponent<Animator>().PlayDirect("gameGun_shot02");
		}
	}
	
	public void SetApperance(Costume costume, bool bPreview)
	{
		// An invalid costume returns before anything is saved or drawn, leaving the previous look
		// in place.
		if (!costume.isValid)
			return;
			
		if (!bPreview)
			GameProperty.Instance.SetCostumeID(costume.id);
		
		// The back sprite is loaded by name from the Resources costume folder; if no asset
		// matches, Resources.Load gives null and the back sprite is cleared.
		backCostume.sprite = (Sprite)Resources.Load("costume/"+costume.backCostumeName, typeof(Sprite));	
		figureHero.SetApperance(costume);
	}
	
	public void RefreshAccessary()
	{
		// Because every slot is hidden first, a list of 0 balloons, or of 3 or more, leaves none
		// shown.
		ResetAccessary();
		int size = BalloonController.Instance.ballonList.Count;
		
		if (size == 1) {
			int ballonId = BalloonController.Instance.GetItem(0);

			AccessaryInfo info = AccessaryInfoParser.Instance.GetAccessaryInfoByID(ballonId);
			
			// An ID with no AccessaryInfo leaves its slot hidden rather than failing.
			if (info != null) {
				ballonAccessary.SetActive(true);
				ballonSprite.sprite = Resources.Load<Sprite>("accessary/"+info.prefebsName);
			}			
		} else if (size == 2)
		{
			int ballonID = BalloonController.Instance.GetItem(0);
			AccessaryInfo info = AccessaryInfoParser.Instance.GetAccessaryInfoByID(ballonID);
			if (info != null) {
				balloonLeftObject.SetActive(true);
				ballloonLeftSprite.sprite = Resources.Load<Sprite>("accessary/"+info.prefebsName);
			}
			
			int ballonRightID = BalloonController.Instance.GetItem(1);
			
			AccessaryInfo infoRight = AccessaryInfoParser.Instance.GetAccessaryInfoByID(ballonRightID);
			if (infoRight != null) {
				balloonRightObject.SetActive(true);
				balloonRightSprite.sprite = Resources.Load<Sprite>("accessary/" +infoRight.prefebsName);
			}
			
		}
		figureHero.SetAccessary();
	}

	public void SetAccessary(int balloonID, bool bPreview)
	{
		// A preview balloon is added only long enough for RefreshAccessary to draw it, then
		// removed again, so it stays on screen until the next refresh.
		BalloonController.Instance.AddItem(balloonID, !bPreview);
		RefreshAccessary();
		if (bPreview)
			BalloonController.Instance.RemoveItem(balloonID);
		
	}

	public void SetGun(GunInfo info, bool bPreview)
	{
		
		if (!bPreview)
		{
			GameProperty.Instance.SetHeroGunID(info.id);
			// hasAutoShotGun changes only on a real selection; a previewed gun swaps the sprites
			// without changing it.
			hasAutoShotGun = info.IsAutoShot;
		}
		
		Sprite sprite = Resources.Load<Sprite>("gun/"+info.backCostumeName);
		
		leftGunSpriteRenderer.sprite = sprite;
		rightGunSpriteRenderer.sprite = sprite;

		figureHero.SetGun(info);
	}
	
	public void ResetGun()
	{
		// Loads gun 5001, the GameProperty default, and passes false so that the reset is saved.
		GunInfo info = GunInfoParser.Instance.GetGunInfoByID(5001);
		SetGun(info, false);
		figureHero.ResetGun();
	}
	
	public void ResetCostume()
	{
		// Only the displayed costume is cleared; the saved costume ID stays as it was.
		backCostume.sprite = null;
		figureHero.ResetCostume();
	}
	
	public void ResetAccessary()
	{
		ballonAccessary.SetActive(false);
		balloonLeftObject.SetActive(false);
		balloonRightObject.SetActive(false);
		
		ballonSprite.sprite = null;
		ballloonLeftSprite.sprite = null;
		balloonRightSprite.sprite = null;
		
		figureHero.ResetAccessary();
		
	}

	public void ResetAims()
	{
		leftAim.GetComponent<AimController>().Reset();
		rightAim.GetComponent<AimController>().Reset();
	}
	
	public void SetTutorialModeAims(bool bTutorial)
	{
		leftAim.GetComponent<AimController>().SetTutorialMode(bTutorial);
		rightAim.GetComponent<AimController>().SetTutorialMode(bTutorial);
	}
}
