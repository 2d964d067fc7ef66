// Stand-in for the Unity 5 player loop (not Unity's code): frames of a fixed 0.02 s, the messages
// found by name, Start, coroutines, trigger overlaps of BoxColliders, Destroy at the end of a
// frame and scene loading through the builders a host registers. Engine is the host's handle:
// Step, Reset and Scene are not Unity members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingLevel;
        static List<Object> doomed = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<long> touching = new HashSet<long>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int resumeFrame; }

        /// <summary>Runs that many frames.</summary>
        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames; f++)
            {
                Time.Advance();
                Input.BeginFrame();
                Broadcast("Start");
                // FixedUpdate and the trigger test run exactly once per frame, and never while
                // timeScale is 0, unlike Unity, which runs FixedUpdate zero or more times a frame
                // to keep a fixed step.
                if (Time.timeScale > 0)
                {
                    Broadcast("FixedUpdate");
                    Physics();
                }
                Broadcast("Update");
                foreach (Routine r in routines.ToArray())
                    if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                    else if (Time.frameCount >= r.resumeFrame && Time.time >= r.resumeAt && !Advance(r)) routines.Remove(r);
                Broadcast("LateUpdate");
                EndOfFrame();
                Input.EndFrame();
            }
        }

        /// <summary>Destroys every object and forgets prefs, builders, resources, time, keys and the level.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear(); doomed.Clear(); routines.Clear(); touching.Clear(); scenes.Clear();
            pendingLevel = null;
            Application.loadedLevelName = string.Empty;
            PlayerPrefs.DeleteAll();
            Resources.assets.Clear();
            Time.Reset();
            Input.Reset();
            AudioListener.volume = 1;
            Random.InitState(0);
        }

        /// <summary>Registers the builder that Application.LoadLevel(name) runs.</summary>
        public static void Scene(string name, Action build) { scenes[name] = build; }

        static void EndOfFrame()
        {
            foreach (Object o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            objects.RemoveAll(go => go.destroyed);
            if (pendingLevel == null) return;
            string level = pendingLevel;
            pendingLevel = null;
            Action build;
            if (!scenes.TryGetValue(level, out build)) return;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) Kill(go);
            objects.RemoveAll(go => go.destroyed);
            touching.Clear();
            build();
        }

        internal static void Destroy(Object obj) { if (obj) doomed.Add(obj); }

        /// <summary>
        /// Kill marks objects destroyed without sending OnDisable or OnDestroy, which Unity calls
        /// on destroyed scripts that had been active.
        /// </summary>
        static void Kill(Object obj)
        {
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Component k in go.components) k.destroyed = true;
            }
            else if (c != null && !(c is Transform)) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        internal static IEnumerable<Component> ActiveComponents(Type type)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (type.IsInstanceOfType(c)) yield return c;
        }

        internal static void Collect<T>(Transform t, List<T> found) where T : Component
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components) if (c is T) found.Add((T)c);
            foreach (Transform child in t.children.ToArray()) Collect(child, found);
        }

        static void Broadcast(string message)
        {
            foreach (Component c in ActiveComponents(typeof(Behaviour)))
            {
                Behaviour b = (Behaviour)c;
                if (!b || !b.enabled || !b.awoken || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) { b.started = true; Send(b, "Start", null); }
                if (message != "Start" && b && b.enabled && b.gameObject.activeInHierarchy) Send(b, message, null);
            }
        }

        /// <summary>Calls the method of that name, whatever its visibility, with the value if it takes one.</summary>
        internal static void Send(Component c, string message, object value)
        {
            string key = c.GetType().FullName + "." + message;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == message && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        /// <summary>As Unity's console shows it: the exception and the frame that threw it.</summary>
        static void LogException(Exception e)
        {
            string at = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + " " + at);
        }

        internal static void WakeComponent(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake", null); }
            Behaviour b = c as Behaviour;
            if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
        }

        internal static void Wake(GameObject root)
        {
            List<Transform> subtree = new List<Transform>();
            Collect(root.transform, subtree);
            foreach (Transform t in subtree)
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c && t.gameObject.activeInHierarchy) WakeComponent(c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e) { LogException(e); return false; }
            // Only WaitForSeconds delays a coroutine here; any other yielded value, including the
            // Coroutine that StartCoroutine returns, resumes it next frame, whereas Unity waits
            // for a yielded coroutine to finish.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
            r.resumeFrame = Time.frameCount + 1;
            return true;
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            // Every instance field not marked NonSerialized is copied, private ones included,
            // while Unity's Instantiate copies only serialized fields and leaves the rest at their
            // defaults.
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.name = source.name + "(Clone)";
            if (parent != null) { copy.transform.parentT = parent; parent.children.Add(copy.transform); }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) Wake(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parentT = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
            if (value is Array)
            {
                Array a = (Array)((Array)value).Clone();
                for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            // A UnityEvent field gets a new empty event, so listeners on the source are lost;
            // Unity's Instantiate keeps persistent listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            return value;
        }

        static void Physics()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (Component c in ActiveComponents(typeof(BoxCollider)))
                boxes.Add((BoxCollider)c);
            HashSet<long> now = new HashSet<long>();
            List<BoxCollider[]> entered = new List<BoxCollider[]>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // No Rigidbody is needed and only OnTriggerEnter is sent, never Stay, Exit or
                    // collision messages; Unity needs a Rigidbody on one side and sends all of
                    // them.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    long key = Math.Min(a.id, b.id) * 100000000L + Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add(new[] { a, b });
                }
            touching = now;
            foreach (BoxCollider[] pair in entered)
            {
                pair[0].gameObject.SendMessage("OnTriggerEnter", pair[1]);
                pair[1].gameObject.SendMessage("OnTriggerEnter", pair[0]);
            }
        }

        /// <summary>
        /// Boxes are compared axis-aligned at their object's position, ignoring rotation, unlike
        /// Unity's oriented box colliders.
        /// </summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 reach = (Abs(Vector3.Scale(sa, a.size)) + Abs(Vector3.Scale(sb, b.size))) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }
}
