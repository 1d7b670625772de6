// Stand-in for the Unity engine: the host's side of it. One Frame call runs one frame: Start,
// plain 2D physics and triggers, Update, Invoke, coroutines, end of frame and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        static readonly List<Tuple<Object, double>> destroys = new List<Tuple<Object, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
        static double now;
        static int frame;
        static bool endOfFrame;

        /// <summary>Keeps the object and its children out of the scene: neither found nor started.</summary>
        public static GameObject Prefab(GameObject go) {
            foreach (Transform t in Tree(go.transform)) {
                t.gameObject.prefab = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        /// <summary>Empties the scene, for a fresh game or test.</summary>
        public static void Clear() {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            AudioSource.Started.Clear();
            now = 0;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.touches = new Touch[0];
        }

        public static void Frame(float seconds) {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>().Where(b => !b.started)) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Physics();
            foreach (Component component in Components().Where(c => !(c is MonoBehaviour b) || b.started)) {
                if (!component.destroyed) Call(component, "Update");
            }
            foreach (var invoke in invokes.Where(i => i.Item3 <= now).ToList()) {
                invokes.Remove(invoke);
                if (!invoke.Item1.gameObject.destroyed) Call(invoke.Item1, invoke.Item2);
            }
            Resume(false);
            endOfFrame = true;
            Resume(true);
            endOfFrame = false;
            foreach (var destroy in destroys.Where(d => d.Item2 <= now).ToList()) {
                destroys.Remove(destroy);
                DestroyNow(destroy.Item1);
            }
        }

        internal static IEnumerable<GameObject> Live() {
            return objects.Where(g => g.activeInHierarchy).ToArray();
        }

        static IEnumerable<Component> Components() {
            return Live().SelectMany(g => g.components).ToArray();
        }

        static IEnumerable<Transform> Tree(Transform root) {
            return new[] { root }.Concat(root.Cast<Transform>().SelectMany(Tree));
        }

        /// <summary>Copies the object, its components' public fields and its children.</summary>
        internal static GameObject Clone(GameObject original, Action<Transform> place) {
            List<Component> made = new List<Component>();
            GameObject copy = Copy(original, null, made);
            copy.name = original.name + "(Clone)";
            place?.Invoke(copy.transform);
            // Awake runs here for every copied component, even on an object copied while inactive;
            // Unity calls Awake only once the object is active.
            foreach (Component component in made) Call(component, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, List<Component> made) {
            GameObject copy = new GameObject(original.name) { layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            CopyFields(original.transform, copy.transform);
            foreach (Component component in original.components.Skip(1)) {
                Component clone = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
                CopyFields(component, clone);
                made.Add(clone);
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform, made);
            return copy;
        }

        /// <summary>
        /// Only public fields are copied, arrays shallowly, and references into the original's
        /// hierarchy still point at the original. Unity also copies private serialized fields and
        /// remaps such references to the copies.
        /// </summary>
        static void CopyFields(Component from, Component to) {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
                    object value = field.GetValue(from);
                    field.SetValue(to, value is Array array ? array.Clone() : value);
                }
            }
        }

        internal static void Destroy(Object obj, float delay) {
            if (obj != null) destroys.Add(Tuple.Create(obj, now + delay));
        }

        static void DestroyNow(Object obj) {
            if (obj is Component component) {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (Transform t in Tree(go.transform)) {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.SetParent(null, false);
        }

        /// <summary>Calls a method by name, private ones too; an IEnumerator it returns runs as a coroutine.</summary>
        internal static void Call(Component target, string name, params object[] args) {
            MethodInfo method = Method(target.GetType(), name, args.Length);
            if (method == null) return;
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = parameters.Select((p, i) => p.ParameterType.IsInstanceOfType(args[i]) ? args[i]
                : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try {
                if (method.Invoke(target, values) is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Method(Type type, string name, int argCount) {
            string key = type.FullName + "." + name + "/" + argCount;
            if (!methods.TryGetValue(key, out MethodInfo found)) {
                for (Type t = type; found == null && t != typeof(Component); t = t.BaseType) {
                    MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= argCount).ToArray();
                    found = named.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? named.FirstOrDefault();
                }
                methods[key] = found;
            }
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time) {
            invokes.Add(Tuple.Create(owner, methodName, now + time));
        }

        /// <summary>Resumes the coroutines that wait for this point of the frame; those of an inactive object wait.</summary>
        static void Resume(bool atEndOfFrame) {
            // A coroutine whose object is inactive waits here and resumes when the object is shown
            // again; in Unity, deactivating the object stops its coroutines.
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.owner.destroyed || c.owner.gameObject.destroyed) {
                    coroutines.Remove(c);
                }
                else if (c.owner.gameObject.activeInHierarchy && frame >= c.resumeFrame
                    && (c.wait is WaitForEndOfFrame) == atEndOfFrame && now >= c.resumeAt) {
                    Step(c);
                }
            }
        }

        static void Step(Coroutine c) {
            try {
                if (!c.routine.MoveNext()) {
                    coroutines.Remove(c);
                    return;
                }
            }
            catch (Exception e) {
                Debug.LogException(e);
                coroutines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.resumeFrame = c.wait is WaitForEndOfFrame && !endOfFrame ? frame : frame + 1;
            c.resumeAt = c.wait is WaitForSeconds w ? now + w.seconds : 0;
        }

        /// <summary>Moves each body by its own velocity, then sends trigger enter and exit messages.</summary>
        static void Physics() {
            // Bodies move by velocity alone, with no gravity, mass or collision response; Unity's
            // Rigidbody2D also falls under gravity by default.
            Rigidbody2D[] bodies = Components().OfType<Rigidbody2D>().OrderBy(b => Depth(b.transform)).ToArray();
            Vector3[] targets = bodies.Select(b => b.transform.position + (Vector3)(b.velocity * Time.deltaTime)).ToArray();
            for (int i = 0; i < bodies.Length; i++) bodies[i].transform.position = targets[i];

            Collider2D[] colliders = Components().OfType<Collider2D>().ToArray();
            bool[] bodied = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToArray();
            HashSet<Tuple<Collider2D, Collider2D>> overlapping = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Length; i++) {
                for (int j = i + 1; j < colliders.Length; j++) {
                    Collider2D a = colliders[i], b = colliders[j];
                    // As in Unity, two colliders without a body between them never meet.
                    if (!bodied[i] && !bodied[j]) continue;
                    if (a.Overlaps(b)) overlapping.Add(a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a));
                }
            }
            // Every overlap involving a body sends trigger messages, regardless of isTrigger or
            // the layer collision matrix. Unity sends OnTriggerEnter2D only when one collider is a
            // trigger and the layers collide, and sends collision messages otherwise.
            foreach (var pair in overlapping.Where(p => !touching.Contains(p))) Send("OnTriggerEnter2D", pair);
            foreach (var pair in touching.Where(p => !overlapping.Contains(p) && Present(p.Item1) && Present(p.Item2))) Send("OnTriggerExit2D", pair);
            touching = overlapping;
        }

        static bool Present(Collider2D c) {
            return !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy;
        }

        static void Send(string message, Tuple<Collider2D, Collider2D> pair) {
            pair.Item1.gameObject.SendMessage(message, pair.Item2);
            pair.Item2.gameObject.SendMessage(message, pair.Item1);
        }

        static int Depth(Transform t) {
            return t.parent == null ? 0 : 1 + Depth(t.parent);
        }
    }
}
