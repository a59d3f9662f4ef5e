/*
 * Spawns birds on a timer while the game is in START or RAGEMODE. Each bird flies a Bezier curve
 * from a random left anchor to a random right anchor through a random control point. GetRandomBird
 * picks the bird model in layers: a rage-mode event or normal bird, then a weighted item bird
 * outside rage mode, then a normal or unlocked unique bird, then tutorial and key-bird overrides.
 * It then builds the prefab from Resources. The emitter reads GameController's weights and timings
 * and writes back its rage event flag and keyBirdApperTime.
 */
using UnityEngine;
using System.Collections.Generic;
using Marathon;


public class BirdEmitter : MonoBehaviour {
	
	public PrefebsController prefebsController = null;
	public GameController gameController = null;
	public bool moveLeftToRight;
	public float delay = 0f;
	
	/// <summary>
	/// elapseTime starts at the base emitTime, so the first bird appears once slightly more than
	/// delay seconds of play have passed.
	/// </summary>
	private float elapseTime = 2;
	private float emitTime = 2;

	// Use this for initialization
	void Start () {
		emitTime += delay;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameController.gameStatus == GameController.GAMESTATUS.START || 
			gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)
		{
			CheckEmit();
		}
	}
	
	void CheckEmit()
	{
		if (elapseTime > emitTime)
		{
			elapseTime = 0;
			Emit();
			// Every later interval is random between 1 and 3 seconds, so delay only shifts the
			// first emission.
			emitTime = Random.Range(1.0f, 3.0f);
		}
		else
		{
			// Time builds up only while Update calls CheckEmit, so time in any other game status
			// does not count toward the next bird.
			elapseTime += Time.deltaTime;
		}
	}
	
	public void Emit()
	{
		// The integer Random.Range excludes its maximum, so indices run 0 to 3, and each anchor
		// array needs at least four entries.
		int index = Random.Range(0, 4);
		Vector3 startPoint = gameController.emitLeftPoints[index].transform.position; 
		index = Random.Range(0, 4);
		Vector3 middlePoint =  gameController.emitControlPoints[index].transform.position;
		index = Random.Range(0, 4);
		Vector3 endPoint = gameController.emitRightPoints[index].transform.position;

		GameObject birdObj = GetRandomBird();
		Bird bird = birdObj.GetComponent<Bird>();
		// The new bird is parked at (200, 200, 0) before its path is set.
		birdObj.transform.position = new Vector3(200, 200, 0);
		bird.MoveLeft = this.moveLeftToRight;
		if(this.moveLeftToRight )
		{
			bird.SetBezier(startPoint, endPoint, middlePoint, bird.Model.RandomSpeed());
		}
		else
		{
			// For right-to-left flight the start and end anchors are swapped, so one set of
			// anchors serves both directions.
			bird.SetBezier(endPoint, startPoint, middlePoint, bird.Model.RandomSpeed());
		}
	}

	public void TutorialEmit(bool bLeft)
	{
		moveLeftToRight = bLeft;
		this.Emit();
	}

	private GameObject GetRandomBird()
	{
		int index = -1;
		UniqueBird birdInfo = null;
		if (gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)		
		{
			int random = Random.Range(0, 101); // 0 ~ 100
			// Example: uniqueBirdProbability 30 and uniqueBirdWeight 0.5 give a threshold of 30 +
			// 70 × 0.5 = 65. Rolls from 65 to 100 pick index 0 to 3. Lower rolls leave index at -1
			// for the general choice further down.
			if (random >= gameController.rageInfo.uniqueBirdProbability + ((100 - gameController.rageInfo.uniqueBirdProbability) * gameController.uniqueBirdWeight)) 
			{
				index = Random.Range(0, 4);
			}
			
			// The event bird is sent once per rage. Setting bPresentEventBird stops it from
			// repeating, and this choice overrides the roll above.
			if (! gameController.rageInfo.bPresentEventBird)
			{
				index = gameController.rageInfo.index;
				birdInfo = Singleton<UniqueBirdInfoParser>.Instance.GetEventBird(index);
				gameController.rageInfo.bPresentEventBird = true;
			}
		}

		// GetRandomItemBird returns null in rage mode, so an item bird replaces the choice only
		// outside rage.
		UniqueBird itemBird = GetRandomItemBird();
		
		if (null != itemBird)
		{
			birdInfo = itemBird;
		}

		if (null == birdInfo)
		{
			if (index == -1)
			{
				int random = Random.Range(0, 100);
				// Example: weight 0 gives adjust 33, so about a third of rolls pick one of the
				// first four birds. At weight 0.5 or more, adjust is 0 or below and the unique
				// branch always runs.
				int adjust = 33 - (int)(66 * gameController.uniqueBirdWeight);
				if (random < adjust)
				{
					index = Random.Range(0, 4);
				}
				else
				{
					// max is one past the unlocked unique count, so Random.Range(0, max) picks
					// from index 0 to that count.
					int max = Singleton<GameProperty>.Instance.GetUniqueBirdCount()+1;
					// The next locked bird is forced only if it exists, the kill count is above
					// its openCount, the game is not in rage mode and, below, not in death mode.
					bool condition = (max < Marathon.Singleton<UniqueBirdInfoParser>.Instance.infos.Count && Singleton<GameProperty>.Instance.GetKilledBirds() > Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(max).openCount && (! (gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)));
					if (condition && !gameController.isDeathMode)
					{
						index = max;
						Singleton<GameProperty>.Instance.SetKilledBirds(Singleton<GameProperty>.Instance.GetKilledBirds()); // for see open progress status 
					}
					else
					{
						index = Random.Range(0, max); 
					}
				}	
			}
			birdInfo = Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(index); 
		}
		
		// Tutorial
		if (gameController.IsTutorial)
		{
			// In the tutorial, every earlier choice is dropped for one of the first four birds.
			index = Random.Range(0, 4);
			birdInfo = Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(index); 
		}
		
		
		if (! birdInfo.isItemBird) {
			// Any non-item bird can be turned into the key bird. keyBirdApperTime is then reset to
			// -1.
			if (gameController.ReadyToKeyBird()) {
				birdInfo = Singleton<UniqueBirdInfoParser>.Instance.GetItemBirdByType((int)UniqueBird.TYPE.ITEM_KEY);
				gameController.keyBirdApperTime = -1;
			}
		}

		Debug.Log ("bird emitter birdname -->" + birdInfo.fileName+ "   ,"+Time.time);
		// The Bird component sits on the prefab's first child, which is tagged, set as a trigger
		// and returned.
		GameObject birdPrefeb =  Instantiate(Resources.Load("bird/" + birdInfo.fileName)) as GameObject;
		birdPrefeb.transform.localPosition = Vector3.zero;
		birdPrefeb.transform.GetChild(0).gameObject.tag = Tags.BIRD;
		birdPrefeb.transform.GetChild(0).gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
		Bird bird = birdPrefeb.transform.GetChild(0).gameObject.GetComponent<Bird>();
		bird.Model = birdInfo;

		if (birdInfo.type == UniqueBird.TYPE.UNIQUE || birdInfo.type == UniqueBird.TYPE.EVENT) 
		{
			bird.runDustParticle.startColor = birdInfo.dustColor;
		} 

		if (birdInfo.type == UniqueBird.TYPE.EVENT || birdInfo.isItemBird)
		{
			// Only event and item birds take their own scale, and it is applied to the prefab
			// root.
			birdPrefeb.transform.localScale = new Vector3(birdInfo.scale, birdInfo.scale, birdInfo.scale);
		}
		
		return birdPrefeb.transform.GetChild(0).gameObject;
	}
	
	private UniqueBird GetRandomItemBird()
	{
		if (gameController.gameStatus != GameController.GAMESTATUS.RAGEMODE)
		{
			// The roll is checked against running totals. Example: weighted probabilities 5 then 3
			// give limits 5 and 8, so a roll of 6.2 returns the second bird and a roll of 8 or
			// more returns null. When fewer than 15 seconds remain, the ITEM_TIME share counts
			// twice.
			float random = Random.Range(0.0f, 100.0f);
			float sum = 0;
			foreach (KeyValuePair<int, float> pair in Marathon.Singleton<GameConfigCenter>.Instance.itemBirdProbabilityDic) 
			{
				float probability = pair.Value * gameController.itemBirdWeight;
				if (pair.Key == (int)UniqueBird.TYPE.ITEM_TIME)
				{
					if (gameController.maxGameTime - gameController.gameElapseTime < 15)
					{
						sum += probability * 2;
					}
					else
					{
						sum += probability;
					}
				}
				else
				{
					sum += probability;
				}
				
				if (random < sum)
				{
					return Singleton<UniqueBirdInfoParser>.Instance.GetItemBirdByType(pair.Key);
				}	
			}	
		}	
		
		return null;
	}
}
