// Stand-in for the Unity engine: scene objects, their components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static Object Instantiate(Object original) {
            // Only a GameObject can be cloned here, since the cast throws for anything else; Unity
            // also accepts a component and returns the copy's matching component.
            return Engine.Clone((GameObject)original, null);
        }

        public static T Instantiate<T>(T original) where T : Object {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            return Engine.Clone((GameObject)original, t => { t.position = position; t.rotation = rotation; });
        }

        public static void Destroy(Object obj, float t = 0f) {
            Engine.Destroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            // Only the flag changes; Unity also calls OnEnable or OnDisable on the object's
            // behaviours when it is toggled.
            activeSelf = value;
        }

        internal Component Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = (T)Attach(new T());
            if (!prefab) Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name) {
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }

        /// <summary>Calls every method of that name on this object's components, private ones too.</summary>
        public void SendMessage(string methodName, object value = null) {
            foreach (Component component in components.ToArray()) {
                if (value == null) Engine.Call(component, methodName);
                else Engine.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() {
            return gameObject.GetComponents<T>();
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            return Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time) {
            Engine.Invoke(this, methodName, time);
        }
    }

    /// <summary>Position follows the parent's position and z rotation; scale is the object's own.</summary>
    public class Transform : Component, IEnumerable {
        public Vector3 localPosition;
        public float localAngle;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        float angle => localAngle + (parentTransform == null ? 0f : parentTransform.angle);

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.angle); }
            set { localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.angle); }
        }

        public Quaternion rotation {
            get { return Quaternion.Euler(0f, 0f, angle); }
            set { localAngle = value.angle - (parentTransform == null ? 0f : parentTransform.angle); }
        }

        public Vector3 up => Turn(new Vector3(0f, 1f, 0f), angle);
        public Vector3 right => Turn(new Vector3(1f, 0f, 0f), angle);

        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays) {
            Vector3 worldPosition = position;
            float worldAngle = angle;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) {
                position = worldPosition;
                localAngle = worldAngle - (newParent == null ? 0f : newParent.angle);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) {
            // The x and y angles are ignored; Unity's Rotate turns about all three axes.
            localAngle += zAngle;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) {
            return children[index];
        }

        public Transform Find(string childName) {
            // Only direct children are matched, by exact name; Unity's Transform.Find also follows
            // slash-separated paths.
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        public IEnumerator GetEnumerator() {
            return children.ToArray().GetEnumerator();
        }

        static Vector3 Turn(Vector3 v, float degrees) {
            float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }
}
