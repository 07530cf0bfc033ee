// Stand-in for the Unity engine: the host's side of it. It builds the scenes the host registers, runs
// the lifecycle, frames, coroutines and Invokes as Unity does, and reports what the screen would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool loading;
        internal static double now, realNow;
        internal static string pendingScene;
        static int frame;
        static double fixedTime;

        /// <summary>The report of the screen, off while null: each line starts with the game time.</summary>
        public static Action<string> Report;

        public static void Register(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>Ends the current scene, builds the named one and wakes its active objects in creation order.</summary>
        public static void Load(string sceneName)
        {
            // Scripts get OnDisable here but never OnDestroy, which this engine never calls,
            // unlike Unity on a scene change.
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour behaviour in go.Behaviours())
                    Sleep(behaviour);
            foreach (GameObject go in objects)
                foreach (Object o in go.components.Append<Object>(go))
                    o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            Physics.contacts.Clear();
            loading = true;
            try
            {
                scenes[sceneName]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour behaviour in go.Behaviours())
                    if (go.activeInHierarchy)
                        Wake(behaviour);
        }

        /// <summary>Takes an object out of the scene, to be used as a prefab by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
                Frame(0.02f);
        }

        /// <summary>One frame of dt real seconds: Start, FixedUpdate with physics, Update, coroutines and Invokes, LateUpdate.</summary>
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            realNow += dt;
            Pass(null);
            // Every fixed step up to the scaled time runs, with no cap like Unity's maximum delta
            // time, so one long frame runs many FixedUpdates. For example, Frame(0.1f) at
            // timeScale 1 with a fixed step of 0.02 runs five.
            while (fixedTime + Time.fixedDeltaTime <= now + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Pass("FixedUpdate");
                Physics.Step();
            }
            Pass("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && frame > c.frame && now + 1e-6 >= c.resumeAt)
                    Resume(c);
            foreach (Invocation i in invokes.ToArray())
                if (i.at <= now + 1e-6 && invokes.Remove(i) && i.owner)
                    Call(i.owner, i.methodName);
            Pass("LateUpdate");
            foreach (var d in doomed.ToArray())
                if (d.Value <= now + 1e-6 && doomed.Remove(d))
                    DestroyNow(d.Key);
            if (pendingScene != null)
                Load(pendingScene);
        }

        static void Pass(string method)
        {
            foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>().ToArray())
            {
                if (!Live(behaviour))
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (method != null && Live(behaviour))
                    Call(behaviour, method);
            }
        }

        static bool Live(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        public static void Log(string message)
        {
            if (Report != null)
                Report(now.ToString("F2").PadLeft(8) + "  " + message);
        }

        internal static IEnumerable<Component> Components()
        {
            return objects.SelectMany(o => o.components);
        }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void Activate(GameObject go, bool on)
        {
            if (loading || !go.inScene)
                return;
            foreach (MonoBehaviour behaviour in go.Behaviours())
            {
                if (go.activeInHierarchy != on)
                    return;
                if (on)
                    Wake(behaviour);
                else
                {
                    Sleep(behaviour);
                    StopCoroutines(c => c.owner == behaviour);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy == on)
                    Activate(child.gameObject, on);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed)
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.enabledCalled && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enabledCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour behaviour)
        {
            if (!behaviour.enabledCalled)
                return;
            behaviour.enabledCalled = false;
            Call(behaviour, "OnDisable");
        }

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Sends a message as Unity does: to the method of that name, private or public, if the script has one.</summary>
        internal static void Call(Component target, string name, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), name, args.Length);
            if (method == null)
                return;
            // A script without the method is skipped silently, where Unity's SendMessage with its
            // default option logs an error for a missing receiver.
            object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator routine && target is MonoBehaviour behaviour)
                StartCoroutine(behaviour, routine, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
                return null;
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = frame;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, a nested
            // IEnumerator included, resumes on the next frame, whereas Unity runs a yielded
            // IEnumerator or Coroutine to its end before going on.
            c.resumeAt = now + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            coroutines.RemoveAll(match);
        }

        internal static void Destroy(Object obj, float t)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, now + t));
        }

        /// <summary>
        /// Destroyed scripts get OnDisable through Activate or Sleep but never OnDestroy, unlike
        /// Unity.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                var all = Descendants(go.transform).ToList();
                foreach (Transform t in all)
                    t.gameObject.destroyed = true;
                if (wasActive)
                    Activate(go, false);
                foreach (Transform t in all)
                {
                    foreach (Component c in t.gameObject.components)
                        c.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parent = null;
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour)
                    Sleep(behaviour);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        static IEnumerable<Transform> Descendants(Transform t)
        {
            return t.children.SelectMany(Descendants).Prepend(t);
        }

        /// <summary>Copies a prefab or scene object with its children and components; references inside the copy point into the copy.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out Object copy))
                            field.SetValue(c, copy);
                        else if (value is Object[] array)
                        {
                            var mapped = (Object[])array.Clone();
                            for (int i = 0; i < mapped.Length; i++)
                                if (!ReferenceEquals(mapped[i], null) && map.TryGetValue(mapped[i], out Object element))
                                    mapped[i] = element;
                            field.SetValue(c, mapped);
                        }
                    }
            if (!loading && clone.activeInHierarchy)
                Activate(clone, true);
            return clone;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToArray())
                Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }
}
