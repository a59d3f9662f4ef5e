// Stand-in for the Unity engine (not Unity's code): Time, Debug, Screen, Input, KeyCode, GL, Application,
// SceneManager and Social.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get { return (float)EngineHost.time; } }
        public static float deltaTime { get { return EngineHost.FrameStep * timeScale; } }
        public static float unscaledTime { get { return (float)EngineHost.unscaledTime; } }
        public static float unscaledDeltaTime { get { return EngineHost.FrameStep; } }
        public static float realtimeSinceStartup { get { return (float)EngineHost.unscaledTime; } }
        public static int frameCount { get { return EngineHost.frameCount; } }
    }

    public static class Debug
    {
        /// <summary>
        /// Always false in this stub, unlike Unity, where it is true in the editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
        public static void LogException(Exception e) { Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 here, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class GL
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which clears the current render target.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    // Fed by EngineHost.PressKey / Click; true during the next frame only.
    public static class Input
    {
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool pendingClick;
        static bool click;
        public static Vector3 mousePosition { get; internal set; }

        internal static void Latch()
        {
            keys = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            click = pendingClick;
            pendingClick = false;
        }
        internal static void Clear() { pendingKeys.Clear(); keys.Clear(); pendingClick = click = false; mousePosition = Vector3.zero; }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// True only in the frame after the press, like GetKeyDown, unlike Unity, where GetKey
        /// stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Always false here, unlike Unity, which reports a key's release.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool anyKeyDown { get { return keys.Count > 0 || click; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && click; }
        public static bool GetMouseButton(int button) { return button == 0 && click; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) { EngineHost.LoadLevel(index); }
        public static void OpenURL(string url) { Console.WriteLine("[app] OpenURL " + url); }
        public static void Quit() { Console.WriteLine("[app] Quit"); }
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "save");
        // The game is built for Android.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
    }

    public static class Social
    {
        // Typed as the settable LocalUser (an ILocalUser) so the play-games stand-in can write
        // Social.localUser.authenticated = true.
        public static SocialPlatforms.LocalUser localUser { get; } = new SocialPlatforms.LocalUser();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
    }

    // The play-games stand-in signs in by setting Social.localUser.authenticated = true.
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; set; }
        public string userName { get; set; } = "Player";
        public string id { get; set; } = "0";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene activeScene;
        public static Scene GetActiveScene() { return activeScene; }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadLevel(sceneBuildIndex); }
    }
}
