/*
 * Aims and fires one of two scopes, the side chosen by bLeft. While the game is in START, RAGEMODE
 * or TUTORIAL, Update snaps the scope's Y to the nearest eligible bird, and in rage mode its X as
 * well. CheckShot is the single firing path, reached from debug keys, the AutoShot coroutine and
 * outside callers. It spends a bullet, plays sound and animation, re-picks the nearest bird and
 * compares its distance with hitDiameter, which OnEnable derives from the scope's scale. A hit
 * goes through KilledBird and then the item-bird effect; a miss costs rage score.
 */
namespace Marathon
{
    using System.Collections;
    using UnityEngine;

    public class AimController : MonoBehaviour
    {
        public GameController gameController;

        public Animator animator;

        public GameObject tutorialBird;

        public SpriteRenderer aimSpriteRenderer;

        /// <summary>
        /// Set by OnPointDown and cleared by OnPointerUp; AutoShot fires only while it is true.
        /// </summary>
        public bool isPushing = false;

        /// <summary>
        /// Selects the side everywhere: the debug key (A or L), the aim flag FindNearestBird
        /// requires, and whether the hero gets LeftShot or RightShot.
        /// </summary>
        public bool bLeft = true;
        /// <summary>
        /// Defaults only; OnEnable recomputes both from the scope's scale.
        /// </summary>
        private float hitDiameter = 1.0f;
        private float perfectHitDiameter = 0.3f;

        /// <summary>
        /// Outside rage mode, Update stops tracking birds until elapseDelay reaches this value;
        /// each shot resets elapseDelay to 0.
        /// </summary>
        private float shotdelay = 0;
        private float elapseDelay = 0f;
        /// <summary>
        /// Origin for the X distances in FindNearestBird, and the point a rage-mode shot with no
        /// target returns to; Reset treats Vector3.zero as not yet captured.
        /// </summary>
        private Vector3 initialPosition = Vector3.zero;

        void Awake()
        {
        }


        void Start()
        {
            // Unity runs OnEnable before Start, so on first activation this captures the same
            // position again.
            initialPosition = this.transform.position;
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! initial position -->" + initialPosition);
            tutorialBird.SetActive(false);

            GunInfo gunInfo = Singleton<GunInfoParser>.Instance.GetGunInfoByID(Singleton<GameProperty>.Instance.GetHeroGunID());
            aimSpriteRenderer.sprite = Resources.Load<Sprite>("gun/" + gunInfo.aimName);
        }


        void OnEnable()
        {
            initialPosition = this.transform.position;

            UpgradeItem scopeSizeUpgradeItem = Singleton<UpgradeItemInfoParser>.Instance.GetUpgradeItem(UPGRADETYPE.SCOPE_SIZE, Singleton<GameProperty>.Instance.GetScopeSizeLevel());
            // Scope scale is the gun's base size raised by the upgrade percentage: base 1.2 at 25
            // percent gives rate 0.25 and scale 1.5, so hitDiameter is 1.5 and perfectHitDiameter
            // 0.45.
            float rate = scopeSizeUpgradeItem.percentage * 0.01f;
            GunInfo gunInfo = Singleton<GunInfoParser>.Instance.GetGunInfoByID(Singleton<GameProperty>.Instance.GetHeroGunID());
            float scopeScale = gunInfo.baseScopeSize * (1.0f + rate);
            this.transform.localScale = new Vector3(scopeScale, scopeScale, 1.0f);

            hitDiameter = this.transform.localScale.x;
            perfectHitDiameter = hitDiameter * 0.3f;

            Debug.Log("hitDiameter --->" + hitDiameter + ", perfectHitDiameter --->" + perfectHitDiameter);

            // Started by name; deactivating the scope stops it, so it starts again each time the
            // scope is enabled.
            StartCoroutine("AutoShot");
        }



        public void Reset()
        {
            if (initialPosition != Vector3.zero)
            {
                this.transform.position = initialPosition;
            }

            tutorialBird.SetActive(false);
        }

        public void SetTutorialMode(bool bTutorial)
        {
            tutorialBird.SetActive(bTutorial);
        }

        private void PlayReloadShot()
        {
            animator.PlayDirect("gui_scopeReload");
        }

        private void PlayNormalShot()
        {
            animator.PlayDirect("gui_scopeShot");
        }

        private void PlayRageShot()
        {
            animator.PlayDirect("gui_scopeRage");
        }

        private void PlayShot()
        {
            Debug.Log("game status -->" + gameController.gameStatus);

            // Only the animation is chosen here: reload or normal shot by bullet count in START or
            // TUTORIAL, the rage shot in RAGEMODE, and none in any other state.
            if (gameController.IsStartOrTutorial)
            {
                if (gameController.BulletCount == 0)
                {
                    PlayReloadShot();
                }
                else
                {
                    PlayNormalShot();
                }
            }

            else if (gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)
            {
                PlayRageShot();
            }

        }


        void Update()
        {
            // In debug builds the keyboard fires a scope: A fires the left one, L the right one.
            if (Debug.isDebugBuild)
            {
                if (Input.GetKeyDown(KeyCode.A) && bLeft)
                {

                    CheckShot();
                }

                if (Input.GetKeyDown(KeyCode.L) && !bLeft)
                {

                    CheckShot();
                }

            }

            if (gameController.gameStatus == GameController.GAMESTATUS.START ||
                gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE ||
                gameController.gameStatus == GameController.GAMESTATUS.TUTORIAL)
            {

                elapseDelay += Time.deltaTime;

                // Rage mode tracks every frame regardless of the shot delay.
                if (gameController.gameStatus != GameController.GAMESTATUS.RAGEMODE && elapseDelay < shotdelay)
                    return;

                GameObject birdGameObject = FindNearestBird();

                if (birdGameObject != null)
                {
                    // Y always follows the target and X only in rage mode, so otherwise the scope
                    // slides vertically in its own column; with no bird found it stays put.
                    this.transform.SetY(birdGameObject.transform.position.y);

                    if (gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)
                    {
                        this.transform.SetX(birdGameObject.transform.position.x);
                    }
                }

            }
        }


        private IEnumerator AutoShot()
        {
            while (true)
            {
                // Checked every 0.05 seconds, so holding the scope with an auto-shot gun in rage
                // mode fires up to 20 times a second, each through CheckShot.
                if (isPushing && gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE && gameController.hero.hasAutoShotGun)
                {
                    CheckShot();
                }

                yield return new WaitForSeconds(0.05f);
            }

        }

        private GameObject FindNearestBird()
        {
            GameObject[] birds = GameObject.FindGameObjectsWithTag(Tags.BIRD);
            // The starting distance is a cap: a bird 100 or more units away along X is never
            // picked, and on equal distances the first one found is kept.
            float dist = 100f;
            GameObject birdGameObject = null;

            if (bLeft)
            {
                foreach (GameObject bird in birds)
                {
                    Bird aBird = bird.GetComponent<Bird>();
                    if (!aBird.bRageTarget)
                        continue;

                    // The left scope takes only birds with the LEFTAIM flag set in StatusFlag; the
                    // right scope checks RIGHTAIM instead.
                    if ((aBird.StatusFlag & (int)Bird.STATUS.LEFTAIM) == 0)
                        continue;

                    // Measured along X from initialPosition rather than the current position, so
                    // the pick does not follow the scope as it moves in rage mode.
                    float tempDist = Mathf.Abs(initialPosition.x - bird.transform.position.x);

                    if (tempDist < dist)
                    {
                        dist = tempDist;
                        birdGameObject = bird;
                    }
                }
            }
            else
            {
                foreach (GameObject bird in birds)
                {
                    Bird aBird = bird.GetComponent<Bird>();
                    if (!aBird.bRageTarget)
                        continue;

                    if ((aBird.StatusFlag & (int)Bird.STATUS.RIGHTAIM) == 0)
                        continue;

                    float tempDist = Mathf.Abs(initialPosition.x - bird.transform.position.x);

                    if (tempDist < dist)
                    {
                        dist = tempDist;
                        birdGameObject = bird;
                    }
                }
            }

            return birdGameObject;
        }


        public void CheckShot()
        {
            if (gameController.gameStatus == GameController.GAMESTATUS.START ||
                gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE ||
                gameController.gameStatus == GameController.GAMESTATUS.TUTORIAL)
            {

                if (Time.timeScale == 0.0f)
                    return;

                // An empty gun only plays the empty click and reload animation; no miss penalty,
                // combo change or elapseDelay reset follows.
                if (gameController.BulletCount <= 0)
                {
                    Singleton<RuntimeGameObject>.Instance.audioController.PlayEmptyShot();
                    PlayReloadShot();
                    return;
                }

                Singleton<RuntimeGameObject>.Instance.audioController.PlayShot();

                PlayShot();

                // Bullets are spent only in START and TUTORIAL; rage-mode shots cost none.
                if (gameController.IsStartOrTutorial)
                {
                    gameController.BulletCount--;
                }

                elapseDelay = 0f;

                if (bLeft)
                {
                    gameController.hero.LeftShot();
                }
                else
                {
                    gameController.hero.RightShot();
                }

                gameController.hero.PlayShotAnimation();

                // The target is re-picked with the same rule Update uses, then judged by full
                // distance from the scope. With hitDiameter 1.5 and perfectHitDiameter 0.45, a
                // distance of 0.4 is a perfect hit, 1.0 a normal hit and 1.6 a miss.
                GameObject birdGameObject = FindNearestBird();

                if (birdGameObject != null)
                {
                    float dist = Vector3.Distance(this.transform.position, birdGameObject.transform.position);

                    if (dist < hitDiameter)
                    {
                        Bird bird = birdGameObject.GetComponent<Bird>();

                        // The kill is scored before the item effect, so a bomb, which kills the
                        // birds still alive, takes only the other birds.
                        KilledBird(bird, dist < perfectHitDiameter);

                        ApplyItemBirdEffectAtDeath(bird.Model);

                        if (gameController.IsTutorial)
                        {
                            Object.FindObjectOfType<TutorialScene>().OnEventKillBird(dist < perfectHitDiameter);
                        }

                        // Hits return here, so the rage penalty and miss text below apply only to
                        // misses.
                        return;
                    }
                    else
                    {
                        gameController.hero.PlayAngryAnimation();

                        // A near miss breaks the combo, except in rage mode.
                        if (gameController.gameStatus != GameController.GAMESTATUS.RAGEMODE)
                        {
                            gameController.Combo = 0;
                        }
                    }
                }
                else
                {
                    // 레이지 모드에서 미스샷시 에임 포지션을 최초위치로 이동합니다.
                    if (gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)
                    {
                        this.transform.position = initialPosition;
                    }
                    else
                    {
                        gameController.hero.PlayAngryAnimation();
                    }
                }

                // Both near misses and shots with no target lose 0.5 rage score and show miss text
                // at the scope.
                gameController.RageScore -= 0.5f;

                gameController.MakeMissText(this.transform.position);
            }
        }

        private void ApplyItemBirdEffectAtDeath(Marathon.UniqueBird killedBird)
        {
            if (killedBird.isItemBird)
            {

                if (killedBird.type == UniqueBird.TYPE.ITEM_BOMB)
                {
                    BombAllKillBird();
                }
                else if (killedBird.type == UniqueBird.TYPE.ITEM_RAGE)
                {
                    gameController.RageScore += killedBird.affectValue;
                }
                else if (killedBird.type == UniqueBird.TYPE.ITEM_TIME)
                {
                    // gameElapseTime drops by affectValue: 40 with affectValue 5 becomes 35.
                    gameController.gameElapseTime = gameController.gameElapseTime - killedBird.affectValue;
                }
                else if (killedBird.type == UniqueBird.TYPE.ITEM_KEY)
                {
                    Singleton<GameProperty>.Instance.AddLuckyTicket();
                }
            }
        }

        /// <summary>
        /// Scores every tagged bird that has a model and is not already in DIE status as a
        /// non-perfect kill, so each adds its own success effect, coins, score and combo step.
        /// </summary>
        public void BombAllKillBird()
        {
            GameObject[] birds = GameObject.FindGameObjectsWithTag(Tags.BIRD);
            foreach (GameObject bird in birds)
            {
                if (bird.GetComponent<Bird>().Model != null)
                {
                    if (bird.GetComponent<Bird>().status != Bird.STATUS.DIE)
                    {
                        KilledBird(bird.GetComponent<Bird>(), false);
                    }
                }
            }
        }

        private void KilledBird(Bird theBird, bool bPerfect)
        {
            // 성공 이펙트 
            GameObject successObject = Instantiate(gameController.prefebsController.successShotObject);
            successObject.transform.position = this.transform.position;
            // The effect takes the scale of the bird's parent.
            successObject.transform.localScale = theBird.gameObject.transform.parent.transform.localScale;

            // FinalCoin is what full kills pay and what the bonuses are computed from; partial
            // hits on event birds pay Model.coin instead.
            int coin = theBird.Model.FinalCoin;

            // An event bird with hp 3 pays Model.coin and score on its first two hits and returns
            // early, skipping kill counts, combo and bonuses; the third hit kills it and falls
            // through to full scoring.
            if (theBird.Model.type == UniqueBird.TYPE.EVENT)
            {
                theBird.hp -= 1;
                theBird.Damaged();

                Debug.Log("event bird hp --->" + theBird.hp);

                if (theBird.hp == 0)
                {
                    theBird.Die();
                }
                else
                {
                    Singleton<RuntimeGameObject>.Instance.audioController.PlayCoin();

                    // 코인 획득
                    Singleton<GameProperty>.Instance.AddCoin(theBird.Model.coin);

                    // 게임 코인 벨류 획득
                    gameController.acquiredCoin += theBird.Model.coin;

                    // 스코어 획득
                    gameController.Score += theBird.Model.score;

                    return;
                }
            }
            else
            {
                theBird.Die();
            }




            if (theBird.Model.type == UniqueBird.TYPE.UNIQUE)
            {
                Singleton<GameProperty>.Instance.AddKilledUniqueBirds();
                gameController.acquiredUniqueIndexs.Add(theBird.Model.index);
            }


            gameController.Score += theBird.Model.score;

            Singleton<GameProperty>.Instance.AddKilledBirds();

            // 코인 획득
            Singleton<GameProperty>.Instance.AddCoin(coin);

            gameController.acquiredCoin += coin;

            // Combo grows before the bonus checks below, so the first kill of a streak (combo 0 to
            // 1) earns neither the perfect rage bonus nor the combo bonus; the second kill does.
            gameController.Combo++;

            // 유니크 버드 떼면 패널 노출하기
            if (Singleton<GameProperty>.Instance.GetUniqueBirdCount() < theBird.Model.index && theBird.Model.type == UniqueBird.TYPE.UNIQUE)
            {
                // 새로운 유니크 구간!
                Singleton<GameProperty>.Instance.SetUniqueBirdCount(theBird.Model.index);

                // Reached only when this index exceeds the stored unique count, which has just
                // been raised, so each new index pays its ruby reward and shows the panel once.
                Singleton<GACenter>.Instance.LogEventValue("game", "huntUniquebird", theBird.Model.index);
                Singleton<GameProperty>.Instance.AddRubi(theBird.Model.rewardRubi);

                gameController.ShowUniqueBirdPanel(theBird.Model);
            }

            if (bPerfect)
            {
                if (gameController.Combo > 1)
                {
                    // With rageBonusRate 0.2 the gain is 0.5 + 0.1 = 0.6.
                    gameController.RageScore += 0.5f + 0.5f * gameController.hero.costume.rageBonusRate;
                }

                Singleton<RuntimeGameObject>.Instance.audioController.PlayPerfectShot();

                // Perfect 이펙트
                gameController.MakePerfectText(this.transform.position);

                // 퍼펙트샷 보너스
                int perfectBonusCoin = (int)(coin * Singleton<GameCenter>.Instance.perfectBonusRate);
                // Bonus coins go to the saved coin total and the per-game sums, not to
                // acquiredCoin; the score bonus is only summed, not added to Score. Coin 30 at
                // rate 0.5 gives 15, with the int cast truncating any fraction.
                Singleton<GameProperty>.Instance.AddCoin(perfectBonusCoin);

                gameController.sumPerfectCoinBonus += perfectBonusCoin;
                gameController.sumPerfectScoreBonus += (int)(theBird.Model.score * Singleton<GameCenter>.Instance.perfectBonusRate);

            }

            if (gameController.Combo > 1)
            {
                // 콤보 보너스
                int comboBonusCoin = (int)(coin * Singleton<GameCenter>.Instance.comboBonusRate);
                Singleton<GameProperty>.Instance.AddCoin(comboBonusCoin);
                gameController.sumComboCoinBonus += comboBonusCoin;
                gameController.sumComboScoreBonus += (int)(theBird.Model.score * Singleton<GameCenter>.Instance.comboBonusRate);

            }

        }

        public void OnPointDown()
        {
            isPushing = true;
        }

        public void OnPointerUp()
        {
            isPushing = false;
        }



    }
}
