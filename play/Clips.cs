using System.Collections.Generic;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// The animation clips whose events the code relies on: clip (animator state) name → (time in
	/// seconds, method). Events go by SendMessage to the animator's GameObject, so each target
	/// component sits on the object whose Animator plays the clip. The clip names the code never
	/// plays by name (countdown, time over, rage start, game-over tally, effects) are the default
	/// states of their objects' Animators (Animator.defaultState), as the controllers' entry states.
	/// </summary>
	public static class Clips
	{
		public const string Countdown = "gui_countdown";
		public const string TimeOver = "gui_timeover";
		public const string RageStart = "gui_ragestart";
		public const string GameoverTally = "gui_gameover";
		public const string Effect = "gui_effect";

		public static void Register()
		{
			// Background: the start zoom shows the character, then the HUD, then the countdown.
			Set("bg_zoomin_noads", 0.4f, "StartAnimationForCharater", 1.0f, "ShowIngamePanel", 1.2f, "ShowCountingAnimation");
			// Countdown object (AnimationEventController): 3, 2, 1, then play starts or resumes.
			Set(Countdown, 3f, "StartOrResume");
			// Time-over object (AnimationEventController).
			Set(TimeOver, 1.5f, "GameOver");
			// Rage-start object (Deactivator).
			Set(RageStart, 0f, "PlayRageStart", 1f, "ApplyRageMode", 1.5f, "DeactivateGameObject");
			// MarathonPanel's window controller.
			Set("gui_windowclose", 0.25f, "EventActionForClose");
			// GameoverPanel: score tally, then coin tally, then the interstitial check.
			Set(GameoverTally, 0.5f, "StartScoreCount", 1.3f, "StartCoinCount", 2f, "CheckReviewPopup");
			// LuckyBoxPanel: the box opens and shows the reward and its button.
			Set("gui_boxopen", 1f, "PrepareOpenBoxEvent");
			// GameoverDeathModePanel: coin tally, ruby tally, interstitial.
			Set("deathmode_gameover", 0.5f, "StartGlodCount", 1.2f, "StartRubiCount", 2f, "AnimationEventShowInterstitial");
			// Bird (AnimationEndDestroyer on the bird): the dead bird falls and its root goes.
			Set("bird_dead", 0.6f, "DestroyParent");
			// BackgroundBird chirps.
			Set("gui_bgBird", 0.5f, "PlayRandomSound");
			Set("gui_bgBird01", 0.5f, "PlayRandomSound");
			Set("gui_bgBird02", 0.5f, "PlayRandomSound");
			// Hit, miss/perfect text, bomb and ruby-drop effects (AnimationEndDestroyer) remove themselves.
			Set(Effect, 1f, "Destroy");
		}

		static void Set(string clip, params object[] timesAndMethods)
		{
			var events = new List<KeyValuePair<float, string>>();
			for (int i = 0; i < timesAndMethods.Length; i += 2)
				events.Add(new KeyValuePair<float, string>((float)timesAndMethods[i], (string)timesAndMethods[i + 1]));
			EngineHost.ClipEvents[clip] = events;
		}
	}
}
