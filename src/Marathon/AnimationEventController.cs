/*
 * Hides its own GameObject, then passes control to the scene's GameController: GameOver ends the
 * game, and StartOrResume starts a game still in NONE or resumes one already under way.
 */
namespace Marathon
{
    using UnityEngine;

    public class AnimationEventController : MonoBehaviour
    {

        void Start()
        {

        }

        void Update()
        {

        }

        public void GameOver()
        {
            this.gameObject.SetActive(false);

            GameController gameController = Object.FindObjectOfType<GameController>();
            gameController.GameOver();
        }

        public void StartOrResume()
        {
            this.gameObject.SetActive(false);

            GameController gameController = Object.FindObjectOfType<GameController>();
            // NONE means no game has begun, so this call sets START directly instead of resuming.
            if (gameController.gameStatus == GameController.GAMESTATUS.NONE)
            {
                gameController.gameStatus = GameController.GAMESTATUS.START;
            }
            else
            {
                gameController.ResumeForLogic();
            }
        }

    }
}
