// Stand-in for the Unity engine, which can't be had here: only what the game's scripts and the
// example host call. Objects, components, the MonoBehaviour lifecycle, frames of 0.02 s,
// coroutines and invokes run as the engine runs them; nothing is drawn and no sound is made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;

        /// <summary>
        /// Destroys at once and handles only GameObjects; Unity defers destruction to the end of
        /// the frame and also removes a component passed to it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed) go.Kill();
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObjects can be cloned here: a component argument gives a null-reference
            // error, where Unity clones the component's whole object and returns the copied
            // component.
            var go = (original as GameObject).Copy(null);
            go.name += "(Clone)";
            go.transform.position = position;
            if (go.activeInHierarchy) Engine.Toggle(go, true);
            return (T)(Object)go;
        }

        /// <summary>
        /// Does nothing here, while Unity keeps such an object through a scene load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = Attach((Component)Activator.CreateInstance(type));
            if (activeInHierarchy) Engine.Enable(c, true);
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Toggle(this, !was);
        }

        /// <summary>Finds only active, living objects.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject Copy(Transform parent)
        {
            var go = new GameObject(name) { active = false };
            go.components.Clear();
            foreach (var c in components) go.Attach(c.Copy());
            go.transform = go.GetComponent<Transform>();
            go.transform.SetParent(parent);
            foreach (var t in transform.children) t.gameObject.Copy(go.transform);
            go.active = active;
            return go;
        }

        internal void Kill()
        {
            if (activeInHierarchy) Engine.Toggle(this, false);
            transform.SetParent(null);
            Bury();
        }

        internal void Bury()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (var c in components) c.destroyed = true;
            foreach (var t in transform.children) t.gameObject.Bury();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// Copies every field shallowly, private ones included, so references to objects inside the
        /// copied hierarchy still point at the original's; Unity copies only serialized fields and
        /// remaps such references to the clone.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        /// <summary>
        /// Adds the angles to eulerAngles component by component and wraps with %, so a negative
        /// sum stays negative; Unity composes a rotation in local space and reports angles from 0
        /// to 360.
        /// </summary>
        public void Rotate(Vector3 angles) =>
            eulerAngles = new Vector3((eulerAngles.x + angles.x) % 360, (eulerAngles.y + angles.y) % 360, (eulerAngles.z + angles.z) % 360);

        internal override Component Copy()
        {
            var t = (Transform)base.Copy();
            t.children = new List<Transform>();
            t.parentTransform = null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A plain field with no link to position, while in Unity the two move together.
        /// </summary>
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;
        internal List<Engine.Routine> routines = new List<Engine.Routine>();
        internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { enumerator = routine };
            routines.Add(r);
            Engine.Resume(this, r);
        }

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var r in routines.Where(r => r.enumerator == routine).ToList()) Engine.End(this, r);
        }

        public void StopAllCoroutines()
        {
            foreach (var r in routines.ToList()) Engine.End(this, r);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Engine.Invocation { method = methodName, next = Engine.time + time, rate = repeatRate });

        public void CancelInvoke() => invokes.Clear();

        public static void print(object message) => Debug.Log(message);

        internal override Component Copy()
        {
            var m = (MonoBehaviour)base.Copy();
            m.awake = m.started = false;
            m.routines = new List<Engine.Routine>();
            m.invokes = new List<Engine.Invocation>();
            return m;
        }
    }

    /// <summary>
    /// The stand-in's own frame loop, the part of the engine that the host drives: frames of
    /// 0.02 s, each running pending Start calls, FixedUpdate, Update, coroutines and invokes.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frame;
        internal static double time;
        static List<Action> later = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine { public IEnumerator enumerator; public int frame; public double until; public bool done; }
        internal class Invocation { public string method; public double next; public float rate; }

        /// <summary>Every living object, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>A fresh scene: every object of the one before is removed and the clock restarts.</summary>
        public static void NewScene()
        {
            foreach (var root in objects.Where(go => go.transform.parent == null).ToList()) root.Bury();
            later.Clear();
            frame = 0;
            time = 0;
            BannerView.FailWith = InterstitialAd.FailWith = null;
            Advertisement.Ready = true;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            StartPending();
            frame++;
            time = frame * (double)Step;
            foreach (var b in Live().Where(b => b.started)) Call(b, "FixedUpdate");
            foreach (var b in Live().Where(b => b.started)) Call(b, "Update");
            foreach (var b in Live())
                foreach (var r in b.routines.ToList())
                    if (!r.done && !b.destroyed && frame > r.frame && time >= r.until - 1e-6) Resume(b, r);
            foreach (var b in Live())
                foreach (var i in b.invokes.ToList())
                    if (b.invokes.Contains(i) && time >= i.next - 1e-6)
                    {
                        i.next += i.rate;
                        Call(b, i.method);
                    }
            var due = later;
            later = new List<Action>();
            foreach (var action in due) action();
        }

        /// <summary>Start, once, for each active behaviour that hasn't had it; taps come after it too.</summary>
        internal static void StartPending()
        {
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        /// <summary>Runs the action at the end of the next frame, as an outside service answers later.</summary>
        internal static void Later(Action action) => later.Add(action);

        static IEnumerable<MonoBehaviour> Live() =>
            objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList()
                .Where(b => !b.destroyed && b.gameObject.activeInHierarchy);

        static void Call(MonoBehaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = b.GetType().GetMethod(name, Any, null, Type.EmptyTypes, null);
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Resume(MonoBehaviour b, Routine r)
        {
            if (!r.enumerator.MoveNext())
            {
                End(b, r);
                return;
            }
            r.frame = frame;
            r.until = r.enumerator.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void End(MonoBehaviour b, Routine r)
        {
            r.done = true;
            b.routines.Remove(r);
        }

        internal static void Enable(Component c, bool on)
        {
            if (c is AudioSource source)
            {
                if (!on) source.Stop();
                else if (source.playOnAwake) source.Play();
            }
            if (!(c is MonoBehaviour b)) return;
            if (!on)
            {
                Call(b, "OnDisable");
                b.StopAllCoroutines();
                return;
            }
            if (!b.awake)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            if (!b.destroyed) Call(b, "OnEnable");
        }

        /// <summary>Awake, OnEnable or OnDisable down a hierarchy whose activity changed.</summary>
        internal static void Toggle(GameObject go, bool on)
        {
            foreach (var c in go.components.ToList())
                if (!go.destroyed) Enable(c, on);
            foreach (var t in go.transform.children.ToList())
                if (t.gameObject.activeSelf) Toggle(t.gameObject, on);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at the 0.02 s step, where Unity reports each frame's actual duration.
        /// </summary>
        public static float deltaTime => Engine.Step;
        public static float time => (float)Engine.time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        /// <summary>The names of the flags that are on, for the host to show.</summary>
        public IEnumerable<string> BoolsOn => bools.Where(kv => kv.Value).Select(kv => kv.Key);

        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.bools = new Dictionary<string, bool>(bools);
            return a;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        double end = -1;

        /// <summary>A sound lasts its clip's length in game time; a looping one lasts until stopped.</summary>
        public void Play() => end = clip == null ? -1 : loop ? double.MaxValue : Engine.time + clip.length;
        public void Stop() => end = -1;
        public bool isPlaying => Engine.time < end - 1e-6;
    }

    /// <summary>A blank placeholder: a name and a length, no sound data.</summary>
    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>A blank placeholder: a name, no image data.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Animation : Component { }

    /// <summary>
    /// An empty component that emits nothing, unlike Unity's ParticleSystem.
    /// </summary>
    public class ParticleSystem : Component { }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
        public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
