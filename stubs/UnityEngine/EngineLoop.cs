// Stand-in for the Unity engine's player loop (not part of the engine's API): the host and the
// tests run frames through it and hand it the player's presses and the physics' trigger entries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class Timer { public MonoBehaviour target; public string method; public float due, rate; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        // Builds the named scene's objects when Application.LoadLevel loads it.
        public static Action<string> sceneBuilder;
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static List<Action> nextFrame = new List<Action>();
        internal static string levelToLoad;
        static float time;

        public static void NextFrame(Action action) { nextFrame.Add(action); }

        // A left-button press at a screen pixel, origin bottom left.
        public static void Click(float x, float y)
        {
            NextFrame(() => { Input.mousePosition = new Vector3(x, y, 0f); Input.mouseDown = true; });
        }

        public static void Key(KeyCode key) { NextFrame(() => Input.keysDown.Add(key)); }

        public static void Enter(GameObject trigger, GameObject entering)
        {
            NextFrame(() =>
            {
                // Here only the trigger's behaviours get OnTriggerEnter; Unity also sends it to
                // the entering object's scripts.
                foreach (MonoBehaviour behaviour in trigger.components.OfType<MonoBehaviour>().ToList())
                    behaviour.Call("OnTriggerEnter", entering.GetComponent<Collider>());
            });
        }

        public static void Run(float seconds, float frame = 1f / 60f)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Frame(frame);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            // A level asked for in the last frame loads after that frame was drawn.
            if (levelToLoad != null) LoadNow();
            List<Action> actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (Action action in actions) action();

            List<MonoBehaviour> waking = pending.Where(b => b.gameObject.activeInHierarchy).ToList();
            foreach (MonoBehaviour behaviour in waking)
            {
                pending.Remove(behaviour);
                behaviour.awoken = true;
                // Unity calls OnEnable between Awake and Start; this loop never calls OnEnable,
                // nor FixedUpdate or LateUpdate, so scripts that rely on them do nothing here.
                behaviour.Call("Awake");
            }
            foreach (MonoBehaviour behaviour in waking.Where(b => !b.destroyed))
            {
                behaviour.Call("Start");
                live.Add(behaviour);
            }
            foreach (MonoBehaviour behaviour in live.ToList())
                if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");

            foreach (Timer timer in timers.Where(t => t.due <= time).OrderBy(t => t.due).ToList())
            {
                if (timer.rate > 0f) timer.due += timer.rate;
                else timers.Remove(timer);
                if (!timer.target.destroyed) timer.target.Call(timer.method);
            }

            foreach (KeyValuePair<Object, float> destroy in destroys.Where(d => d.Value <= time).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.Key);
            }
            Input.mouseDown = false;
            Input.keysDown.Clear();
        }

        static void LoadNow()
        {
            string level = levelToLoad;
            levelToLoad = null;
            foreach (GameObject obj in objects.ToList())
            {
                Transform root = obj.transform;
                while (root.parent != null) root = root.parent;
                if (!kept.Contains(root.gameObject)) DestroyNow(obj);
            }
            if (sceneBuilder != null) sceneBuilder(level);
            Application.loadedLevelName = level;
            Debug.Log("Loaded level " + level);
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
        {
            timers.Add(new Timer { target = target, method = method, due = time + delay, rate = rate });
        }

        internal static void DestroyAt(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, time + delay)); }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component component in gameObject.components.ToList()) DestroyNow(component);
                gameObject.transform.parent = null;
                objects.Remove(gameObject);
                kept.Remove(gameObject);
                return;
            }
            Component part = (Component)obj;
            part.gameObject.components.Remove(part);
            if (!(part is MonoBehaviour behaviour)) return;
            pending.Remove(behaviour);
            live.Remove(behaviour);
            timers.RemoveAll(t => t.target == behaviour);
            if (!behaviour.awoken) return;
            behaviour.Call("OnDisable");
            behaviour.Call("OnDestroy");
        }

        // Destroys every object and clears the engine's state, for the tests.
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToList()) DestroyNow(obj);
            pending.Clear();
            timers.Clear();
            destroys.Clear();
            nextFrame.Clear();
            levelToLoad = null;
            sceneBuilder = null;
            time = 0f;
            Time.timeScale = 1f;
            Screen.width = 1280;
            Screen.height = 800;
            Application.platform = RuntimePlatform.Android;
            Application.loadedLevelName = "";
            PlayerPrefs.DeleteAll();
        }
    }
}
