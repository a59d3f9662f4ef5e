// Stand-in for the Unity engine (not Unity's code): GameObject, Component, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal Transform tr;
        [NonSerialized] internal bool active = true, isAsset, dontDestroy;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined in its
        /// tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        // Pass typeof(RectTransform) to give the object a RectTransform as its transform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            tr = rect ? new RectTransform() : new Transform();
            Attach(tr);
            EngineHost.objects.Add(this);
            if (components != null)
                foreach (var t in components)
                    if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (ReferenceEquals(tr.parentTr, null) || tr.parentTr.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.Refresh(this, true);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Adds the components named by [RequireComponent] first; Awake and OnEnable at once if active (not while loading).
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var r in new[] { req.m_Type0, req.m_Type1 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform)) tr.ReplaceWith(new RectTransform());
                return tr;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineHost.Refresh(this, false);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T t) list.Add(t);
            foreach (var child in go.tr.children) Collect(child.go, includeInactive, list);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        // Active objects in the scene with that tag.
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined just gives an empty array here; Unity throws for it.
            var list = new List<GameObject>();
            foreach (var go in EngineHost.objects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        // Calls the method on every MonoBehaviour of this object that declares it (any access level).
        public void SendMessage(string methodName) { EngineHost.SendToObject(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { EngineHost.SendToObject(this, methodName, value, true); }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.tr; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string tag) { return go.tag == tag; }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    // Position model: world = parent.world + parent.lossyScale * local (component-wise); rotation does not move children.
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTr;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localScl = Vector3.one;
        Vector3 euler;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        /// <summary>
        /// eulerAngles and localEulerAngles share one field, so a parent's rotation never shows in
        /// eulerAngles, and a set value is kept without wrapping. In Unity, eulerAngles is the
        /// world rotation, read back in the 0..360 range.
        /// </summary>
        public Vector3 eulerAngles { get { return euler; } set { euler = value; } }
        public Vector3 localEulerAngles { get { return euler; } set { euler = value; } }
        public Vector3 lossyScale
        {
            get { return ReferenceEquals(parentTr, null) ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); }
        }
        public Vector3 position
        {
            get { return ReferenceEquals(parentTr, null) ? localPos : parentTr.position + Vector3.Scale(parentTr.lossyScale, localPos); }
            set { localPos = ReferenceEquals(parentTr, null) ? value : Divide(value - parentTr.position, parentTr.lossyScale); }
        }
        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            // The angles are added component-wise and each is wrapped into 0..360; Unity composes
            // the rotation as a quaternion in local space instead of adding Euler angles.
            var e = euler + eulerAngles;
            euler = new Vector3(((e.x % 360) + 360) % 360, ((e.y % 360) + 360) % 360, ((e.z % 360) + 360) % 360);
        }

        public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
        public Transform root { get { return ReferenceEquals(parentTr, null) ? this : parentTr.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentTr)) return;
            Vector3 wp = position, ws = lossyScale;
            if (!ReferenceEquals(parentTr, null)) parentTr.children.Remove(this);
            parentTr = parent;
            if (!ReferenceEquals(parent, null))
            {
                parent.children.Add(this);
                if (parent.go.isAsset) EngineHost.MakeAsset(go);
            }
            if (worldPositionStays)
            {
                position = wp;
                localScl = ReferenceEquals(parent, null) ? ws : Divide(ws, parent.lossyScale);
            }
            EngineHost.Refresh(go, true);
        }

        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.SetParent(null, true);
        }

        // Finds a child by name; "a/b" goes down a path.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.children) if (c.go.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        /// <summary>
        /// A root object always reports index 0, and the SetAs…Sibling methods leave roots where
        /// they are; Unity gives and reorders a root's place among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return ReferenceEquals(parentTr, null) ? 0 : parentTr.children.IndexOf(this); }
        public void SetAsLastSibling() { if (!ReferenceEquals(parentTr, null)) { parentTr.children.Remove(this); parentTr.children.Add(this); } }
        public void SetAsFirstSibling() { if (!ReferenceEquals(parentTr, null)) { parentTr.children.Remove(this); parentTr.children.Insert(0, this); } }

        // Used when AddComponent<RectTransform>() swaps the plain Transform for a RectTransform.
        internal void ReplaceWith(Transform t)
        {
            t.go = go; t.localPos = localPos; t.localScl = localScl; t.euler = euler;
            t.parentTr = parentTr; t.children = children;
            if (!ReferenceEquals(parentTr, null)) parentTr.children[parentTr.children.IndexOf(this)] = t;
            foreach (var c in children) c.parentTr = t;
            go.components[go.components.IndexOf(this)] = t;
            go.tr = t;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition, sizeDelta = new Vector2(100, 100);

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 d = value - offsetMin;
                sizeDelta -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += Vector2.Scale(d, pivot);
            }
        }
    }
}
