// Stand-in for the Unity engine (not Unity's code): the frame loop, messages, loading, cloning and destroying that
// the engine does for the scripts, driven by the host program (play/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameStep = 1f / 30f;
        public static Action<int> SceneLayout;
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static readonly Dictionary<string, List<KeyValuePair<float, string>>> ClipEvents = new Dictionary<string, List<KeyValuePair<float, string>>>();

        internal static readonly List<GameObject> objects = new List<GameObject>();   // scene objects, creation order
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static bool loading;
        static bool inFrame, inLoad;
        static int pendingLevel = -1;
        internal static double time, unscaledTime;
        internal static int frameCount;

        class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; public bool cancelled; }

        public static float UnscaledTime { get { return (float)unscaledTime; } }
        public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => !g.destroyed).ToList(); } }

        // ---- frames ----

        public static void Step()
        {
            inFrame = true;
            Input.Latch();
            var live = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb) live.Add(mb);
            foreach (var mb in live)
                if (Runnable(mb) && !mb.started) { mb.started = true; Send(mb, "Start", null, false); }
            // FixedUpdate runs exactly once per Step, before Update, and physics steps only after
            // Update and coroutines. Unity runs FixedUpdate zero or more times per frame at its
            // own fixed step, with physics right after it, and it also sends LateUpdate, which
            // this loop never sends.
            foreach (var mb in live) if (Runnable(mb) && mb.started) Send(mb, "FixedUpdate", null, false);
            foreach (var mb in live) if (Runnable(mb) && mb.started) Send(mb, "Update", null, false);
            RunCoroutines();
            RunInvokes();
            Physics2D.Step();
            Animator.RunEvents();
            ProcessDestroys();
            inFrame = false;
            if (pendingLevel >= 0 && !inLoad) { int l = pendingLevel; pendingLevel = -1; DoLoadLevel(l); }
            unscaledTime += FrameStep;
            time += FrameStep * Time.timeScale;
            frameCount++;
        }

        static bool Runnable(Behaviour b) { return b.enabledSent && !b.destroyed; }

        public static void Advance(float seconds)
        {
            double end = unscaledTime + seconds - FrameStep * 0.001;
            while (unscaledTime < end) Step();
        }

        // ---- loading ----

        public static void LoadLevel(int index)
        {
            if (inFrame || inLoad) { pendingLevel = index; return; }
            DoLoadLevel(index);
        }

        static void DoLoadLevel(int index)
        {
            inLoad = true;
            foreach (var go in objects.ToArray())
                if (!go.destroyed && ReferenceEquals(go.tr.parentTr, null) && !go.dontDestroy) DestroyNow(go);
            objects.RemoveAll(g => g.destroyed);
            Application.loadedLevel = index;
            SceneManagement.SceneManager.activeScene = new SceneManagement.Scene { buildIndex = index };
            BeginLoad();
            if (SceneLayout != null) SceneLayout(index);
            EndLoad();
            inLoad = false;
            if (pendingLevel >= 0 && !inFrame) { int l = pendingLevel; pendingLevel = -1; DoLoadLevel(l); }
        }

        public static void BeginLoad() { loading = true; }

        public static void EndLoad()
        {
            loading = false;
            var snapshot = objects.ToArray();
            foreach (var go in snapshot)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is Behaviour b && !b.awoken && !b.destroyed && go.activeInHierarchy) { b.awoken = true; b.EngineAwake(); }
            }
            foreach (var go in snapshot) Refresh(go, false);
        }

        // Brings Awake/OnEnable/OnDisable of a GameObject's behaviours (and its children's) up to date.
        internal static void Refresh(GameObject go, bool recurse)
        {
            if (loading || go.isAsset || go.destroyed) return;
            foreach (var c in go.components.ToArray())
            {
                var b = c as Behaviour;
                if (b == null || b.destroyed || !ReferenceEquals(b.go, go)) continue;
                if (!b.awoken && go.activeInHierarchy) { b.awoken = true; b.EngineAwake(); }
                bool on = b.awoken && b.enabled && go.activeInHierarchy && !b.destroyed;
                if (on != b.enabledSent) { b.enabledSent = on; b.EnabledChanged(on); }
            }
            if (recurse)
                foreach (var child in go.tr.children.ToArray()) Refresh(child.go, true);
        }

        // ---- assets and prefabs ----

        public static void RegisterPrefab(string resourcePath, GameObject prefab) { prefabs[resourcePath] = MakeAsset(prefab); }

        public static GameObject MakeAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (var child in go.tr.children) MakeAsset(child.go);
            return go;
        }

        // Deep copy of the tree: serialized fields copied, references into the copied tree remapped to the clones.
        internal static Object Clone(Object original, Vector3? position)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (ReferenceEquals(src, null) && original is Component comp) src = comp.go;
            if (ReferenceEquals(src, null)) return original.CloneAsset();

            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject root = CloneTree(src, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
            root.name = src.name + "(Clone)";
            root.tr.localPosition = position ?? src.tr.position;
            root.tr.localScale = src.tr.localScale;
            root.tr.eulerAngles = src.tr.eulerAngles;
            loading = wasLoading;
            Refresh(root, true);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.tr is RectTransform ? new[] { typeof(RectTransform) } : null);
            go.active = src.active;
            go.tag = src.tag;
            map[src] = go;
            map[src.tr] = go.tr;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.tr.children)
            {
                var cg = CloneTree(child.go, map);
                cg.tr.parentTr = go.tr;
                go.tr.children.Add(cg.tr);
            }
            return go;
        }

        // Engine types: every field not [NonSerialized]; game types: public or [SerializeField] fields, as Unity serializes.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(EngineHost).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050 // the [NonSerialized] flag, read as Unity's serializer reads it
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
#pragma warning restore SYSLIB0050
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object v;
                    if (CopyValue(f.FieldType, f.GetValue(src), map, depth, out v)) f.SetValue(dst, v);
                }
            }
        }

        static bool CopyValue(Type type, object v, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            // A null reference to a [Serializable] class is copied as null here; Unity's
            // serializer has no null for such fields, so a Unity clone gets a fresh instance
            // instead.
            if (v == null) return !typeof(Delegate).IsAssignableFrom(type);
            if (v is Object o) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return true;
            if (t.IsArray)
            {
                var a = (Array)v;
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (!CopyValue(t.GetElementType(), a.GetValue(i), map, depth, out e)) return false;
                    copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v)
                {
                    object e;
                    if (!CopyValue(t.GetGenericArguments()[0], item, map, depth, out e)) return false;
                    list.Add(e);
                }
                result = list;
                return true;
            }
            bool serializable = t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            // Past seven levels of nested [Serializable] objects the copy gives up, and the
            // clone's field keeps whatever its constructor set; Unity's serializer nests to ten
            // levels.
            if (!serializable || depth >= 7) return false;
            result = Activator.CreateInstance(t, true);
            CopyFields(v, result, map, depth + 1);
            return true;
        }

        // ---- destroying ----

        internal static void ScheduleDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (toDestroy.Count > 0)
            {
                var obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
                else if (obj is Component c) DestroyComponent(c);
                else obj.destroyed = true;
            }
            objects.RemoveAll(g => g.destroyed);
        }

        static void DestroyNow(GameObject root)
        {
            if (root.destroyed) return;
            var tree = new List<GameObject>();
            CollectTree(root, tree);
            foreach (var g in tree)
                foreach (var c in g.components.ToArray())
                    if (c is Behaviour b && b.enabledSent) { b.enabledSent = false; b.EnabledChanged(false); }
            foreach (var g in tree)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy", null, false);
            foreach (var g in tree)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            if (!ReferenceEquals(root.tr.parentTr, null)) { root.tr.parentTr.children.Remove(root.tr); root.tr.parentTr = null; }
        }

        static void CollectTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.tr.children) CollectTree(child.go, list);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.enabledSent) { b.enabledSent = false; b.EnabledChanged(false); }
                if (b is MonoBehaviour && b.awoken) Send(b, "OnDestroy", null, false);
            }
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The most-derived declaration of a method by name (any access), walking base types up to the engine's.
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            MethodInfo found;
            if (methodCache.TryGetValue((type, name, hasArg), out found)) return found;
            for (Type t = type; t != null && t.Assembly != typeof(EngineHost).Assembly && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && (found == null || !hasArg)) found = m;
                    else if (n == 1 && hasArg) found = m;
                }
            methodCache[(type, name, hasArg)] = found;
            return found;
        }

        // Calls a message on one behaviour; an exception is printed and swallowed, as Unity's console does.
        internal static bool Send(Component target, string name, object arg, bool hasArg)
        {
            var m = FindMethod(target.GetType(), name, hasArg);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && target is MonoBehaviour mb && mb.go.activeInHierarchy) StartCoroutine(mb, e);
            }
            catch (Exception ex) { Report(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex, target.GetType(), name); }
            return true;
        }

        internal static void SendToObject(GameObject go, string name, object arg, bool hasArg)
        {
            bool any = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) any |= Send(c, name, arg, hasArg);
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static void Report(Exception e, Type type, string method)
        {
            Console.WriteLine("[exception] " + type.Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
            foreach (var line in (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.")).Take(3))
                Console.WriteLine("    " + line.Trim());
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            MoveNext(co);
            return co;
        }

        static void MoveNext(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { Report(ex, co.owner.GetType(), "coroutine"); more = false; }
            if (!more) { co.done = true; return; }
            co.waitFor = co.routine.Current;
            co.frame = frameCount;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = time + w.seconds;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                // Only destruction ends a coroutine here; Unity also stops all of a behaviour's
                // coroutines when its GameObject is deactivated.
                if (co.owner.destroyed) { co.done = true; continue; }
                // Each yield resumes no earlier than the next Step. Unity resumes a
                // WaitForEndOfFrame at the end of the same frame, but here that value, like any
                // yield value not tested below, just waits one Step.
                if (frameCount <= co.frame) continue;
                object w = co.waitFor;
                bool ready;
                if (w is WaitForSeconds) ready = time >= co.resumeAt - 1e-6;
                else if (w is WWW www) { www.WaitDone(); ready = true; }   // the response is awaited within the frame
                else if (w is Coroutine inner) ready = inner.done;
                else if (w is CustomYieldInstruction cy) ready = !cy.keepWaiting;
                else ready = true;
                if (ready) MoveNext(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines) if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = time + delay, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (var i in invokes)
                if (ReferenceEquals(i.owner, owner) && (method == null || i.method == method)) i.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => !i.cancelled && ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.cancelled || i.owner.destroyed) { i.cancelled = true; continue; }
                if (time < i.due - 1e-6) continue;
                if (i.rate > 0) i.due += i.rate; else i.cancelled = true;
                if (!Send(i.owner, i.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            invokes.RemoveAll(i => i.cancelled);
        }

        // ---- input ----

        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }
        public static void Click(Vector3 screenPosition) { Input.pendingClick = true; Input.mousePosition = screenPosition; }

        // ---- starting over ----

        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && ReferenceEquals(go.tr.parentTr, null)) DestroyNow(go);
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            Animator.ClearEvents();
            Physics2D.Clear();
            Input.Clear();
            time = unscaledTime = 0;
            frameCount = 0;
            Time.timeScale = 1;
            pendingLevel = -1;
            loading = inFrame = inLoad = false;
            Application.loadedLevel = 0;
            SceneManagement.SceneManager.activeScene = new SceneManagement.Scene();
            PlayerPrefs.Unload();
            Social.localUser.authenticated = false;
        }
    }
}
