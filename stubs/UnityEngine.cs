// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, the frame loop with
// Awake/Start/Update, coroutines and the mouse, on simulated time. No engine, scene or art is in this
// repository; the host (example/) builds the scenes and drives the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }
    public enum KeyCode { None, Escape, Space, Return }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type type) { m_Type0 = type; }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Like the engine, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws InvalidCastException
        /// here, unlike Unity, which clones the component's object and returns the copied
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)Engine.Clone((GameObject)(Object)original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var clone = Engine.Clone((GameObject)(Object)original, parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return (T)(Object)clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object obj) => Engine.kept.Add(obj as GameObject ?? ((Component)obj).gameObject);

        /// <summary>
        /// Searches inactive objects too, unlike Unity's FindObjectOfType, which by default only
        /// returns components on active objects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            components.Add(new Transform { gameObject = this });
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable runs, and an object activated for the first
        /// time gets Awake on the next Frame rather than during this call as in Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Finds an active object by name. An object that no one made (the unwritten scenes) is made
        /// blank on its first look-up; one that exists but is inactive is not found.
        /// </summary>
        public static GameObject Find(string name)
        {
            bool exists = false;
            foreach (var g in Engine.Live().Where(g => g.name == name))
            {
                if (g.activeInHierarchy) return g;
                exists = true;
            }
            // Unity returns null when no object has the name; here a blank object of that name is
            // made and added to the scene.
            return exists ? null : new GameObject(name);
        }

        /// <summary>A component asked of an object that lacks it is added blank.</summary>
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault() ?? (T)AddComponent(typeof(T));

        public bool TryGetComponent<T>(out T component) where T : Component => (component = components.OfType<T>().FirstOrDefault()) != null;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => need.m_Type0.IsInstanceOfType(c))) AddComponent(need.m_Type0);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && inScene && activeInHierarchy) behaviour.Wake();
            return component;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, true);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, new[] { value }, true);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal virtual Component CloneTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal double resumeAt;
        internal int frame;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal void Wake()
        {
            awake = true;
            Engine.Call(this, "Awake", null);
        }

        internal override Component CloneTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneTo(owner);
            copy.awake = copy.started = false;
            return copy;
        }

        /// <summary>Runs the routine up to its first yield now, the rest on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            if (Engine.Step(coroutine)) Engine.coroutines.Add((this, coroutine));
            return coroutine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 lossyScale => parent == null ? localScl : Vector3.Scale(parent.lossyScale, localScl);

        public Vector3 position
        {
            get => parent == null ? localPos : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPos);
            set => localPos = parent == null ? value : Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRot : parent.rotation * localRot;
            set => localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            localScl = newParent == null ? scale : Divide(scale, newParent.lossyScale);
        }

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRot = localRot * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }

        static Vector3 Divide(Vector3 v, Vector3 s) =>
            new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
    }

    public static class Time
    {
        /// <summary>
        /// Always the fixed FrameTime set by Engine.Frame, unlike Unity, where it follows the real
        /// time between frames.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.clock;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, unlike Unity, where these report the actual screen or window
        /// size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>The device stand-in: the host moves the pointer, presses and releases, holds keys.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool pressed, held, down, up;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 can ever report a press here, unlike Unity, which also tracks the right
        /// and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        /// <summary>Host side: the button state seen from the next frame on.</summary>
        public static void SetMouseButton(bool isPressed) => pressed = isPressed;
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld) keys.Add(key); else keys.Remove(key);
        }

        internal static void BeginFrame()
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    /// <summary>An orthographic camera looking down +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Picks the first enabled camera on an active object and makes one if none exists, unlike
        /// Unity, which looks for a camera tagged MainCamera and gives null when there is none.
        /// </summary>
        public static Camera main =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(c => c.enabled)
            ?? NewMain();

        static Camera NewMain()
        {
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            return camera;
        }

        Vector3 Extent => new Vector3(orthographicSize * 2 * Screen.width / Screen.height, orthographicSize * 2, 1);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position, e = Extent;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * e.x, c.y + (p.y / Screen.height - 0.5f) * e.y, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position, e = Extent;
            return new Vector3(((p.x - c.x) / e.x + 0.5f) * Screen.width, ((p.y - c.y) / e.y + 0.5f) * Screen.height, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>Casts along +z against the enabled box colliders of active objects, nearest first.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var box in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                Vector3 c = box.transform.position + Vector3.Scale(box.center, box.transform.lossyScale);
                Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
                // Only x and y overlap is tested and the box's rotation and ray.direction are
                // never read, unlike Unity, where boxes are oriented and the ray may point
                // anywhere.
                if (Math.Abs(ray.origin.x - c.x) > Math.Abs(half.x) || Math.Abs(ray.origin.y - c.y) > Math.Abs(half.y)) continue;
                float distance = Math.Max(0, c.z - Math.Abs(half.z) - ray.origin.z);
                if (distance > maxDistance || distance >= best) continue;
                best = distance;
                hitInfo = new RaycastHit { collider = box };
            }
            return hitInfo.collider != null;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>What was played, in order, for the host to show.</summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Stays true until Stop is called, unlike Unity, where it turns false once the clip has
        /// finished playing.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => Record(clip);
        /// <summary>
        /// The delay is ignored and the clip is recorded at once, unlike Unity, which waits the
        /// given seconds before playing.
        /// </summary>
        public void PlayDelayed(float delay) => Record(clip);
        public void PlayOneShot(AudioClip oneShot) => Record(oneShot);
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => Record(oneShot);
        public void Stop() => isPlaying = false;

        void Record(AudioClip sound)
        {
            isPlaying = true;
            played.Add(sound == null ? name : sound.name);
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Parameters only: no clips run here.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string identifier = "com.example.slimemaker";
        /// <summary>The last address asked for; nothing is opened.</summary>
        public static string openedURL;
        public static void OpenURL(string url) => openedURL = url;
    }

    /// <summary>In memory only.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
    }

    /// <summary>Gives a blank placeholder asset of the asked name: a prefab outside the scene, a clip, a sprite.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

        public static Object Load(string path) => Load<GameObject>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue((typeof(T), path), out var asset))
            {
                // Unity's Resources.Load returns null for a path with no asset; here one is always
                // created and cached for later calls.
                asset = typeof(T) == typeof(GameObject) ? new GameObject(path, false) : (Object)Activator.CreateInstance(typeof(T));
                asset.name = path;
                assets[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }
    }

    /// <summary>The host's side of the engine: the frame loop and the scene's objects.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, Coroutine routine)> coroutines = new List<(MonoBehaviour, Coroutine)>();
        internal static double clock;
        internal static int frame;
        static GameObject mouseTarget;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Runs after every frame (DOTween's update hooks in here).</summary>
        public static event Action<float> LateFrame;

        /// <summary>The scene's objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>Forgets every object, tween, record and state: a fresh player.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) Kill(g);
            objects.Clear();
            kept.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            clock = 0;
            frame = 0;
            mouseTarget = null;
            Input.mousePosition = Vector3.zero;
            Input.pressed = Input.held = Input.down = Input.up = false;
            Input.keys.Clear();
            AudioSource.played.Clear();
            Application.openedURL = null;
            PlayerPrefs.ints.Clear();
            Resources.assets.Clear();
            Random.source = new System.Random(1);
            SceneManagement.SceneManager.Reset();
            AdsHandler.Reset();
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            clock += FrameTime;
            Time.deltaTime = FrameTime;
            Input.BeginFrame();
            var behaviours = Behaviours();
            foreach (var b in behaviours)
            {
                if (!b.awake) b.Wake();
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            Mouse();
            foreach (var b in behaviours) if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update", null);
            foreach (var (owner, routine) in coroutines.ToList())
            {
                if (owner == null || !owner.gameObject.activeInHierarchy) coroutines.Remove((owner, routine));
                else if (routine.frame < frame && clock >= routine.resumeAt - 1e-6 && !Step(routine)) coroutines.Remove((owner, routine));
            }
            LateFrame?.Invoke(FrameTime);
            foreach (var obj in destroyQueue.ToList()) Kill(obj);
            destroyQueue.Clear();
            SceneManagement.SceneManager.LoadPending();
        }

        static List<MonoBehaviour> Behaviours() =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Press: a ray through the pointer picks the object; drag while held; release.</summary>
        static void Mouse()
        {
            if (Input.down)
            {
                mouseTarget = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit, float.MaxValue) ? hit.collider.gameObject : null;
                if (mouseTarget != null) Send(mouseTarget, "OnMouseDown", null, false);
            }
            else if (Input.up && mouseTarget != null)
            {
                Send(mouseTarget, "OnMouseUp", null, false);
                mouseTarget = null;
            }
            else if (Input.held && mouseTarget != null) Send(mouseTarget, "OnMouseDrag", null, false);
        }

        internal static bool Step(Coroutine c)
        {
            c.frame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); return false; }
            c.resumeAt = more && c.routine.Current is WaitForSeconds wait ? clock + wait.seconds : clock;
            return more;
        }

        /// <summary>
        /// Calls the method of that name, of any visibility, on every script of an active object; one
        /// that returns IEnumerator is started as a coroutine. Disabled scripts are reached too.
        /// </summary>
        internal static void Send(GameObject target, string methodName, object[] args, bool requireReceiver)
        {
            if (!target.activeInHierarchy) return;
            bool received = false;
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                received |= Call(b, methodName, args);
            if (!received && requireReceiver) Debug.Log($"SendMessage {methodName} has no receiver!");
        }

        internal static bool Call(MonoBehaviour b, string methodName, object[] args)
        {
            var key = (b.GetType(), methodName, args?.Length ?? 0);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == key.Item3);
                methods[key] = method;
            }
            if (method == null) return false;
            try
            {
                if (method.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        /// <summary>Like the engine, a script's exception is logged and the frame goes on.</summary>
        static void Report(Exception e) => Debug.Log($"{e.GetType().Name}: {e.Message}\n{e.StackTrace}");

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)", true) { active = original.active };
            CopyInto(original, copy, parent);
            return copy;
        }

        static void CopyInto(GameObject original, GameObject copy, Transform parent)
        {
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Skip(1)) copy.components.Add(c.CloneTo(copy));
            foreach (var child in original.transform.children.ToList())
                CopyInto(child.gameObject, new GameObject(child.name, true) { active = child.gameObject.active }, copy.transform);
            if (copy.activeInHierarchy) foreach (var b in copy.components.OfType<MonoBehaviour>()) b.Wake();
        }

        static void Kill(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (var c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        /// <summary>A scene change destroys every object that was not kept with DontDestroyOnLoad.</summary>
        internal static void Unload()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) Kill(g);
            mouseTarget = null;
        }
    }
}
