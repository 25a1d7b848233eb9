// Stand-in for the Unity engine's modules the scripts use: UnityEngine.UI (Image),
// UnityEngine.Events (UnityEvent) and UnityEngine.SceneManagement (SceneManager with a build list
// that the host sets; the host builds a loaded scene's objects when told of it).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scenes in build order, as the host sets them.</summary>
        public static string[] buildList = new string[0];
        /// <summary>The scene last asked for by the code, for the host to show.</summary>
        public static string requested;
        /// <summary>Raised when a scene has been loaded, for the host to build its objects.</summary>
        public static event Action<Scene> sceneLoaded;
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static Scene? pending;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) =>
            Load(new Scene { name = sceneName, buildIndex = Array.IndexOf(buildList, sceneName) });

        public static void LoadScene(int sceneBuildIndex) =>
            Load(new Scene { name = sceneBuildIndex >= 0 && sceneBuildIndex < buildList.Length ? buildList[sceneBuildIndex] : "#" + sceneBuildIndex, buildIndex = sceneBuildIndex });

        static void Load(Scene scene)
        {
            requested = $"{scene.name} (index {scene.buildIndex})";
            pending = scene;
        }

        /// <summary>At the end of the frame, like the engine.</summary>
        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending.Value;
            pending = null;
            Engine.Unload();
            sceneLoaded?.Invoke(active);
        }

        internal static void Reset()
        {
            requested = null;
            pending = null;
            active = new Scene { name = "", buildIndex = -1 };
        }
    }
}
