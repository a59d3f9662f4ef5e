// Stand-in for the Unity engine (not Unity's code): assets (Sprite, Texture, TextAsset, clips), Resources,
// PlayerPrefs (a JSON file) and WWW (a real HTTP request).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (ReferenceEquals(texture, null)) throw new ArgumentNullException("texture");
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { bytes = data; text = Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// A writable field here; in Unity, AudioClip.length is a read-only property.
        /// </summary>
        public float length;   // seconds; 0 = unknown (an AudioSource then plays until stopped)
    }

    public class RuntimeAnimatorController : Object { }

    // Load(path): a prefab the host registered, else a text file ResourcesPath/<path>.* as a TextAsset,
    // else (art) a blank placeholder of the asked type (a Texture2D when no type is asked), named after the file,
    // the same object each time. A GameObject or TextAsset that is not there is null.
    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab;
            if (EngineHost.prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return prefab;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            }
            if (systemTypeInstance == typeof(Object)) systemTypeInstance = typeof(Texture2D);   // untyped: art is a texture
            // Unity's Resources.Load gives null for any asset it cannot find, but this stub does
            // so only for a GameObject or TextAsset: Load<Sprite>("ui/coin") with no such file
            // gives a 1x1 sprite named "coin", the same one on every call.
            if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(TextAsset) || systemTypeInstance.IsAbstract) return null;
            string key = systemTypeInstance.FullName + ":" + path;
            Object art;
            if (!placeholders.TryGetValue(key, out art))
            {
                string fileName = path.Substring(path.LastIndexOf('/') + 1);
                if (systemTypeInstance == typeof(Sprite)) art = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                else art = (Object)Activator.CreateInstance(systemTypeInstance, true);
                art.name = fileName;
                placeholders[key] = art;
            }
            return art;
        }

        static string FindFile(string path)
        {
            string dir = Path.Combine(EngineHost.ResourcesPath, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                if (!f.EndsWith(".meta")) return f;
            return null;
        }
    }

    // Kept in persistentDataPath/playerprefs.json, written on every Set, read on first use or when the path changes.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static Store store;
        static string storeFile;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Store Data
        {
            get
            {
                if (store == null || storeFile != FilePath)
                {
                    storeFile = FilePath;
                    store = File.Exists(storeFile) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storeFile), options) : new Store();
                }
                return store;
            }
        }

        internal static void Unload() { store = null; }

        static void Remove(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }

        /// <summary>
        /// Unity's Set methods keep values in memory until Save is called or the app quits; here
        /// each Set, DeleteKey and DeleteAll rewrites the whole file at once.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; Save(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { store = new Store(); storeFile = FilePath; Save(); }

        public static void Save()
        {
            var data = Data;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(storeFile, JsonSerializer.Serialize(data, options));
        }
    }

    // A GET (or POST with postData) sent at once on a background task. A coroutine that yields it resumes once
    // it is done: the engine waits for the response within that frame.
    public class WWW : IDisposable
    {
        /// <summary>
        /// Unity's WWW has no timeout, but here a request fails after 30 seconds and its exception
        /// message becomes error.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        string err;
        byte[] data = new byte[0];
        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (var h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            task = Task.Run(async () =>
            {
                try
                {
                    using (var response = await client.SendAsync(request))
                    {
                        data = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; }
            });
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? err : null; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(data) : ""; } }
        public byte[] bytes { get { return isDone ? data : new byte[0]; } }
        internal void WaitDone() { task.Wait(TimeSpan.FromSeconds(35)); }
        /// <summary>
        /// Does nothing here, while Unity's Dispose aborts a request that is still running; here
        /// the task runs on.
        /// </summary>
        public void Dispose() { }
    }
}
