// Stand-in for the game engine (not the engine itself): the frame loop, messages, coroutines,
// Instantiate and scene loading, driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 1f / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static object pendingLevel;
        internal static int frame;
        internal static double time;

        // Every GameObject in the running scene and kept across scenes, in creation order.
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed && !o.isPrefab); } }

        // For the host: a scene is code that builds its objects; index 0 is registered first.
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // For the host: keeps an object out of the scene, to be copied by Instantiate only.
        public static GameObject MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
            return go;
        }

        public static void LoadLevelNow(object level)
        {
            int index = level is string s ? scenes.FindIndex(p => p.Key == s) : (int)level;
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("no scene " + level);
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.keptOnLoad) destroyQueue.Add(go);
            FlushDestroys();
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            scenes[index].Value();
            foreach (GameObject go in objects.ToArray()) AwakeObject(go);
            if (SceneLoaded != null) SceneLoaded(scenes[index].Key);
        }
        public static event Action<string> SceneLoaded;
        internal static void RequestLevel(object level) { pendingLevel = level; }

        // One frame of the engine: Start, physics, Update, coroutines, LateUpdate, OnGUI, destroys,
        // then a pending scene load.
        public static void Step()
        {
            frame++;
            // Each frame lasts a fixed sixtieth of a second, scaled by timeScale. Unity instead
            // sets deltaTime to the measured length of the last frame.
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            Time.time = (float)time;
            Input.BeginFrame();
            // Repeated until none is waiting, so what a Start switches on starts before any Update.
            for (bool waiting = true; waiting; )
            {
                waiting = false;
                foreach (GameObject go in Live()) AwakeObject(go);
                foreach (Behaviour b in Behaviours())
                    if (!b.started && b.awoken && b.enabled && b.go.activeSelf && !b.destroyed)
                    {
                        b.started = waiting = true;
                        object r = Send(b, "Start");
                        if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
                    }
            }
            Physics.Step();
            foreach (Component c in Live().SelectMany(o => o.components).ToArray())
                if (c is Animation a && a.go.activeSelf) a.Advance();
            Run("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.startFrame == frame || !coroutines.Contains(co) || co.resumeAt > time + 1e-6) continue;
                MoveNext(co);
            }
            Run("LateUpdate");
            // OnGUI is sent once per frame here. Unity calls it at least twice a frame, for layout
            // and repaint, and again for each input event.
            Run("OnGUI");
            FlushDestroys();
            if (pendingLevel != null)
            {
                object level = pendingLevel;
                pendingLevel = null;
                LoadLevelNow(level);
            }
        }

        static IEnumerable<GameObject> Live() { return objects.Where(o => !o.destroyed && !o.isPrefab && o.activeSelf).ToArray(); }
        static Behaviour[] Behaviours() { return Live().SelectMany(o => o.components).OfType<Behaviour>().ToArray(); }

        static void Run(string message)
        {
            foreach (Behaviour b in Behaviours())
                if (b.started && b.enabled && b.go.activeSelf && !b.destroyed) Send(b, message);
        }

        internal static void AwakeObject(GameObject go)
        {
            if (go.destroyed || go.isPrefab || !go.activeSelf) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                if (!b.awoken) Enable(b);
        }

        // Activation: Awake the first time, then OnEnable where the behaviour is enabled.
        internal static void Enable(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled) Send(b, "OnEnable");
        }

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Messages are found by name, public or not, on the script's class or the ones it extends.
        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (!(typeof(MonoBehaviour).IsAssignableFrom(type))) m = null;
            return methods[(type, name)] = m;
        }

        internal static object Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                // The script's exception leaves Send and stops the rest of the frame. Unity logs
                // an exception thrown from a message and goes on with the next script.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine, startFrame = frame };
            coroutines.Add(co);
            MoveNext(co);
            return co;
        }

        static void MoveNext(Coroutine co)
        {
            if (co.owner.destroyed || !co.routine.MoveNext()) { coroutines.Remove(co); return; }
            WaitForSeconds w = co.routine.Current as WaitForSeconds;
            // Here any yielded value other than WaitForSeconds resumes the routine on the next
            // frame. In Unity, yielding a nested coroutine waits until that coroutine has
            // finished.
            co.resumeAt = w == null ? time : time + w.seconds;
        }

        internal static void StopCoroutines(GameObject go) { coroutines.RemoveAll(c => c.owner.go == go); }

        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && b.awoken) Send(c, "OnDestroy");
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                if (go.transform.parentTF != null) go.transform.parentTF.children.Remove(go.transform);
                objects.Remove(go);
                StopCoroutines(go);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                coroutines.RemoveAll(x => x.owner == c);
            }
            else o.destroyed = true;
        }

        // Copies a GameObject with its children and components; references inside the copied
        // hierarchy point to the copies, and arrays are copied rather than shared.
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, null, map);
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is Component c && !(c is Transform)) CopyFields(pair.Key, c, map);
            foreach (GameObject go in map.Values.OfType<GameObject>().ToArray()) AwakeObject(go);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { layer = src.layer, tag = src.tag, activeSelf = src.activeSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.parentTF = parent;
            if (parent != null) parent.children.Add(go.transform);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Object from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, public or private, unless it is marked
                    // NonSerialized. Unity copies only serialized fields, so private fields
                    // without SerializeField keep their defaults there. Unity also gives the copy
                    // its own serializable class objects and lists, which are shared here.
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            to.name = to.gameObject.name;
            to.OnCloned();
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is System.Array a)
            {
                System.Array c = (System.Array)a.Clone();
                for (int i = 0; i < c.Length; i++)
                    if (c.GetValue(i) is Object e) c.SetValue(Remap(e, map), i);
                return c;
            }
            return value;
        }

        // For the host: the program ends; every object is destroyed (OnDestroy runs), then the
        // preferences are saved.
        public static void Quit()
        {
            // No OnApplicationQuit is sent before the objects are destroyed, unlike Unity.
            destroyQueue.AddRange(objects);
            FlushDestroys();
            PlayerPrefs.Save();
        }

        // For the host and tests: forgets every object and scene, as a fresh start of the program.
        public static void Reset()
        {
            // The former run's objects are gone, as statics still holding them (SoundManager.fuckMe) expect.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); scenes.Clear();
            pendingLevel = null; frame = 0; time = 0;
            Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0;
            Input.Reset();
            Physics.Reset();
            SceneLoaded = null;
        }
    }
}
