/*
 * Holds one AudioSource per sound effect plus two background tracks, bgGame and bgFeverGame. Every
 * effect goes through Play, which does nothing while the sound setting is off; the background
 * methods check the music setting instead. The two tracks are switched by muting one and unmuting
 * the other, so only one is heard even when both are playing.
 */
namespace Marathon
{
    using UnityEngine;

    public class AudioController : MonoBehaviour
    {
        public AudioSource birdDeathAudioSource;
        public AudioSource getUniqueBirdAudiosource;
        public AudioSource missShotAudioSource;
        public AudioSource shotAudioSource;
        public AudioSource cameraShotAudioSource;
        public AudioSource reloadAudioSource;
        public AudioSource perfectShotAudioSource;
        public AudioSource startCharacterAudioSource;
        public AudioSource emptyShotAudioSource;
        public AudioSource bgGame;
        public AudioSource bgFeverGame;
        public AudioSource gameoverAudioSource;
        public AudioSource scoringAudioSource;
        public AudioSource birdSound1;
        public AudioSource birdSound2;
        public AudioSource buttonSound;
        public AudioSource bombBirdHitAudioSource;
        public AudioSource rageBirdHitAudioSource;
        public AudioSource timeBirdAudioSource;
        public AudioSource rageStartAudioSource;

        public AudioSource treasureChoiceAudioSource;
        public AudioSource treasureBlankAudioSource;
        public AudioSource coinAudioSource;
        public AudioSource rubiAudioSource;
        public AudioSource upgradeAudioSource;

        void Start()
        {

        }

        void Update()
        {

        }

        public void PlayPerfectShot()
        {
            Play(perfectShotAudioSource);
        }

        public void PlayStartCharacter()
        {
            Play(startCharacterAudioSource);
        }

        public void PlayEmptyShot()
        {
            Play(emptyShotAudioSource);
        }

        public void PlayReload()
        {
            Play(reloadAudioSource);
        }

        public void PlayBirdDeath()
        {
            Play(birdDeathAudioSource);
        }

        public void PlayGetUniqueBird()
        {
            Play(getUniqueBirdAudiosource);
        }

        public void PlayMissShot()
        {
            Play(missShotAudioSource);
        }

        public void PlayShot()
        {
            Play(shotAudioSource);
        }

        public void PlayCameraShot()
        {
            Play(cameraShotAudioSource);
        }

        public void PlayBirdSound1()
        {
            Play(birdSound1);
        }

        public void PlayBirdSound2()
        {
            Play(birdSound2);
        }

        public void PlayScoreSound()
        {
            // The scoring sound is not restarted while still playing, so rapid calls neither stack
            // nor cut it off.
            if (!scoringAudioSource.isPlaying)
                Play(scoringAudioSource);
        }

        public void PlayGameoverSound()
        {
            Play(gameoverAudioSource);
        }

        public void PlayButtonSound()
        {
            Play(buttonSound);
        }

        /// <summary>
        /// This is the shared gate for all effects: with sound off, every Play method here does
        /// nothing.
        /// </summary>
        private void Play(AudioSource audioSource)
        {
            if (!Singleton<GameProperty>.Instance.GetSoundOn())
                return;

            audioSource.Play();
        }

        /// <summary>
        /// The mute flags change regardless of settings. On unmute, the track matching the game
        /// state restarts through PlayBgFever or PlayBgGaming, which still check the music setting,
        /// and nothing restarts while status is NONE.
        /// </summary>
        public void MuteBackgroundMusic(bool mute)
        {
            bgGame.mute = mute;
            bgFeverGame.mute = mute;

            if (!mute)
            {
                if (Singleton<RuntimeGameObject>.Instance.gameController.gameStatus == GameController.GAMESTATUS.NONE)
                    return;

                if (Singleton<RuntimeGameObject>.Instance.gameController.gameStatus == GameController.GAMESTATUS.RAGEMODE)
                {
                    PlayBgFever();
                }
                else
                {
                    PlayBgGaming();
                }
            }
        }

        public void PlayBgTitle()
        {
            // Only stops bgGame, and only while music is on; no title track is started here.
            if (!Singleton<GameProperty>.Instance.GetMusicOn())
                return;

            bgGame.Stop();
        }

        public void PlayBgGaming()
        {
            if (!Singleton<GameProperty>.Instance.GetMusicOn())
                return;

            // Muting the fever track first leaves bgGame as the only audible track.
            bgFeverGame.mute = true;
            bgGame.mute = false;

            bgGame.Play();
        }

        public void StopBGGaming()
        {
            bgGame.Stop();
        }

        public void PlayBgFever()
        {
            if (!Singleton<GameProperty>.Instance.GetMusicOn())
                return;

            // The mirror of PlayBgGaming: the fever track becomes the only audible one.
            bgFeverGame.mute = false;
            bgGame.mute = true;

            bgFeverGame.Play();
        }

        public void StopFeverAndPlayGaming()
        {
            // The fever track is stopped even with music off; only the restart of bgGame depends
            // on the setting.
            bgFeverGame.mute = true;
            bgFeverGame.Stop();

            if (!Singleton<GameProperty>.Instance.GetMusicOn())
                return;

            bgGame.mute = false;
            bgGame.Play();
        }

        public bool BgGameMusicPitchUp()
        {
            // Returns true only on the call that changes the pitch, so a caller can react once;
            // exact comparison works against the same 1.1f literal this method assigns.
            if (bgGame.pitch != 1.1f)
            {
                bgGame.pitch = 1.1f;
                return true;
            }

            return false;
        }

        public void BgGameMusicPitchNormal()
        {
            // Resets pitch to 1.0 without reporting whether it changed.
            if (bgGame.pitch != 1.0f)
            {
                bgGame.pitch = 1.0f;
            }
        }

        public void PlayBombBirdHit()
        {
            Play(bombBirdHitAudioSource);
        }

        public void PlayRageBirdHit()
        {
            Play(rageBirdHitAudioSource);
        }

        public void PlayTimeBirdHit()
        {
            Play(timeBirdAudioSource);
        }

        public void PlayRageStart()
        {
            Play(rageStartAudioSource);
        }

        public void PlayTreasureChoice()
        {
            Play(treasureChoiceAudioSource);
        }

        public void PlayTreasureBlank()
        {
            Play(treasureBlankAudioSource);
        }

        public void PlayCoin()
        {
            Play(coinAudioSource);
        }

        public void PlayRubi()
        {
            Play(rubiAudioSource);
        }

        public void PlayUpgrade()
        {
            Play(upgradeAudioSource);
        }



    }
}
