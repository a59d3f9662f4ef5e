// Stand-in for the Unity engine (not Unity's code): Camera, Animator (clip events), AudioSource, ParticleSystem,
// renderers and CanvasGroup. Nothing is drawn or heard; the state is kept for the scripts and the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Rect rect = new Rect(0, 0, 1, 1);

        // The enabled camera tagged "MainCamera" (else the first enabled camera).
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (var go in EngineHost.objects)
                    foreach (var c in go.components)
                        if (c is Camera cam && cam.enabledSent && !cam.destroyed)
                        {
                            if (go.tag == "MainCamera") return cam;
                            // Unlike Unity, which gives null when no enabled camera is tagged
                            // "MainCamera", this stub falls back to the first enabled camera it
                            // finds.
                            if (any == null) any = cam;
                        }
                return any;
            }
        }

        // Orthographic mapping: the viewport's pixel height spans 2 * orthographicSize world units, centred on the camera.
        float UnitsPerPixel { get { return 2 * orthographicSize / (rect.height * Screen.height); } }
        Vector2 PixelCenter { get { return new Vector2((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height); } }

        /// <summary>
        /// The orthographic mapping is used whatever the orthographic field says; Unity projects
        /// through the view frustum for a perspective camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 d = ((Vector2)position - PixelCenter) * UnitsPerPixel;
            Vector3 c = transform.position;
            return new Vector3(c.x + d.x, c.y + d.y, c.z + position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            Vector2 p = PixelCenter + new Vector2(position.x - c.x, position.y - c.y) / UnitsPerPixel;
            return new Vector3(p.x, p.y, position.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 o = ScreenToWorldPoint(position);
            return new Ray(new Vector3(o.x, o.y, transform.position.z), Vector3.forward);
        }
    }

    // Play(state) records the state and schedules EngineHost.ClipEvents[state] (clip time → method), sent by
    // SendMessage to this GameObject in unscaled time (divided by speed). A new Play cancels the previous clip's
    // pending events; playing the state that is still playing (events pending) without a normalizedTime does not
    // restart it, as in Unity. Disabling or deactivating drops the state; on enable, defaultState (if the host set
    // one: the controller's entry state) plays.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public string defaultState;
        [NonSerialized] string current;
        [NonSerialized] int generation;
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        class ClipEvent { public Animator animator; public int generation; public double due; public long seq; public string method; }
        static readonly List<ClipEvent> pending = new List<ClipEvent>();
        static long nextSeq;

        public string CurrentState { get { return current; } }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (ReferenceEquals(go, null) || !go.activeInHierarchy || !enabled) return;   // an inactive animator does not play
            if (stateName == current && float.IsNegativeInfinity(normalizedTime) && HasPending()) return;
            current = stateName;
            generation++;
            List<KeyValuePair<float, string>> events;
            if (!EngineHost.ClipEvents.TryGetValue(stateName, out events)) return;
            foreach (var e in events)
                pending.Add(new ClipEvent
                {
                    animator = this, generation = generation, seq = nextSeq++, method = e.Value,
                    due = EngineHost.unscaledTime + e.Key / (speed > 0 ? speed : 1f)
                });
        }

        bool HasPending()
        {
            foreach (var e in pending) if (ReferenceEquals(e.animator, this) && e.generation == generation) return true;
            return false;
        }

        /// <summary>
        /// Parameters are only stored here and never change the current state; in Unity they drive
        /// the controller's transitions.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool b && b; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }

        internal override void EnabledChanged(bool on)
        {
            if (!on) { current = null; generation++; }
            else if (current == null && !string.IsNullOrEmpty(defaultState)) Play(defaultState);
        }

        internal static void RunEvents()
        {
            while (true)
            {
                ClipEvent next = null;
                foreach (var e in pending)
                    if (e.due <= EngineHost.unscaledTime + 1e-6 && (next == null || e.due < next.due || (e.due == next.due && e.seq < next.seq)))
                        next = e;
                if (next == null) break;
                pending.Remove(next);
                var a = next.animator;
                if (a.destroyed || a.generation != next.generation || !a.enabledSent) continue;
                a.go.SendMessage(next.method);
            }
            pending.RemoveAll(e => e.animator.destroyed || e.generation != e.animator.generation);
        }

        internal static void ClearEvents() { pending.Clear(); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        [NonSerialized] bool playing;
        [NonSerialized] double startedAt;

        // Playing from Play() until Stop(), or until the clip's length (if known, not looping) has passed.
        public bool isPlaying
        {
            get
            {
                if (!playing) return false;
                if (loop || clip == null || clip.length <= 0) return true;
                return EngineHost.unscaledTime < startedAt + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
            }
        }
        public void Play() { playing = true; startedAt = EngineHost.unscaledTime; }
        public void Stop() { playing = false; }
        /// <summary>
        /// Pause only clears the flag, as Stop does; Unity keeps the playback position, while here
        /// a later Play starts timing the clip from zero.
        /// </summary>
        public void Pause() { playing = false; }
        /// <summary>
        /// PlayOneShot does nothing in this stub; Unity plays the clip once on this source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class ParticleSystem : Component
    {
        public int maxParticles = 1000;
        public Color startColor = Color.white;
        [NonSerialized] bool playing;
        MinMaxCurve rate = new MinMaxCurve(10);

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve rate { get { return ps.rate; } set { ps.rate = value; } }
        }

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public MinMaxCurve(float constant) { this.constant = constant; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystemRenderer : Renderer { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }
}
