// Stand-in for Unity's player loop: scene membership, the life-cycle messages in Unity's order,
// Instantiate of prefabs, Destroy at the end of the frame, coroutines and Invoke timers, trigger
// events and scene loading through the project's table of scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> live = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly Dictionary<ValueTuple<Type, string, int>, MethodInfo> methods = new Dictionary<ValueTuple<Type, string, int>, MethodInfo>();
        static Dictionary<string, Action> sceneTable = new Dictionary<string, Action>();
        static List<GameObject> building;
        static string pendingScene;

        class InvokeTimer { public MonoBehaviour target; public string method; public float due; }

        /// <summary>Set by Application.Quit: the host ends the run after the frame.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Called once per frame before the scripts' Update (cInput's key scan).</summary>
        public static event Action BeforeUpdate;

        public static void SetScenes(Dictionary<string, Action> table) { sceneTable = table; }

        /// <summary>Ends everything: every object, kept or not, as a new player process would start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in new List<GameObject>(objects)) DestroyNow(go);
            objects.Clear(); live.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear();
            Physics.Reset();
            pendingScene = null;
            QuitRequested = false;
            Time.Reset();
            Input.ReleaseAll();
            Application.loadedLevelName = "";
            Application.targetFrameRate = -1;
            Screen.Reset();
        }

        /// <summary>Loads a scene now (the host's first scene).</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            DoSceneLoad();
        }

        internal static void RequestLoad(string name) { pendingScene = name; }

        /// <summary>Marks a GameObject as a prefab: held out of the scene, only cloned.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        // ---------- scene membership ----------

        internal static void Created(GameObject go)
        {
            if (cloning) return;
            if (building != null) { building.Add(go); return; }
            go.inScene = true;
            objects.Add(go);
        }

        static bool cloning;

        internal static bool IsLive(Component c) { return c.awoken && !c.destroyed; }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.owner;
            if (go.inScene && go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            live.Add(c);
            Call(c, "Awake");
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c.destroyed && c.owner.activeInHierarchy) Call(c, "OnEnable");
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in new List<Component>(go.components)) Wake(c);
            foreach (Transform child in new List<Transform>(go.transform.children)) WakeTree(child.gameObject);
        }

        // A clone's objects: none of them was listed while it was being made.
        static void MarkInScene(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
            foreach (Transform child in go.transform.children) MarkInScene(child.gameObject);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfFlag == value) return;
            bool was = go.activeInHierarchy;
            go.activeSelfFlag = value;
            if (!go.inScene) return;
            bool now = go.activeInHierarchy;
            if (!was && now) Enable(go);
            else if (was && !now) Disable(go);
        }

        internal static void Reparented(GameObject go, bool wasActive)
        {
            if (!go.inScene) return;
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Enable(go);
            else if (wasActive && !now) Disable(go);
        }

        static void Enable(GameObject go)
        {
            foreach (Component c in new List<Component>(go.components))
            {
                if (!c.awoken) Wake(c);
                else if (c is Behaviour && ((Behaviour)c).enabled && !c.destroyed) Call(c, "OnEnable");
            }
            foreach (Transform child in new List<Transform>(go.transform.children))
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        static void Disable(GameObject go)
        {
            foreach (Transform child in new List<Transform>(go.transform.children))
                if (child.gameObject.activeSelf) Disable(child.gameObject);
            foreach (Component c in new List<Component>(go.components))
            {
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabled && !c.destroyed) Call(c, "OnDisable");
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            Call(b, value ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// The object is walked up to its root and that root is kept. Unity accepts only root
        /// objects here and warns for a child.
        /// </summary>
        internal static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
            if (go == null) return;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        // ---------- destroy ----------

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed || toDestroy.Contains(obj)) return;
            toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in new List<Transform>(go.transform.children)) DestroyNow(child.gameObject);
                bool active = go.inScene && go.activeInHierarchy;
                foreach (Component c in new List<Component>(go.components)) DestroyComponent(c, active);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                DestroyComponent(comp, comp.owner.inScene && comp.owner.activeInHierarchy);
                comp.owner.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.awoken)
            {
                if (active && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable");
                Call(c, "OnDestroy");
            }
            if (c is MonoBehaviour)
            {
                StopCoroutines((MonoBehaviour)c);
                invokes.RemoveAll(i => i.target == c);
            }
            c.destroyed = true;
            live.Remove(c);
        }

        // ---------- find ----------

        internal static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        internal static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in live)
                if (c is T && !c.destroyed && c.owner.inScene && c.owner.activeInHierarchy) found.Add((T)(object)c);
            if (typeof(T) == typeof(GameObject))
                foreach (GameObject go in objects) if (go.activeInHierarchy) found.Add((T)(object)go);
            return found.ToArray();
        }

        internal static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        // ---------- messages ----------

        static MethodInfo Method(Type type, string name, int args)
        {
            ValueTuple<Type, string, int> key = ValueTuple.Create(type, name, args);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
            methods[key] = m;
            return m;
        }

        static bool Call(Component c, string name)
        {
            return Call(c, name, null, false);
        }

        static bool Call(Component c, string name, object arg, bool hasArg)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo m = Method(c.GetType(), name, hasArg ? 1 : 0);
            if (m == null && hasArg) m = Method(c.GetType(), name, 0);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null);
                IEnumerator routine = result as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        // The exception and the project's frames of its stack, as Unity's console shows them.
        internal static void LogException(Exception e)
        {
            List<string> lines = new List<string>();
            lines.Add(e.GetType().Name + ": " + e.Message);
            foreach (string frame in (e.StackTrace ?? "").Split('\n'))
                if (!frame.Contains(" System.") && !frame.Contains(" UnityEngine.Engine.") && !frame.Contains("InvokeStub_")) lines.Add(frame.TrimEnd());
            Debug.LogError(string.Join("\n", lines));
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
        {
            bool received = false;
            foreach (Component c in new List<Component>(go.components))
                if (!c.destroyed && Call(c, name, arg, hasArg)) received = true;
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------- instantiate ----------

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            cloning = true;
            GameObject clone;
            try
            {
                clone = CloneTree(source, map);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            finally { cloning = false; }
            clone.name = source.name + "(Clone)";
            if (place) { clone.transform.position = position; clone.transform.rotation = rotation; }
            if (building != null) building.Add(clone);
            else
            {
                MarkInScene(clone);
                WakeTree(clone);
            }
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>
        /// Every instance field is copied, private and unmarked ones included, except readonly
        /// fields of types in this assembly. Unity's Instantiate copies only serialized fields, so
        /// a Unity clone keeps the values its constructor gave its other fields.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly || t.Assembly != typeof(Engine).Assembly)
                        f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            Type t = v.GetType();
            if (v is Object || v is string || t.IsValueType || v is Delegate || v is Type) return v;
            if (t.IsArray)
            {
                Array a = (Array)((Array)v).Clone();
                map[v] = a;
                for (int i = 0; i < a.Length; i++) a.SetValue(CloneValue(a.GetValue(i), map), i);
                return a;
            }
            if (v is IList && t.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object item in (IList)v) list.Add(CloneValue(item, map));
                return list;
            }
            if (t.IsSerializable || t.Namespace == null)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                map[v] = copy;
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CloneValue(f.GetValue(v), map));
                return copy;
            }
            return v;
        }

        // ---------- coroutines and invokes ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.steps.Push(routine);
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        // Runs a coroutine up to its next yield; false once it has ended.
        static bool Step(Coroutine co)
        {
            while (co.steps.Count > 0)
            {
                IEnumerator top = co.steps.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e);
                    more = false;
                }
                if (!more) { co.steps.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is IEnumerator) { co.steps.Push((IEnumerator)y); continue; }
                else if (y is Coroutine) co.steps.Push(Wait((Coroutine)y));
                return true;
            }
            co.done = true;
            return false;
        }

        static IEnumerator Wait(Coroutine other)
        {
            while (!other.done) yield return null;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
            coroutines.RemoveAll(co => co.owner == (object)owner);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            InvokeTimer timer = new InvokeTimer();
            timer.target = target; timer.method = method; timer.due = Time.time + time;
            invokes.Add(timer);
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        // ---------- the frame ----------

        /// <summary>Runs one frame: Start, FixedUpdate, triggers, Update, coroutines and
        /// invokes, LateUpdate, destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (Component c in new List<Component>(live))
            {
                if (c.started || c.destroyed || !(c is MonoBehaviour) || !((Behaviour)c).isActiveAndEnabled) continue;
                c.started = true;
                Call(c, "Start");
            }
            // FixedUpdate and the physics step run exactly once a frame here. Unity runs them on a
            // fixed time step, zero or several times in a frame depending on the frame's length.
            Broadcast("FixedUpdate");
            Physics.Step();
            if (BeforeUpdate != null) BeforeUpdate();
            Broadcast("Update");
            foreach (Coroutine co in new List<Coroutine>(coroutines))
            {
                if (co.done || co.waitUntil > Time.time) continue;
                co.waitUntil = 0f;
                if (!Step(co)) coroutines.Remove(co);
            }
            coroutines.RemoveAll(co => co.done);
            foreach (InvokeTimer timer in new List<InvokeTimer>(invokes))
            {
                if (timer.due > Time.time || !invokes.Contains(timer)) continue;
                invokes.Remove(timer);
                if (!timer.target.destroyed) Call(timer.target, timer.method);
            }
            Broadcast("LateUpdate");
            AudioSource.Advance(Time.unscaledDeltaTime);
            EndOfFrame();
        }

        static void Broadcast(string message)
        {
            foreach (Component c in new List<Component>(live))
                if (!c.destroyed && c.started && c is MonoBehaviour && ((Behaviour)c).isActiveAndEnabled) Call(c, message);
        }

        /// <summary>
        /// Only enabled MonoBehaviours receive trigger messages here. Unity also sends them to
        /// disabled MonoBehaviours.
        /// </summary>
        internal static void SendTrigger(GameObject go, string message, Collider other)
        {
            foreach (Component c in new List<Component>(go.components))
                if (!c.destroyed && c is MonoBehaviour && ((Behaviour)c).enabled) Call(c, message, other, true);
        }

        internal static List<Component> Live { get { return live; } }

        static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                List<Object> batch = new List<Object>(toDestroy);
                toDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingScene != null) DoSceneLoad();
        }

        static void DoSceneLoad()
        {
            string name = pendingScene;
            pendingScene = null;
            Action builder;
            if (!sceneTable.TryGetValue(name, out builder))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in new List<GameObject>(objects))
                if (go.transform.parent == null && !go.kept) DestroyNow(go);
            invokes.RemoveAll(i => i.target.destroyed);
            Application.loadedLevelName = name;
            building = new List<GameObject>();
            try { builder(); }
            finally
            {
                List<GameObject> made = building;
                building = null;
                List<GameObject> scene = new List<GameObject>();
                foreach (GameObject go in made)
                    if (!RootOf(go).isPrefab) AddTree(go, made, scene);
                foreach (GameObject go in scene) { go.inScene = true; objects.Add(go); }
                foreach (GameObject go in scene)
                    if (go.activeInHierarchy)
                        foreach (Component c in new List<Component>(go.components)) Wake(c);
            }
        }

        // Adds go and the descendants that the builder did not list itself (those of clones).
        static void AddTree(GameObject go, List<GameObject> made, List<GameObject> scene)
        {
            scene.Add(go);
            foreach (Transform child in go.transform.children)
                if (!made.Contains(child.gameObject)) AddTree(child.gameObject, made, scene);
        }

        static GameObject RootOf(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return go;
        }
    }
}
