// Stand-in for the Unity engine: the frame loop that Unity runs, the scene registry and the one
// pointer. The player program and the tests drive it; it is not a Unity class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene builders by name: each creates the scene's objects and sets their fields.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> Invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        static readonly List<Object> destroying = new List<Object>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation unload)> sceneOps = new List<(string, LoadSceneMode, AsyncOperation)>();
        internal static readonly List<string> loaded = new List<string>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string building;
        /// <summary>True while a component's constructor and field initializers run.</summary>
        internal static bool Constructing;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame = -1;

        internal static bool pointerDown;
        internal static Vector2 pointer;

        static int frameCount;

        /// <summary>Live objects of the loaded scenes (prefabs and destroyed objects left out).</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed && !g.InPrefab).ToArray();

        /// <summary>Marks an object as a prefab: the frame loop and GameObject.Find leave it and its children alone.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        public static void Press(float x, float y) { pointer = new Vector2(x, y); pointerDown = true; }
        public static void Move(float x, float y) => pointer = new Vector2(x, y);
        public static void Release() => pointerDown = false;

        /// <summary>Runs frames for that many seconds of real time.</summary>
        public static void Run(float seconds)
        {
            double end = clock.Elapsed.TotalSeconds + seconds;
            do Frame(); while (clock.Elapsed.TotalSeconds < end);
        }

        /// <summary>One frame: Start for new components, Update, coroutines and Invoke timers, then destroys and scene loads.</summary>
        public static void Frame()
        {
            // Unlike Unity, frames are capped near 60 per second by sleeping for whatever time
            // remains since the previous frame.
            double wait = lastFrame + 1.0 / 60 - clock.Elapsed.TotalSeconds;
            if (lastFrame >= 0 && wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            double now = clock.Elapsed.TotalSeconds;
            Time.deltaTime = lastFrame < 0 ? 1f / 60 : (float)Math.Min(now - lastFrame, 1.0 / 3);
            lastFrame = now;
            frameCount++;
            Input.BeginFrame();

            bool started;
            do
            {
                started = false;
                foreach (MonoBehaviour m in behaviours.ToArray())
                {
                    if (m.started || !Runs(m)) continue;
                    m.started = started = true;
                    Call(m, "Start");
                }
            } while (started);

            foreach (MonoBehaviour m in behaviours.ToArray())
                if (m.started && Runs(m)) Call(m, "Update");

            foreach (var r in routines.ToArray())
            {
                if (r.frame == frameCount) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                // Only an unfinished AsyncOperation holds a coroutine back. Any other yielded
                // value resumes it on the next frame, including a wait that Unity would hold for
                // seconds or until the end of the frame.
                if (r.routine.Current is AsyncOperation op && !op.isDone) continue;
                routines.Remove(r);
                Step(r.owner, r.routine);
            }

            for (int i = 0; i < Invokes.Count; i++)
            {
                var inv = Invokes[i];
                inv.time -= Time.deltaTime;
                Invokes[i] = inv;
                if (inv.time > 0) continue;
                Invokes.RemoveAt(i--);
                if (!inv.owner.destroyed) Call(inv.owner, inv.method);
            }

            EndOfFrame();
        }

        static bool Runs(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy && !m.gameObject.InPrefab;

        static void EndOfFrame()
        {
            foreach (Object o in destroying.ToArray()) DestroyNow(o);
            destroying.Clear();
            var ops = sceneOps.ToArray();
            sceneOps.Clear();
            foreach (var op in ops)
            {
                if (op.unload != null)
                {
                    foreach (GameObject g in objects.Where(g => g.sceneName == op.name).ToArray()) DestroyNow(g);
                    loaded.Remove(op.name);
                    op.unload.isDone = true;
                    continue;
                }
                if (op.mode == LoadSceneMode.Single)
                {
                    // A Single load destroys every object, including any that Unity would keep
                    // because they were passed to DontDestroyOnLoad.
                    foreach (GameObject g in objects.ToArray()) DestroyNow(g);
                    loaded.Clear();
                }
                if (!Scenes.TryGetValue(op.name, out Action build))
                {
                    Console.WriteLine("Scene '" + op.name + "' couldn't be loaded: it is not registered");
                    continue;
                }
                loaded.Add(op.name);
                building = op.name;
                try { build(); } finally { building = null; }
                SceneManager.OnLoaded(new Scene(op.name), op.mode);
            }
        }

        internal static void QueueScene(string name, LoadSceneMode mode, AsyncOperation unload = null) => sceneOps.Add((name, mode, unload));

        internal static void Register(GameObject go)
        {
            // A new object joins the scene being built, or else the first loaded scene, whereas
            // Unity places it in the active scene.
            go.sceneName = building ?? loaded.FirstOrDefault();
            objects.Add(go);
        }

        internal static void Destroy(Object o)
        {
            if (!destroying.Contains(o)) destroying.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                g.transform.SetParent(null, false);
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
                behaviours.RemoveAll(m => m.gameObject == g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m) behaviours.Remove(m);
            }
            else if (o is Texture2D t) t.Free();
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step(owner, routine);
            return new Coroutine();
        }

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext()) routines.Add((owner, routine, frameCount));
                else (routine as IDisposable)?.Dispose();
            }
            catch (Exception e) { Report(owner, e); }
        }

        /// <summary>Calls a message such as Start or Update by name, private or public, as Unity does.</summary>
        internal static void Call(MonoBehaviour m, string name)
        {
            Type type = m.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            if (method == null) return;
            try { method.Invoke(m, null); }
            catch (TargetInvocationException e) { Report(m, e.InnerException); }
        }

        static void Report(MonoBehaviour m, Exception e) => Console.WriteLine(e.GetType().Name + " in " + m.GetType().Name + " (" + m.gameObject.name + "): " + e.Message);

        /// <summary>
        /// Object.Instantiate: a deep copy with children and components; fields that point into the
        /// original's hierarchy point into the copy, other fields are copied as they are.
        /// </summary>
        internal static GameObject Copy(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Transform || !(pair.Key is Component)) continue;
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute)))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Each copied object keeps its source's name, whereas Unity's Instantiate appends
            // "(Clone)" to the name of the root copy.
            var go = new GameObject(source.name) { tag = source.tag };
            if (source.transform is RectTransform) go.AddComponent<RectTransform>();
            go.SetActive(source.activeSelf);
            go.transform.CopyFrom(source.transform);
            if (parent != null) go.transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Values that are neither Unity objects nor arrays, such as a List or an instance of a
            // serializable class, are returned as they are, so the original and the copy share
            // that instance. Unity's Instantiate gives the copy its own copy of such a value.
            return value;
        }

        /// <summary>Destroys every object and forgets loads, timers, coroutines, handlers and input: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) DestroyNow(g);
            Invokes.Clear();
            routines.Clear();
            destroying.Clear();
            sceneOps.Clear();
            loaded.Clear();
            SceneManager.ClearHandlers();
            pointerDown = false;
            Input.Reset();
            lastFrame = -1;
        }
    }
}
