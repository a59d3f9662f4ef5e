/*
 * Holds the scene's background layers and in-game objects, and swaps them for the current mode.
 * ChangeBackground picks one random set for all four layers. ShowIngamePanel and
 * PrepareForTutorial set up the hero, aims and rage gauge, and the remaining methods play or
 * toggle single animations and objects. Most calls reach shared state through the
 * RuntimeGameObject singleton.
 */
namespace Marathon
{
    using UnityEngine;

    public class Background : MonoBehaviour
    {

        public SpriteRenderer leftSpriteRenderer;
        public SpriteRenderer rightSpriteRenderer;
        public SpriteRenderer centerSpriteRenderer;
        public SpriteRenderer bottomSpriteRenderer;

        public Sprite[] leftTextures;
        public Sprite[] rightTextures;
        public Sprite[] centerTextures;
        public Sprite[] bottomTextures;


        public GameObject rageStartObject;

        public GameObject reloadTouchObject;

        public GameObject rageGauge;

        public GameObject rageBG;

        public GameObject deathModeBG;

        public GameObject frontCharacter;

        public GameObject backgroundBird;

        public GameObject rightAim;
        public GameObject leftAim;


        public FigureHero figureHero;
        public Hero hero;


        void Start()
        {

        }

        void Update()
        {

        }

        public void ChangeBackground()
        {
            // One index is used for all four arrays so the layers match; integer Random.Range
            // excludes 4, so each array needs at least four sprites.
            int random = Random.Range(0, 4);

            this.leftSpriteRenderer.sprite = leftTextures[random];
            this.rightSpriteRenderer.sprite = rightTextures[random];
            this.centerSpriteRenderer.sprite = centerTextures[random];
            this.bottomSpriteRenderer.sprite = bottomTextures[random];

        }

        /// <summary>
        /// 게임 시작할때 인게임 인터페이스도 같이 구성하여 노출합니다. 
        /// </summary>
        public void ShowIngamePanel()
        {
            Singleton<RuntimeGameObject>.Instance.gameController.hero.PlayStartAnimation();

            Singleton<RuntimeGameObject>.Instance.uiController.ShowIngamePanel();

            // Death mode hides the rage gauge and shows its own background; otherwise the reverse.
            bool bDeathMode = Singleton<RuntimeGameObject>.Instance.gameController.isDeathMode;
            Singleton<RuntimeGameObject>.Instance.uiController.ingamePanel.rageGauge.SetActive(!bDeathMode);
            deathModeBG.SetActive(bDeathMode);
        }

        public void StartAnimationForCharater()
        {
            Singleton<RuntimeGameObject>.Instance.audioController.PlayStartCharacter();
            frontCharacter.GetComponent<Animator>().Play("cha_gameStart");
            Debug.Log("cha_gameStart !!!");
        }

        public void PlayZoomInAnimation()
        {
            // The reload touch area moves to y -2.27, keeping its x, before the zoom-in plays.
            reloadTouchObject.transform.position = new Vector3(reloadTouchObject.transform.position.x, -2.27f, 0f);

            GetComponent<Animator>().Play("bg_zoomin_noads");
        }


        public void ShowCountingAnimation()
        {
            // Only calls Resume on the scene's GameController.
            Object.FindObjectOfType<GameController>().Resume();
        }

        public void PlayRageStartAnimation()
        {
            rageStartObject.SetActive(true);
        }

        public void ToggleReloadThouchObject(bool bShow)
        {
            reloadTouchObject.SetActive(bShow);
        }

        public void PlayRageGaugeFeverAnimation()
        {
            rageGauge.GetComponent<Animator>().Play("gui_rageGage01");
        }

        public void StopRageGaugeAnimation()
        {
            rageGauge.GetComponent<Animator>().Play("gui_rageGage00");
        }


        public void PrepareForTutorial()
        {
            backgroundBird.SetActive(false);
            // Disabling the background animator freezes the layers for the tutorial; the figure is
            // swapped for the playable hero and both aims are shown.
            GetComponent<Animator>().enabled = false;

            figureHero.gameObject.SetActive(false);
            hero.gameObject.SetActive(true);

            leftAim.SetActive(true);
            rightAim.SetActive(true);

            Singleton<RuntimeGameObject>.Instance.uiController.ingamePanel.rageGauge.SetActive(true);

        }


        public void EnableTutorialBombClickAlert()
        {
            reloadTouchObject.SetActive(true);
            // Shows the reload touch area and moves it to local x -4, keeping its other
            // coordinates.
            reloadTouchObject.transform.localPosition = new Vector3(-4, reloadTouchObject.transform.localPosition.y, reloadTouchObject.transform.localPosition.z);
        }

    }
}
