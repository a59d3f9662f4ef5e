// Stand-in for the Unity engine (not Unity's code): Behaviour, MonoBehaviour, coroutines and their yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;
        [NonSerialized] internal bool awoken, enabledSent, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!ReferenceEquals(go, null)) EngineHost.Refresh(go, false);
            }
        }
        // True once OnEnable was delivered: enabled, on an active object, awoken.
        public bool isActiveAndEnabled { get { return enabledSent; } }

        internal virtual void EngineAwake() { }
        internal virtual void EnabledChanged(bool on) { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal override void EngineAwake() { EngineHost.Send(this, "Awake", null, false); }

        internal override void EnabledChanged(bool on)
        {
            // Deactivating the GameObject (not disabling the script) stops its coroutines, as in Unity.
            if (!on && !go.activeInHierarchy) StopAllCoroutines();
            EngineHost.Send(this, on ? "OnEnable" : "OnDisable", null, false);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineHost.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineHost.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            return e == null ? null : StartCoroutine(e);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }

        // Invoke times are in scaled time (Time.time).
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return EngineHost.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal int frame;
        internal double resumeAt;
        internal bool done;
    }

    // Waits in scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
}
