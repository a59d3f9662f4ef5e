/*
 * Moves a bird along a Bezier path and tracks its aim state and death. Update ticks the
 * BezierController, which moves the transform each frame and destroys the parent object on
 * arrival. Trigger contacts with tagged activators switch the aim status, mark the bird as a rage
 * target or reset the combo, depending on the game status and the direction of flight. Die plays
 * the death animation and a sound chosen by bird type, and reports unique and item birds to
 * BirdLevelController.
 */
using UnityEngine;

using Marathon;

public class Bird : MonoBehaviour {
	
	/// <summary>
	/// Values are bit flags, so BOTHAIM equals 6; StatusFlag reads and writes the same value as an
	/// int.
	/// </summary>
	public enum STATUS
	{
		DIE = 1,
		RIGHTAIM = 2,
		LEFTAIM = 4,
		FAR_AWAY = 8,
		BOTHAIM = RIGHTAIM|LEFTAIM,
	}

	UniqueBird model;
	public UniqueBird Model {
		get { return model; }
		// Assigning a model resets hp to the model's value, discarding any damage already taken.
		set {
			model = value;
			hp = model.hp; 
		}
	}


	public int hp = 1;
	public float spped = 2.5f;

	public Marathon.BezierController bezierController = new Marathon.BezierController();
	
	public ParticleSystem runDustParticle;
	
	public bool bRageTarget;
	public STATUS status;
	public int StatusFlag {
		get { return (int)status; }
		set { status = (STATUS)value; }
	}
	
	bool moveLeft;
	
	public bool MoveLeft {
		get { return moveLeft; }
		// Each true assignment rotates the parent 180 degrees about Y, so setting true twice turns
		// it back; both branches overwrite status with the matching aim side.
		set {
			moveLeft = value;
			if(moveLeft) {
                transform.parent.Rotate(new Vector3(0, 180, 0));
				status = STATUS.LEFTAIM;
			}
			else {
				status = STATUS.RIGHTAIM;
			}
		}
	}
	
	void Start() 
	{
		// Update ticks the controller, which passes each interpolated position to SetPosition and
		// calls DestroyBird when the path ends.
		bezierController.lerpDelegate += SetPosition;
		bezierController.arriveDelegate += DestroyBird;
		
		if(runDustParticle != null) {
			runDustParticle.maxParticles = 20;
			ParticleSystem.MinMaxCurve emissionRate = new ParticleSystem.MinMaxCurve();
			emissionRate.constant = 20;
			ParticleSystem.EmissionModule emission = runDustParticle.emission;
			emission.rate = emissionRate;
			
			runDustParticle.GetComponent<ParticleSystemRenderer>().sortingOrder = 5;
		}
	}

	void Update () 
	{
		bezierController.Tick();
	}
	
	void SetPosition(Vector3 pos)
	{
		transform.position = pos;
	}
	
	public void SetBezier(Vector3 start, Vector3 end, Vector3 cp, float time)
	{
		bezierController.Lerp(start, end, cp, time);
	}

	public void Die()
	{
		status = STATUS.DIE;
		GetComponent<Animator>().Play("bird_dead");
		
		// Coin and key birds play no sound, and any type not listed plays the generic death sound.
		if(model.type == UniqueBird.TYPE.ITEM_BOMB) {
			Singleton<RuntimeGameObject>.Instance.audioController.PlayBombBirdHit();
		}
		else if(model.type == UniqueBird.TYPE.ITEM_RAGE) {
			Singleton<RuntimeGameObject>.Instance.audioController.PlayRageBirdHit();
		}
		else if(model.type == UniqueBird.TYPE.ITEM_TIME) {
			Singleton<RuntimeGameObject>.Instance.audioController.PlayTimeBirdHit();
		}
		else if(model.type == UniqueBird.TYPE.ITEM_COIN 
			|| model.type == UniqueBird.TYPE.ITEM_KEY) {
			// 코인,키 새 사망 사운드 없어서 그냥, 일단, 받아들이는 용으로 무처리
		}
		else {
			Singleton<RuntimeGameObject>.Instance.audioController.PlayBirdDeath();
		}
	
		// Only unique birds and item birds are reported, by id.
		if(model.type == UniqueBird.TYPE.UNIQUE || model.isItemBird) {
			Singleton<BirdLevelController>.Instance.HuntBird(model.id);
		}
	}
	
	public void Damaged()
	{
		GetComponent<Animator>().Play("bird_damaged", 0, 0);
	}
	
	public void DestroyBird()
	{
        // Destroys the parent, the same object MoveLeft rotates, which removes the bird with it.
        Destroy(gameObject.transform.parent.gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D c)
	{
		// Once dead, the bird ignores every trigger.
		if(status == STATUS.DIE) {
			return;
		}
		
		if(Singleton<RuntimeGameObject>.Instance.gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE) {
			
			// In rage mode only the rage activator on the side the bird flies toward marks it as a
			// target, and the opposite one is ignored.
			if(moveLeft) {
				if(c.tag == Tags.LEFT_RAGE_ACTIVATOR) {
					bRageTarget = true;
				}
				else if(c.tag == Tags.RIGHT_RAGE_ACTIVATOR) {
					
				}
				else if(c.tag == Tags.RIGHT_AIM_ACTIVATOR) {
					status = STATUS.RIGHTAIM;
				}
			}
			else {
				if(c.tag == Tags.RIGHT_RAGE_ACTIVATOR) {
					bRageTarget = true;
				}
				else if(c.tag == Tags.LEFT_RAGE_ACTIVATOR) {
					
				}
				else if(c.tag == Tags.LEFT_AIM_ACTIVATOR) {
					status = STATUS.LEFTAIM;
				}
			}
		}
		else {
			// Outside rage mode, any trigger contact marks the bird as a rage target before the
			// tag is checked.
			bRageTarget = true;
			
			if(moveLeft) {
				if(c.tag == Tags.RIGHT_AIM_ACTIVATOR) {
					status = STATUS.RIGHTAIM;
				}
				else if(c.tag == Tags.RIGHT_AIM_DEACTIVATOR) {
					if(status != Bird.STATUS.DIE) {
						status = STATUS.FAR_AWAY;
                    }
				}
				else if(c.tag == Tags.RIGHT_AIM_FAILER) {
					// Reaching the failer on its side sets the combo back to zero.
					Singleton<RuntimeGameObject>.Instance.gameController.Combo = 0;
				}
			}
			else {
				if(c.tag == Tags.LEFT_AIM_ACTIVATOR) {
					status = STATUS.LEFTAIM;
				}
				else if(c.tag == Tags.LEFT_AIM_DEACTIVATOR) {
					if(status != Bird.STATUS.DIE) {
						status = STATUS.FAR_AWAY;
					}
				}
				else if(c.tag == Tags.LEFT_AIM_FAILER) {
					Singleton<RuntimeGameObject>.Instance.gameController.Combo = 0;
				}
			}
		}
	}
}
