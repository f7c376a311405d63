// A stand-in for the Unity engine: objects, components, the transform hierarchy and behaviours, written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool alive => true;

        // A destroyed object tests false, as in Unity.
        public static implicit operator bool(Object o) => (object)o != null && o.alive;

        // A live copy of the whole hierarchy; what points inside it points at the copy, what points outside stays.
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            Copy(original as GameObject ?? ((Component)(object)original).gameObject, null, map).name += "(Clone)";
            // Every instance field, private ones included, is carried over unless marked
            // NonSerialized. Unity copies only serialized fields, so private fields that Unity
            // would leave at their initial values keep the original's values in copies here.
            foreach (var pair in map)
                for (var type = pair.Key.GetType(); pair.Key is Component && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsDefined(typeof(NonSerializedAttribute))) field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
            return (T)map[original];
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.components.Select(c => c.GetType()).ToArray()) { tag = original.tag, active = original.active };
            map[original] = copy;
            for (int i = 0; i < copy.components.Count; i++) map[original.components[i]] = copy.components[i];
            copy.transform.SetParent(parent, false);
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (value is not Object[] array) return value;
            var copies = (Object[])array.Clone();
            for (int i = 0; i < copies.Length; i++) copies[i] = (Object)Map(array[i], map);
            return copies;
        }

        // The object and its children go at the end of the frame.
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored in this stub, while Unity removes that component.
            if (obj is GameObject g) Engine.doomed.Add(g);
        }
    }

    public class GameObject : Object
    {
        static int created;
        internal readonly int order = ++created;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, destroyed, prefab;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) Attach(type);
            Engine.objects.Add(this);
        }

        Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // For the host: a prefab is kept out of the running scene, and so are its children; its copies run.
        public GameObject MakePrefab()
        {
            prefab = true;
            return this;
        }

        internal override bool alive => !destroyed;
        internal bool runs => activeInHierarchy && !destroyed && !transform.root.gameObject.prefab;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component => (T)Attach(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.runs);
        /// <summary>
        /// A tag that is not defined gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.runs).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal override bool alive => gameObject.alive;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (!worldPositionStays) return;
            position = worldPosition;
            rotation = worldRotation;
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition
                : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                var scale = parentTransform.lossyScale;
                localPosition = Vector3.Scale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z));
            }
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(new Engine.Routine { owner = this, steps = routine });
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
