// Stand-in of the Unity engine (not the engine): the player's frame loop, scene loads, input, time and the application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    // Host side: what the Unity player does each frame.
    public static class Player
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        internal static bool loadingAssets;

        internal static void Add(GameObject go)
        {
            if (!loadingAssets) scene.Add(go);
        }

        // OnEnable and Start before a behaviour's first Update; in edit mode only [ExecuteInEditMode] ones run.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.deltaTime = deltaTime;
            Input.NextFrame();
            List<MonoBehaviour> running = Running().ToList();
            foreach (MonoBehaviour behaviour in running.Where(b => !b.started))
            {
                // Awake never runs here, and this flag limits OnEnable to once per behaviour,
                // while Unity calls it again on each re-enable.
                behaviour.started = true;
                Call(behaviour, "OnEnable");
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in running)
                if (!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update");
            if (SceneManager.pending != null) Load();
        }

        static IEnumerable<MonoBehaviour> Running() => scene.ToList()
            .Where(go => !go.destroyed && go.activeInHierarchy)
            .SelectMany(go => go.GetComponents<MonoBehaviour>())
            .Where(b => b.enabled && (Application.isPlaying || b.GetType().IsDefined(typeof(ExecuteInEditMode), true)));

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);

        // Destroys the scene's objects (OnDisable first; DontDestroyOnLoad ones stay) and builds the next one.
        static void Load()
        {
            string name = SceneManager.pending;
            SceneManager.pending = null;
            Unload(go => !Kept(go));
            SceneManager.builders[name]();
        }

        static bool Kept(GameObject go) => go.keptOnLoad || (go.transform.parent != null && Kept(go.transform.parent.gameObject));

        static void Unload(Predicate<GameObject> which)
        {
            foreach (MonoBehaviour behaviour in Running().Where(b => b.started && which(b.gameObject)))
                Call(behaviour, "OnDisable");
            foreach (GameObject go in scene.Where(g => which(g)))
            {
                // Objects are only flagged here and OnDestroy is not called, while Unity calls it
                // on each destroyed behaviour.
                go.destroyed = true;
                foreach (Component component in go.components) component.destroyed = true;
            }
            scene.RemoveAll(go => go.destroyed);
        }

        // Tests: unloads every object, DontDestroyOnLoad ones too.
        public static void Reset() => Unload(go => true);

        // A UI press: pointer down, pointer up, then the button's onClick when it is enabled and active.
        public static void Press(GameObject target)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
            foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
            Button button = target.GetComponent<Button>();
            if (button != null && button.enabled && target.activeInHierarchy) button.onClick.Invoke();
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        // Host side: these are set by the host.
        public static bool isPlaying = true;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string identifier = "com.DefaultCompany.Game";
        public static bool quitRequested;

        public static int targetFrameRate;
        public static void Quit() => quitRequested = true;
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] next = new Touch[0], now = new Touch[0];
        static KeyCode nextKey, key;
        static Vector3 mouse;

        // Host side: input for the next frame.
        public static void SetTouch(TouchPhase phase, Vector2 position) => next = new[] { new Touch { phase = phase, position = position } };
        public static void SetKey(KeyCode pressed) => nextKey = pressed;

        internal static void NextFrame()
        {
            now = next;
            key = nextKey;
            next = new Touch[0];
            nextKey = KeyCode.None;
            if (now.Length > 0) mouse = new Vector3(now[0].position.x, now[0].position.y, 0);
        }

        public static int touchCount => now.Length;
        public static Touch[] touches => now;
        public static Touch GetTouch(int index) => now[index];
        public static bool GetKeyDown(KeyCode pressed) => key == pressed;

        // The mouse follows touch 0, as Unity's touch-to-mouse simulation does.
        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// The button index is ignored here, so every button follows touch 0, while Unity tells the
        /// mouse buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => Phase(TouchPhase.Began);
        public static bool GetMouseButton(int button) => now.Length > 0 && !Phase(TouchPhase.Ended) && !Phase(TouchPhase.Canceled);
        public static bool GetMouseButtonUp(int button) => Phase(TouchPhase.Ended) || Phase(TouchPhase.Canceled);
        static bool Phase(TouchPhase phase) => now.Length > 0 && now[0].phase == phase;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host side: the builder of each scene, by name.
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
