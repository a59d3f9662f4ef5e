/*
 * Plays a random one of three bird animations after about 2 seconds, then again every 3 to 4
 * seconds, and can pick one of two bird sounds at random.
 */
namespace Marathon
{
    using UnityEngine;

    public class BackgroundBird : MonoBehaviour
    {
        public Animator animator;

        private float elapseTime = 0f;
        private float nextPlayTime = 2f;

        void Start()
        {

        }

        void Update()
        {

            // The check runs before this frame's time is added, so a play happens on the frame
            // after the threshold is passed.
            if (elapseTime > nextPlayTime)
            {
                PlayRandomAnimation();
            }

            elapseTime += Time.deltaTime;

        }

        public void PlayRandomSound()
        {
            // Integer Random.Range excludes its maximum, so soundIndex is 0 or 1.
            int soundIndex = Random.Range(0, 2);

            if (soundIndex == 0)
            {
                Singleton<RuntimeGameObject>.Instance.audioController.PlayBirdSound1();
            }
            else if (soundIndex == 1)
            {
                Singleton<RuntimeGameObject>.Instance.audioController.PlayBirdSound2();
            }
            else
            {
                Singleton<AlertViewController>.Instance.Show("bug!!!!", null);
            }
        }



        public void PlayRandomAnimation()
        {
            int aniIndx = Random.Range(0, 3);
            if (aniIndx == 0)
            {
                animator.Play("gui_bgBird");
            }
            else if (aniIndx == 1)
            {
                animator.Play("gui_bgBird01");
            }
            else if (aniIndx == 2)
            {
                animator.Play("gui_bgBird02");
            }
            elapseTime = 0;
            // The next wait is a random float from 3 to 4 seconds, counted from this play.
            nextPlayTime = Random.Range(3f, 4f);
        }
    }
}
