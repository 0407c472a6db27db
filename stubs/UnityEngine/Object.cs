// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour. EngineLoop drives them frame by frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null and for a destroyed object, as in the engine.
        public static implicit operator bool(Object obj) { return (object)obj != null && !obj.destroyed; }

        // A delay of 0 destroys at the end of the frame.
        public static void Destroy(Object obj, float t = 0f) { EngineLoop.DestroyAt(obj, t); }

        public static void DontDestroyOnLoad(Object obj)
        {
            EngineLoop.kept.Add(obj as GameObject ?? ((Component)obj).gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public bool active { get; set; } = true;
        public void SetActive(bool value) { active = value; }
        /// <summary>
        /// SetActive only flips the flag; unlike Unity, deactivating calls no OnDisable and
        /// reactivating no OnEnable.
        /// </summary>
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public GameObject gameObject { get { return this; } }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour behaviour) EngineLoop.pending.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            // Positions here are stored, not derived, so moving a parent leaves its children where
            // they were; in Unity a child's world position follows its parent.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        // This object's components of type T and those of every object below it.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            // This includes components on inactive objects, whereas Unity's
            // GetComponentsInChildren leaves out inactive ones by default.
            return gameObject.components.OfType<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;

        public void Invoke(string methodName, float time) { EngineLoop.Schedule(this, methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.Schedule(this, methodName, time, repeatRate); }
        public static void print(object message) { Debug.Log(message); }

        // The engine calls a behaviour's messages by name, private ones too.
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try { method.Invoke(this, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
