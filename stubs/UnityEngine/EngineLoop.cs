// The engine loop of the stand-in: it keeps the scene's objects, sends the scripts their messages
// (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable) by reflection as Unity does, runs
// Invoke, coroutines and delayed Destroy on scaled time, loads scenes and copies objects for
// Instantiate. The host program calls Run to play frames; there is no renderer, physics or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Unscaled length of one frame, in seconds.</summary>
        public const float FrameTime = 0.02f;

        class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building, frameCount;
        static double now;

        /// <summary>The scene's objects (prefabs and destroyed objects left out), active or not, in creation order.</summary>
        public static GameObject[] SceneObjects() { return objects.ToArray(); }

        /// <summary>Takes a built object tree out of the scene: a prefab is never found, updated or sent messages.</summary>
        public static void MakePrefab(GameObject root)
        {
            root.isPrefab = true;
            objects.Remove(root);
            foreach (Transform child in root.transform.children) MakePrefab(child.gameObject);
        }

        /// <summary>Plays frames for the given span of unscaled time (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Sends OnApplicationQuit to the scene's scripts, as the engine does when the program ends.</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour mb in Behaviours()) if (mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationQuit");
        }

        static void Frame()
        {
            if (SceneManager.pending != null) LoadPending();
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            MonoBehaviour[] live = Behaviours();
            foreach (MonoBehaviour mb in live) StartIfDue(mb);
            // Unlike Unity, which calls FixedUpdate zero or more times per frame on its own fixed
            // timestep, this stub sends it exactly once per frame whenever timeScale is above
            // zero.
            if (Time.timeScale > 0) foreach (MonoBehaviour mb in live) if (mb.onEnabled && !mb.destroyed) Send(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in live)
            {
                StartIfDue(mb);
                if (mb.onEnabled && !mb.destroyed) Send(mb, "Update");
            }
            // LateUpdate is never sent in this stub, while Unity sends it to every enabled script
            // after all Update calls in each frame.
            RunInvokes();
            RunRoutines();
            foreach (KeyValuePair<Object, double> d in destroys.Where(d => d.Value <= now).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static MonoBehaviour[] Behaviours() { return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray(); }

        static void StartIfDue(MonoBehaviour mb)
        {
            if (!mb.onEnabled || mb.started || mb.destroyed) return;
            mb.started = true;
            Send(mb, "Start");
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go.isPrefab || go.destroyed) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                RefreshComponent(mb);
                if (go.destroyed) return;
            }
            if (!go.activeInHierarchy) routines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshComponent(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (building > 0 || go == null || go.isPrefab || go.destroyed || mb.destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (mb.destroyed) return;
            }
            bool on = active && mb.enabled && mb.awoken;
            if (on == mb.onEnabled) return;
            mb.onEnabled = on;
            Send(mb, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls a message on one script: the most derived declaration of that name, public or private.</summary>
        internal static void Send(MonoBehaviour mb, string name, object argument = null)
        {
            MethodInfo method = FindMethod(mb.GetType(), name);
            if (method == null) return;
            try
            {
                // An IEnumerator returned by the message is dropped. A Start declared as
                // IEnumerator therefore runs none of its body here, whereas Unity runs such a
                // Start as a coroutine.
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = now + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.at > now) continue;
                if (i.owner.destroyed || i.repeat < 0) invokes.Remove(i);
                else i.at += Math.Max(i.repeat, FrameTime);
                if (!i.owner.destroyed) Send(i.owner, i.method);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            if (Step(co)) routines.Add(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == (object)owner); }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        static bool Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            // Only WaitForSeconds delays a routine here. Any other yielded value resumes on the
            // next frame, including a nested Coroutine or IEnumerator, whereas Unity waits for a
            // nested coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? now + wait.seconds : 0;
            co.frame = frameCount;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (!routines.Contains(co)) continue;
                if (co.owner.destroyed) { routines.Remove(co); continue; }
                if (co.frame == frameCount || co.resumeAt > now + 1e-6) continue;
                if (!Step(co)) routines.Remove(co);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            // A zero or negative delay destroys the object at once in this stub. Unity always
            // holds destruction until after the current Update loop, so code that runs later in
            // that frame still sees the object.
            if (delay <= 0) DestroyNow(obj);
            else destroys.Add(new KeyValuePair<Object, double>(obj, now + delay));
        }

        /// <summary>
        /// Destruction here sends OnDisable but never OnDestroy, which Unity sends to each script
        /// on a destroyed object, including the objects unloaded by a scene load.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                DestroyTree(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
            }
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void LoadPending()
        {
            Scene scene = SceneManager.pending;
            SceneManager.pending = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            SceneManager.active = scene;
            building++;
            try
            {
                scene.build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                building--;
            }
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Refresh(go);
        }

        /// <summary>Copies an object tree with its components and their fields; references inside the tree point at the copies.</summary>
        internal static T Instantiate<T>(T original, Action<GameObject> place) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate copies game objects and components only");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
                // The root copy is always activated here, so an inactive original yields an active
                // clone. Unity gives the clone the original's active state, and children keep
                // their own active state in both.
                copy.SetActive(true);
                place?.Invoke(copy);
            }
            finally
            {
                building--;
            }
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // For the game's own scripts only public fields are copied. Unity also copies
                    // private fields marked SerializeField, which here keep their initializer
                    // values in the clone.
                    if ((!engineType && !f.IsPublic) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        /// <summary>Copies a serialized value: objects inside the copied tree are remapped, arrays, lists and serializable classes copied.</summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
                // Unity does not serialize dictionaries, so in Unity a cloned dictionary field
                // keeps its initializer value. This stub copies the entries instead.
                case IDictionary dict:
                    IDictionary newDict = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry e in dict) newDict[e.Key] = CopyValue(e.Value, map);
                    return newDict;
            }
            Type type = value.GetType();
            // A reference to a class without Serializable is handed to the clone as the same
            // shared object. In Unity such a field is not serialized, and the clone keeps its own
            // initializer value.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            object copy = Activator.CreateInstance(type);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(copy, CopyValue(f.GetValue(value), map));
            return copy;
        }
    }
}
