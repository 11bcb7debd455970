// Stand-in for the Unity player loop, driven by the host (the example or a test): object lifecycle messages, the
// frame step, coroutines, deferred destroys, scene loading, prefabs registered by the host and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<Behaviour> deferred = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, Type, bool), MethodInfo> methods = new Dictionary<(Type, string, Type, bool), MethodInfo>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        static int buildingPrefab;
        static int deferLifecycle;
        static string pendingScene;
        static float fixedAccumulator;

        /// <summary>Every line written by Debug.Log, LogWarning and LogError, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        public static int frameCount { get; private set; }

        internal static bool BuildingPrefab { get { return buildingPrefab > 0; } }

        internal static string activeScene = "Start";

        // ----- host members -----

        /// <summary>Clears the scene, the registered prefabs and scenes, and the stand-ins' state; the active scene
        /// becomes firstScene with build index 0.</summary>
        public static void Reset(string firstScene = "Start")
        {
            foreach (GameObject go in scene.ToList()) MarkDestroyed(go);
            foreach (GameObject go in prefabs.Values) MarkDestroyed(go);
            scene.Clear(); prefabs.Clear(); sceneBuilders.Clear(); sceneNames.Clear();
            pendingStart.Clear(); deferred.Clear(); coroutines.Clear(); destroys.Clear(); Log.Clear();
            pendingScene = null; fixedAccumulator = 0; frameCount = 0;
            SceneManager.ResetListeners();
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Physics.Reset(); Screen.Reset(); Application.Reset();
            Resources.Reset(); GUI.color = Color.white; AudioListener.volume = 1f;
            UnityEngine.Purchasing.StandInStore.ResetStandIn(); UnityEngine.Advertisements.Advertisement.ResetStandIn();
            XiaomiAds.XiaomiAdService.ResetStandIn(); SRDebug.ResetStandIn(); PreviewLabs.PlayerPrefs.ResetStandIn();
            Social.ResetStandIn(); RemoteSettings.ResetStandIn(); tk2dSystem.CurrentPlatform = string.Empty;
            activeScene = firstScene;
            SceneIndex(firstScene);
        }

        /// <summary>Builds a prefab template outside the scene: objects created in build get no messages and are not
        /// found by Find until they are instantiated.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            buildingPrefab++;
            try
            {
                GameObject go = new GameObject(name);
                if (build != null) build(go);
                return go;
            }
            finally { buildingPrefab--; }
        }

        /// <summary>Makes Resources.Load(path) return the prefab, as an asset in a Resources folder would.</summary>
        public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }

        /// <summary>What a scene holds: built when the game loads that scene.</summary>
        public static void RegisterScene(string name, Action build)
        {
            sceneBuilders[name] = build;
            SceneIndex(name);
        }

        /// <summary>Loads a scene at once, as the engine does at the end of a frame.</summary>
        public static void LoadScene(string name, Action build = null)
        {
            if (build != null) sceneBuilders[name] = build;
            DoLoadScene(name);
        }

        /// <summary>Builds objects into the active scene the way a scene load does: Awake and OnEnable run once all of
        /// them exist.</summary>
        public static void Build(Action build)
        {
            deferLifecycle++;
            try { build(); }
            finally { deferLifecycle--; }
            if (deferLifecycle > 0) return;
            List<Behaviour> list = deferred.ToList();
            deferred.Clear();
            foreach (Behaviour b in list) DoWake(b);
        }

        /// <summary>One frame: pending Starts, FixedUpdate per fixed step of scaled time (bodies move by their
        /// velocity), Update, LateUpdate, coroutines, OnGUI, destroys, then a requested scene load.</summary>
        public static void Step(float seconds = 1f / 60f)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.realtimeSinceStartup += seconds;
            Time.timeSinceLevelLoad += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            float frameDelta = Time.deltaTime;
            fixedAccumulator += frameDelta;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                MoveBodies(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            CallAll("Update");
            CallAll("LateUpdate");
            // Coroutines resume here after LateUpdate. Unity resumes coroutines that yielded null
            // or a WaitForSeconds after Update and before LateUpdate.
            RunCoroutines();
            // OnGUI runs once per frame here. Unity calls it at least twice a frame, once for the
            // layout event and once for repaint, and again for each input event.
            CallAll("OnGUI");
            RunDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                DoLoadScene(name);
            }
            Input.EndFrame();
        }

        /// <summary>Steps frames for the given time.</summary>
        public static void Run(float seconds, float step = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += step) Step(step);
        }

        /// <summary>Sends a message to every object in the scene, as the engine does with OnApplicationPause.</summary>
        public static void SendToAll(string message, object value)
        {
            foreach (GameObject go in SceneObjects())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (!b.destroyed) Invoke(b, message, value, true);
        }

        // ----- objects -----

        internal static List<GameObject> SceneObjects() { return scene.Where(go => !go.destroyed).ToList(); }

        internal static Object[] TypedArray(Type type, List<Object> items)
        {
            Array array = Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
            return (Object[])array;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
        }

        internal static void AddToScene(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (c is Behaviour) Wake((Behaviour)c);
            return c;
        }

        static void Wake(Behaviour b)
        {
            if (!b.owner.activeInHierarchy) return;
            if (deferLifecycle > 0) deferred.Add(b);
            else DoWake(b);
        }

        static void DoWake(Behaviour b)
        {
            if (b.awoken || b.destroyed || !b.owner.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.isEnabled && !b.destroyed) Call(b, "OnEnable");
            pendingStart.Add(b);
        }

        internal static List<Behaviour> LiveBehaviours(GameObject root)
        {
            return root.GetComponentsInChildren<Behaviour>(true).Where(b => b.owner.activeInHierarchy).ToList();
        }

        internal static void ActiveChanged(GameObject root, List<Behaviour> before)
        {
            List<Behaviour> now = LiveBehaviours(root);
            foreach (Behaviour b in before.Except(now))
                if (b.awoken && b.isEnabled) Call(b, "OnDisable");
            foreach (Behaviour b in now.Except(before))
            {
                if (!b.awoken) Wake(b);
                else if (b.isEnabled)
                {
                    Call(b, "OnEnable");
                    if (!b.started) pendingStart.Add(b);
                }
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool live = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) Retire(c, live);
                go.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                scene.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                Retire(comp, comp.owner.activeInHierarchy);
                comp.owner.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void Retire(Component c, bool live)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.awoken)
            {
                if (live && b.isEnabled) Call(b, "OnDisable");
                Call(b, "OnDestroy");
                StopCoroutines((b as MonoBehaviour));
            }
            c.destroyed = true;
        }

        /// <summary>Whether the behaviour, its object or a parent is to be destroyed by the end of this frame.</summary>
        static bool DestroyDue(Behaviour b)
        {
            foreach (KeyValuePair<Object, float> d in destroys)
            {
                if (d.Value > Time.time + 1e-6f) continue;
                if (d.Key == (object)b) return true;
                for (Transform t = b.transform; t != null; t = t.parent)
                    if (d.Key == (object)t.gameObject) return true;
            }
            return false;
        }

        static void RunDestroys()
        {
            while (true)
            {
                List<KeyValuePair<Object, float>> due = destroys.Where(d => d.Value <= Time.time + 1e-6f).ToList();
                if (due.Count == 0) return;
                foreach (KeyValuePair<Object, float> d in due) destroys.Remove(d);
                foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
            }
        }

        // ----- instantiate -----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Any object that is neither a GameObject nor a Component comes back as the same
            // instance here. Unity's Instantiate returns a new copy of it, as it does for a
            // ScriptableObject.
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            GameObject copy = CopyTree(source, null, map, made);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            foreach (GameObject go in made) AddToScene(go);
            foreach (GameObject go in made)
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Wake(b);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            GameObject go = new GameObject(source.name, false);
            go.layer = source.layer;
            go.tag = source.tag;
            go.active = source.active;
            made.Add(go);
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.parentTransform = parent.transform;
                parent.transform.children.Add(go.transform);
            }
            foreach (Component c in source.components.Skip(1))
            {
                if (c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, n);
                if (c is Behaviour) ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                if (!child.destroyed) CopyTree(child.gameObject, go, map, made);
            return go;
        }

        /// <summary>Copies what the engine serializes: public and [SerializeField] fields, not [NonSerialized] ones
        /// nor delegates; references into the copied hierarchy point at the copies.</summary>
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    f.SetValue(target, MapValue(f.GetValue(source), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(MapValue(item, map));
                return list;
            }
            // Any other reference value, such as an instance of a [Serializable] class, a
            // dictionary or another class, ends up shared between the source and the clone. Unity
            // gives the clone its own copy of a serializable class and does not carry over fields
            // of types it cannot serialize.
            return value;
        }

        // ----- messages -----

        static MethodInfo FindMethod(Type type, string name, object value, bool hasArg)
        {
            (Type, string, Type, bool) key = (type, name, value == null ? null : value.GetType(), hasArg);
            if (methods.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name).ToArray();
                if (hasArg)
                {
                    found = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 &&
                        (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
                }
                if (found == null) found = candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls the named method if the behaviour has one; exceptions are logged as the engine does.</summary>
        static bool Invoke(MonoBehaviour b, string name, object value, bool hasArg)
        {
            MethodInfo m = FindMethod(b.GetType(), name, value, hasArg);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { value } : null);
                if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void Call(Behaviour b, string name)
        {
            if (b is MonoBehaviour) Invoke((MonoBehaviour)b, name, null, false);
        }

        internal static void Send(GameObject go, string name, object value, bool hasArg)
        {
            bool received = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && Invoke(b, name, value, hasArg)) received = true;
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        static void CallAll(string name)
        {
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components.ToList())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.destroyed && b.started && b.isEnabled && go.activeInHierarchy) Invoke(b, name, null, false);
                }
            }
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                List<Behaviour> list = pendingStart.ToList();
                pendingStart.Clear();
                foreach (Behaviour b in list)
                {
                    if (b.destroyed || b.started || !b.isEnabled || !b.owner.activeInHierarchy || DestroyDue(b)) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static void MoveBodies(float dt)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || rb.isKinematic) continue;
                // Bodies move only by their velocity here, with no gravity, drag or collisions. A
                // body counts as sleeping exactly when its velocity is zero, whereas Unity's
                // physics puts bodies to sleep after they stay below a small energy threshold.
                rb.transform.position += rb.velocity * dt;
                rb.sleeping = rb.velocity == Vector3.zero;
            }
        }

        // ----- coroutines -----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                LogException(e);
                co.done = true;
                return;
            }
            object y = co.routine.Current;
            co.frame = frameCount;
            co.waitFor = null;
            co.resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
            if (y is Coroutine) co.waitFor = (Coroutine)y;
            else if (y is IEnumerator) co.waitFor = StartCoroutine(co.owner, (IEnumerator)y);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && (co.owner.destroyed || !co.owner.owner.activeInHierarchy)) co.done = true;
                if (co.done) { coroutines.Remove(co); continue; }
                if (co.frame == frameCount) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (co.resumeAt > Time.time + 1e-5f) continue;
                Advance(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        // ----- scenes -----

        internal static int SceneIndex(string name)
        {
            int index = sceneNames.IndexOf(name);
            if (index >= 0) return index;
            sceneNames.Add(name);
            return sceneNames.Count - 1;
        }

        internal static void RequestLoad(string name) { pendingScene = name; }

        static void DoLoadScene(string name)
        {
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            activeScene = name;
            SceneIndex(name);
            Time.timeSinceLevelLoad = 0;
            if (sceneBuilders.TryGetValue(name, out Action build)) Build(build);
            SceneManager.RaiseLoaded();
        }
    }
}
