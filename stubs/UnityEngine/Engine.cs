// Stand-in for the Unity player loop (engine, plain stand-in): frames, messages in Unity's order, coroutines, Invoke, scenes and destruction.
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
        public static string ResourcesPath;
        public static string DeviceId = "standin-device-0001";
        public static bool NetworkOn = true;
        internal static readonly Dictionary<string, object> Published = new Dictionary<string, object>();
        internal static readonly HashSet<string> ReachableHosts = new HashSet<string>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> BuildScenes = new List<string>();
        internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static event Action OnReset;

        internal static bool Building;
        internal static SceneData BuildingScene;
        internal static SceneData ActiveSceneData = new SceneData { Name = "", BuildIndex = -1, Loaded = true };
        internal static readonly SceneData DontDestroyScene = new SceneData { Name = "DontDestroyOnLoad", BuildIndex = -1, Loaded = true };
        internal static readonly List<SceneData> LoadedScenes = new List<SceneData>();

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Component> built = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> later = new List<Action>();
        static readonly List<Tuple<string, LoadSceneMode, AsyncOperation>> loads = new List<Tuple<string, LoadSceneMode, AsyncOperation>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
        }

        public static void Publish(string url, object content)
        {
            Published[url] = content;
        }

        public static void Reachable(string host)
        {
            ReachableHosts.Add(host);
        }

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Prefabs[path] = prefab;
        }

        // A GameObject outside every scene, as a prefab is: it never runs; Instantiate copies it into the scene.
        public static GameObject Asset(string name)
        {
            return new GameObject(name, (SceneData)null);
        }

        // Runs a piece of scene building: objects made inside get their unset engine fields filled, then wake up together.
        public static void Build(Action build)
        {
            bool outer = !Building;
            SceneData previous = BuildingScene;
            if (outer)
            {
                BuildingScene = ActiveSceneData;
            }
            Building = true;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Report(e);
            }
            if (outer)
            {
                FinishBuild();
                BuildingScene = previous;
            }
        }

        static void FinishBuild()
        {
            Building = false;
            List<Component> made = new List<Component>(built);
            built.Clear();
            foreach (Component c in made)
            {
                Cloner.FillFields(c);
            }
            foreach (GameObject root in made.Select(c => c.gameObject.transform.root.gameObject).Distinct().ToList())
            {
                if (root.activeInHierarchy)
                {
                    Activate(root);
                }
            }
        }

        public static void Later(Action action)
        {
            later.Add(action);
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / Time.FrameLength - 0.001f);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.Advance();
            List<Action> now = new List<Action>(later);
            later.Clear();
            foreach (Action a in now)
            {
                Guard(a);
            }
            RunStarts();
            // FixedUpdate runs once per frame here whenever time moves; Unity runs it zero or more
            // times a frame to follow its fixed timestep.
            if (Time.timeScale > 0f)
            {
                Broadcast("FixedUpdate");
            }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            RenderCameras();
            GUI.Drawn.Clear();
            // OnGUI is called once a frame here; Unity calls it once per GUI event, usually
            // several times a frame.
            Broadcast("OnGUI");
            RunCoroutines(true);
            // Scheduled destroys happen only after OnGUI and the end-of-frame coroutines here;
            // Unity finishes them after the Update loop, before rendering.
            RunDestroys();
            RunLoads();
            Input.EndFrame();
        }

        // Cameras render after LateUpdate. The stand-in draws no geometry, so a camera's picture is its background colour;
        // a camera whose scripts take OnRenderImage hands it through them into its target texture, or the screen's.
        static void RenderCameras()
        {
            // Cameras render in component order here; Unity orders them by depth.
            foreach (Camera camera in components.OfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList())
            {
                RenderTexture source = null;
                foreach (MonoBehaviour mb in camera.gameObject.LiveComponents.OfType<MonoBehaviour>().Where(Runs).ToList())
                {
                    MethodInfo effect = mb.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (effect == null)
                    {
                        continue;
                    }
                    RenderTexture dest = camera.targetTexture ?? RenderTexture.GetTemporary(Screen.width, Screen.height);
                    if (source == null)
                    {
                        source = RenderTexture.GetTemporary(dest.width, dest.height);
                        Array.Fill(source.pixels, camera.backgroundColor);
                    }
                    RenderTexture from = source;
                    Guard(() => effect.Invoke(mb, new object[] { from, dest }));
                    RenderTexture.ReleaseTemporary(source);
                    source = dest;
                }
                if (source != null && source != camera.targetTexture)
                {
                    RenderTexture.ReleaseTemporary(source);
                }
            }
        }

        // The app goes to the background for that many seconds of real time, then comes back.
        public static void Pause(float seconds)
        {
            SendToAll("OnApplicationPause", true);
            System.Threading.Thread.Sleep((int)(seconds * 1000));
            SendToAll("OnApplicationPause", false);
        }

        public static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    CallMessage(mb, message, value, true);
                }
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in roots.ToList())
            {
                foreach (GameObject g in Subtree(go, false))
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            roots.Clear();
            components.Clear();
            built.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            later.Clear();
            loads.Clear();
            LoadedScenes.Clear();
            Prefabs.Clear();
            Exceptions.Clear();
            Building = false;
            ActiveSceneData = new SceneData { Name = "", BuildIndex = -1, Loaded = true };
            NetworkOn = true;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            if (OnReset != null)
            {
                OnReset();
            }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // Objects and their order: scene roots in the loaded scenes' order, the kept objects last.

        internal static void Register(GameObject go)
        {
            roots.Add(go);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
            {
                roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        static int SceneOrder(GameObject root)
        {
            SceneData s = root.sceneData;
            return s == DontDestroyScene ? int.MaxValue : s == null ? int.MinValue : LoadedScenes.IndexOf(s);
        }

        public static IEnumerable<GameObject> Roots()
        {
            return roots.Where(r => !r.destroyed && r.sceneData != null).OrderBy(SceneOrder).ToList();
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            return Roots().SelectMany(r => Subtree(r, false));
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go, bool activeOnly)
        {
            if (go.destroyed || (activeOnly && !go.activeInHierarchy))
            {
                yield break;
            }
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject g in Subtree(child.gameObject, activeOnly))
                {
                    yield return g;
                }
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.LiveComponents)
                {
                    if (type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour) || ((Behaviour)c).enabled || c is MonoBehaviour))
                    {
                        yield return c;
                    }
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>().Where(m => !m.destroyed);
        }

        // Component life: Awake and OnEnable when its object becomes active, Start before the first Update.

        internal static void Added(Component c)
        {
            components.Add(c);
            if (Building)
            {
                built.Add(c);
                return;
            }
            foreach (RequireComponent r in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (c.gameObject.GetComponent(r.m_Type0) == null)
                {
                    c.gameObject.AddComponent(r.m_Type0);
                }
            }
            Cloner.FillFields(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        internal static void AddCloned(Component c)
        {
            components.Add(c);
            if (Building)
            {
                built.Add(c);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null, false);
            }
            if (mb.enabledValue && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                CallMessage(mb, "OnEnable", null, false);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (Building)
            {
                return;
            }
            foreach (GameObject g in Subtree(go, true).ToList())
            {
                foreach (MonoBehaviour mb in g.LiveComponents.OfType<MonoBehaviour>().ToList())
                {
                    if (!mb.destroyed && g.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Subtree(go, false).ToList())
            {
                if (g.activeInHierarchy)
                {
                    continue;
                }
                foreach (MonoBehaviour mb in g.LiveComponents.OfType<MonoBehaviour>().ToList())
                {
                    StopCoroutines(mb, c => true);
                    if (mb.enableSent)
                    {
                        mb.enableSent = false;
                        CallMessage(mb, "OnDisable", null, false);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.awoken || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabledValue && !mb.enableSent)
            {
                mb.enableSent = true;
                CallMessage(mb, "OnEnable", null, false);
            }
            else if (!mb.enabledValue && mb.enableSent)
            {
                mb.enableSent = false;
                CallMessage(mb, "OnDisable", null, false);
            }
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledValue && mb.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(m => !m.started && m.awoken && Runs(m)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in pending)
                {
                    if (!mb.started && Runs(mb))
                    {
                        mb.started = true;
                        IEnumerator routine = FindMethod(mb.GetType(), "Start", null, false) == null ? null : CallForValue(mb, "Start", null) as IEnumerator;
                        if (routine != null)
                        {
                            StartCoroutine(mb, routine, "Start");
                        }
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours().Where(m => m.started).ToList())
            {
                if (Runs(mb))
                {
                    CallMessage(mb, message, null, false);
                }
            }
        }

        // Methods found by name, as Unity's messages, Invoke, SendMessage and StartCoroutine(string) find them.

        static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
        {
            string key = type.FullName + "|" + name + "|" + (hasValue ? (value == null ? "null" : value.GetType().FullName) : "");
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    bool fits = hasValue
                        ? ps.Length >= 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)) && ps.Skip(1).All(p => p.IsOptional)
                        : ps.All(p => p.IsOptional);
                    if (fits)
                    {
                        found = m;
                        break;
                    }
                }
            }
            if (found == null && hasValue)
            {
                found = FindMethod(type, name, null, false);
            }
            methods[key] = found;
            return found;
        }

        static object[] Arguments(MethodInfo m, object value, bool hasValue)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                args[i] = i == 0 && hasValue ? value : ps[i].DefaultValue is DBNull ? null : ps[i].DefaultValue;
            }
            return args;
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value, hasValue);
            if (m == null)
            {
                return false;
            }
            try
            {
                bool sent = m.GetParameters().Length > 0 && hasValue;
                m.Invoke(mb, Arguments(m, value, sent));
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        internal static object CallForValue(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value, value != null);
            if (m == null)
            {
                Debug.LogError("Method " + name + " not found on " + mb.GetType().Name);
                return null;
            }
            try
            {
                return m.Invoke(mb, Arguments(m, value, value != null && m.GetParameters().Length > 0));
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        // Invoke and InvokeRepeating, in game time.

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.Owner == owner && (method == null || i.Method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToList())
            {
                if (!invokes.Contains(e) || Time.time < e.Due)
                {
                    continue;
                }
                if (e.Owner.destroyed)
                {
                    invokes.Remove(e);
                    continue;
                }
                if (e.Repeat >= 0f)
                {
                    e.Due += Mathf.Max(e.Repeat, Time.FrameLength);
                }
                else
                {
                    invokes.Remove(e);
                }
                // A missing method is skipped without a word here; Unity logs an error that it
                // couldn't be called.
                CallMessage(e.Owner, e.Method, null, false);
            }
        }

        // Coroutines: the first step runs at once; then each waits on what it yielded.

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { Owner = owner };
            c.Stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.Owner == owner && which(c)).ToList())
            {
                Finish(c);
            }
        }

        static void Finish(Coroutine c)
        {
            c.Done = true;
            c.Stack.Clear();
            coroutines.Remove(c);
        }

        static void Step(Coroutine c)
        {
            c.Waiting = null;
            while (c.Stack.Count > 0 && !c.Done)
            {
                IEnumerator top = c.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    Finish(c);
                    return;
                }
                if (c.Done)
                {
                    return;
                }
                if (!more)
                {
                    c.Stack.Pop();
                    continue;
                }
                object y = top.Current;
                CustomYieldInstruction custom = y as CustomYieldInstruction;
                if (custom != null)
                {
                    c.Waiting = () => custom.keepWaiting;
                    return;
                }
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    c.Stack.Push(nested);
                    continue;
                }
                Coroutine other = y as Coroutine;
                WaitForSeconds wait = y as WaitForSeconds;
                WaitForSecondsRealtime real = y as WaitForSecondsRealtime;
                AsyncOperation op = y as AsyncOperation;
                if (other != null)
                {
                    c.Waiting = () => !other.Done;
                }
                else if (wait != null)
                {
                    float until = Time.time + wait.Seconds;
                    c.Waiting = () => Time.time < until;
                }
                else if (real != null)
                {
                    float until = Time.unscaledTime + real.Seconds;
                    c.Waiting = () => Time.unscaledTime < until;
                }
                else if (op != null)
                {
                    c.Waiting = () => !op.isDone;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.Waiting = () => false;
                    c.EndOfFrame = true;
                }
                else
                {
                    // WaitForFixedUpdate falls into this branch too, so it resumes after the next
                    // frame's Update; Unity resumes it after the next FixedUpdate.
                    int frame = Time.frameCount;
                    c.Waiting = () => Time.frameCount <= frame;
                }
                return;
            }
            Finish(c);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.Done || c.EndOfFrame != endOfFrame)
                {
                    continue;
                }
                if (c.Owner.destroyed || !c.Owner.gameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                bool waiting;
                try
                {
                    waiting = c.Waiting != null && c.Waiting();
                }
                catch (Exception e)
                {
                    Report(e);
                    Finish(c);
                    continue;
                }
                if (!waiting)
                {
                    c.EndOfFrame = false;
                    Step(c);
                }
            }
        }

        // Destruction: Destroy at the end of the frame, DestroyImmediate at once.

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToList())
            {
                if (Time.time >= d.Value)
                {
                    destroys.Remove(d);
                    if (d.Key)
                    {
                        DestroyNow(d.Key);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> all = Subtree(go, false).ToList();
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.LiveComponents.ToList())
                    {
                        EndComponent(c, g.activeInHierarchy);
                    }
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                roots.Remove(go);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                }
            }
            else if (comp != null && !(comp is Transform))
            {
                // Transforms never reach this branch, so destroying one does nothing in this stub;
                // Unity refuses it and logs an error.
                EndComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else if (comp == null)
            {
                obj.destroyed = true;
            }
        }

        static void EndComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb, x => true);
                CancelInvokes(mb, null);
                if (mb.enableSent)
                {
                    mb.enableSent = false;
                    CallMessage(mb, "OnDisable", null, false);
                }
                if (mb.awoken)
                {
                    CallMessage(mb, "OnDestroy", null, false);
                }
            }
            c.destroyed = true;
            components.Remove(c);
        }

        // Scenes, built by the Player's scene table.

        internal static string SceneName(int index)
        {
            return index >= 0 && index < BuildScenes.Count ? BuildScenes[index] : "#" + index;
        }

        internal static void QueueLoad(string name, LoadSceneMode mode, AsyncOperation op)
        {
            loads.Add(Tuple.Create(name, mode, op));
        }

        static void RunLoads()
        {
            while (loads.Count > 0)
            {
                Tuple<string, LoadSceneMode, AsyncOperation> load = loads[0];
                loads.RemoveAt(0);
                LoadNow(load.Item1, load.Item2);
                if (load.Item3 != null)
                {
                    // The load finishes within one frame here, with progress going straight to 1;
                    // Unity loads asynchronously in the background and raises progress as it goes.
                    load.Item3.progress = 1f;
                    load.Item3.isDone = true;
                }
            }
        }

        public static void LoadNow(string name, LoadSceneMode mode)
        {
            Action builder;
            if (name == null || !Scenes.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in roots.Where(r => r.sceneData != null && r.sceneData != DontDestroyScene).ToList())
                {
                    DestroyNow(root);
                }
                destroys.RemoveAll(d => !d.Key);
                LoadedScenes.ForEach(s => s.Loaded = false);
                LoadedScenes.Clear();
                Time.levelLoadTime = Time.time;
            }
            SceneData scene = new SceneData { Name = name, BuildIndex = BuildScenes.IndexOf(name), Loaded = true };
            LoadedScenes.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                ActiveSceneData = scene;
            }
            SceneData previous = BuildingScene;
            BuildingScene = scene;
            Building = true;
            try
            {
                builder();
            }
            catch (Exception e)
            {
                Report(e);
            }
            FinishBuild();
            BuildingScene = previous;
        }
    }
}
