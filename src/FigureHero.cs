/*
 * Shows the hero figure: on Start it loads the back and front costume sprites for the saved
 * costume ID, then the balloon accessories and gun unless the figure is a preview. Sprites are
 * loaded from Resources by joining a folder prefix ("costume/", "accessary/", "gun/") to a name
 * taken from the matching info record. A click whose 2D ray hits this object's own collider plays
 * one of the idle animations at random.
 */
using Marathon;
using UnityEngine;

public class FigureHero : MonoBehaviour 
{
	public SpriteRenderer backCostumeAtMain;
	public SpriteRenderer frontCostumeAtMain;
	public SpriteRenderer frontGunAtMain;
	public GameObject ballonAccessary;
	public GameObject balloonLeftObject;
	public GameObject balloonRightObject;
	public SpriteRenderer ballonSprite;
	public SpriteRenderer ballloonLeftSprite;
	public SpriteRenderer balloonRightSprite;

	public Animator animator;
	public bool bPreviewCharacter = false;

	/// <summary>
	/// Animator state names; PlayRandomAnimation picks one by index, so each entry must name a
	/// state the animator has.
	/// </summary>
	string[] animationNames = new string[] {
		"cha_stand01",
		"cha_stand02",
		"cha_stand03",
		"cha_stand04",
		"cha_standReload"
	};

	void Start ()
	{
		int costume_id = Marathon.Singleton<GameProperty>.Instance.GetCostumeID();
		Costume costume = Singleton<CostumeInfoParser>.Instance.GetCostumeByID(costume_id);
		SetApperance (costume);

		RefreshGunAndAccessary ();
	}


	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit=Physics2D.GetRayIntersection(ray,Mathf.Infinity);
			// Only a collider on this very transform counts; a hit on a child's collider does not
			// trigger the animation.
			if(hit.collider!=null&&hit.collider.transform==transform)
			{
				Debug.Log("FigueCat ray cast success");
				PlayRandomAnimation();
			}
		}

	}

	public void SetApperance(Costume costume)
	{
		// An invalid costume leaves the current sprites unchanged rather than clearing them.
		if (!costume.isValid) 
		{
			return;
		}

		backCostumeAtMain.sprite = Resources.Load<Sprite>("costume/"+costume.backCostumeName);
		frontCostumeAtMain.sprite = Resources.Load<Sprite>("costume/"+costume.frontCostumeName);
	}

	public void SetAccessary()
	{
		// Hiding all three balloon objects first keeps a previous layout from staying visible; a
		// count of 0 or more than 2 shows none.
		ResetAccessary ();
		int count = Singleton<BalloonController>.Instance.ballonList.Count;
		// One balloon uses the centred object; two use the left and right objects for items 0 and
		// 1. A null info only hides that slot.
		if (count == 1) 
		{
			int ballonID = Singleton<BalloonController>.Instance.GetItem (0);
			AccessaryInfo info = Singleton<AccessaryInfoParser>.Instance.GetAccessaryInfoByID (ballonID);
			if (info != null) 
			{
				ballonAccessary.SetActive (true);
				ballonSprite.sprite = Resources.Load<Sprite> ("accessary/" + info.prefebsName);
			}
		} 
		else if (count == 2) 
		{
			int ballonID = Singleton<BalloonController>.Instance.GetItem (0);
			AccessaryInfo info = Singleton<AccessaryInfoParser>.Instance.GetAccessaryInfoByID (ballonID);
			if (info != null) 
			{
				balloonLeftObject.SetActive (true);
				ballloonLeftSprite.sprite = Resources.Load<Sprite> ("accessary/" + info.prefebsName);
			}

			ballonID = Singleton<BalloonController>.Instance.GetItem (1);
			info = Singleton<AccessaryInfoParser>.Instance.GetAccessaryInfoByID (ballonID);
			if (info != null) 
			{
				balloonRightObject.SetActive (true);
				balloonRightSprite.sprite = Resources.Load<Sprite> ("accessary/" + info.prefebsName);
			}
		}
	}

	public void ResetCostume()
	{
		backCostumeAtMain.sprite=null;
		frontCostumeAtMain.sprite=null;
	}

	public void SetGun(GunInfo info)
	{
		// A null gun falls back to ID 5001 through ResetGun, which passes that lookup back into
		// this method, so the fallback needs ID 5001 to resolve to a non-null entry.
		if (info == null) 
		{
			ResetGun ();
			return;
		}
		frontGunAtMain.sprite = Resources.Load<Sprite>("gun/"+info.frontCostumeName);
	}

	public void ResetGun()
	{
		GunInfo defaultGun = Singleton<GunInfoParser>.Instance.GetGunInfoByID (5001);
		SetGun (defaultGun);
	}

	public void ResetAccessary()
	{
		ballonAccessary.SetActive (false);
		balloonLeftObject.SetActive (false);
		balloonRightObject.SetActive (false);
	}

	public void RefreshGunAndAccessary()
	{
		// Preview figures keep whatever gun and accessory sprites they already have.
		if (bPreviewCharacter) 
		{
			return;
		}

		SetAccessary ();
		int gun_id = Marathon.Singleton<GameProperty>.Instance.GetHeroGunID();
		SetGun (Singleton<GunInfoParser>.Instance.GetGunInfoByID (gun_id));
	}

	public void PlayRandomAnimation()
	{
		// The int overload excludes the upper bound, so the index runs 0 to 4 for the five names.
		int random = UnityEngine.Random.Range (0,animationNames.Length);
		animator.Play (animationNames[random]);
	}

	public void PlayGameoverAnimation()
	{
		animator.Play ("cha_end");
	}

}
