// Stand-in for the Unity engine's inner workings (no Unity here): the objects of the loaded scenes, waking and
// enabling components, MonoBehaviour messages by reflection, coroutines and Invoke timers, Destroy at the end of the
// frame, scene loads, the serializer's empty-not-null rule and Instantiate's copy. The player drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static readonly List<Action> sceneBuilders = new List<Action>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<KeyValuePair<int, Action>> answers = new List<KeyValuePair<int, Action>>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> messages = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Scene activeScene = new Scene { name = "" };
        internal static bool buildingAsset, endOfFrame, loaded;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static long frameStart;
        static List<GameObject> made;
        static int pendingLoad = -1;
        static AsyncOperation pendingOp;

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            sceneNames.Clear();
            sceneBuilders.Clear();
            routines.Clear();
            timers.Clear();
            answers.Clear();
            doomed.Clear();
            activeScene = new Scene { name = "" };
            buildingAsset = endOfFrame = false;
            made = null;
            pendingLoad = -1;
            pendingOp = null;
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (buildingAsset)
            {
                go.asset = true;
            }
            else if (made != null)
            {
                go.pendingWake = true;
                made.Add(go);
            }
        }

        internal static List<GameObject> SceneObjects()
        {
            return objects.FindAll(go => !go.asset && !go.destroyed);
        }

        internal static string PathOf(GameObject go)
        {
            Transform parent = go.tf.parentTf;
            return parent == null ? go.name : PathOf(parent.go) + "/" + go.name;
        }

        // "A/B" matches an object whose path ends with A/B; "/A/B" only the root A's child B.
        internal static bool PathMatches(GameObject go, string path)
        {
            string own = PathOf(go);
            return path.StartsWith("/") ? own == path.Substring(1) : own == path || own.EndsWith("/" + path);
        }

        internal static List<T> FindAll<T>(Type type) where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add((T)(Object)go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add((T)(Object)c);
                    }
                }
            }
            return found;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour)
                    {
                        all.Add((MonoBehaviour)c);
                    }
                }
            }
            return all;
        }

        // ---- waking, enabling, disabling ----

        internal static void Enable(Component c)
        {
            if (c.destroyed || c.live || !c.go.activeInHierarchy)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (!c.awoken)
            {
                c.awoken = true;
                if (mb != null)
                {
                    Send(mb, "Awake");
                }
                if (c.destroyed || c.live || !c.go.activeInHierarchy)
                {
                    return;
                }
            }
            Behaviour b = c as Behaviour;
            if (b != null && !b.enabled)
            {
                return;
            }
            c.live = true;
            if (mb != null)
            {
                Send(mb, "OnEnable");
            }
            if (c.live)
            {
                c.OnEngineEnable();
            }
        }

        internal static void Disable(Component c)
        {
            if (!c.live)
            {
                return;
            }
            c.live = false;
            if (c is MonoBehaviour)
            {
                Send((MonoBehaviour)c, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.asset || go.pendingWake || go.activeInHierarchy == was)
            {
                return;
            }
            if (was)
            {
                Deactivate(go);
            }
            else
            {
                Activate(go);
            }
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Enable(c);
            }
            foreach (Transform child in go.tf.children.ToArray())
            {
                if (go.activeInHierarchy && child.go.selfActive)
                {
                    Activate(child.go);
                }
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Disable(c);
            }
            StopRoutines(c => c.owner.go == go);
            foreach (Transform child in go.tf.children.ToArray())
            {
                if (child.go.selfActive)
                {
                    Deactivate(child.go);
                }
            }
        }

        static void WakeAll(List<GameObject> list)
        {
            list.ForEach(go => go.pendingWake = false);
            foreach (GameObject go in list)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        Enable(c);
                    }
                }
            }
        }

        // ---- messages by reflection ----

        internal static MethodInfo Pick(Type type, string name, bool withArg)
        {
            MethodInfo[] found;
            if (!messages.TryGetValue((type, name), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1)
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                messages[(type, name)] = found;
            }
            foreach (MethodInfo m in found)
            {
                if ((m.GetParameters().Length == 1) == withArg)
                {
                    return m;
                }
            }
            return found.Length > 0 ? found[0] : null;
        }

        internal static object Coerce(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value) || !(value is IConvertible))
            {
                return value;
            }
            try
            {
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return value;
            }
        }

        // Calls the message on the behaviour (an IEnumerator result runs as a coroutine); false when it has none.
        internal static bool Send(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = Pick(mb.GetType(), name, withArg);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                object result = m.Invoke(mb, ps.Length == 1 ? new[] { Coerce(arg, ps[0].ParameterType) } : null);
                // Any message that returns an IEnumerator runs as a coroutine here, Awake and
                // Update included, while Unity runs only some messages, Start among them, as
                // coroutines and reports an error for an Awake or Update written that way.
                if (result is IEnumerator && mb.go.activeInHierarchy)
                {
                    StartRoutine(mb, (IEnumerator)result);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        // ---- coroutines and timers ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started: the routine is null.");
                return null;
            }
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in routines.FindAll(which))
            {
                c.stopped = true;
                routines.Remove(c);
            }
        }

        static int Stamp()
        {
            return Time.frames * 2 + (endOfFrame ? 1 : 0);
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.stopped)
            {
                return;
            }
            if (!more)
            {
                c.done = true;
                routines.Remove(c);
                foreach (Coroutine waiting in routines.FindAll(w => w.wait == c))
                {
                    Step(waiting);
                }
                return;
            }
            object wait = c.routine.Current;
            if (wait is IEnumerator)
            {
                wait = StartRoutine(c.owner, (IEnumerator)wait);
            }
            if (wait is Coroutine && ((Coroutine)wait).done)
            {
                wait = null;
            }
            c.wait = wait;
            c.frame = Time.frames;
            c.stamp = Stamp();
            c.since = Time.now;
        }

        static bool Ready(Coroutine c)
        {
            object w = c.wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame && c.stamp < Stamp();
            }
            if (endOfFrame || Time.frames <= c.frame)
            {
                return false;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            if (w is WaitForSeconds)
            {
                return Time.now - c.since >= ((WaitForSeconds)w).seconds - 1e-5;
            }
            if (w is WaitUntil)
            {
                return ((WaitUntil)w).predicate();
            }
            if (w is WWW)
            {
                ((WWW)w).Wait();
                return true;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return true;
        }

        static void RunRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                bool ready;
                try
                {
                    ready = !c.stopped && !c.done && Ready(c);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    StopRoutines(r => r == c);
                    continue;
                }
                if (ready)
                {
                    Step(c);
                }
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (!timers.Contains(t) || Time.now < t.due - 1e-5)
                {
                    continue;
                }
                timers.Remove(t);
                if (!t.owner.destroyed && !Send(t.owner, t.method))
                {
                    Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                }
            }
        }

        // ---- destroy ----

        internal static void Doom(Object o)
        {
            if (!doomed.Contains(o))
            {
                doomed.Add(o);
            }
        }

        static bool Doomed(Component c)
        {
            if (doomed.Contains(c))
            {
                return true;
            }
            for (Transform t = c.go.tf; t != null; t = t.parentTf)
            {
                if (doomed.Contains(t.go))
                {
                    return true;
                }
            }
            return false;
        }

        static void FlushDestroys()
        {
            while (doomed.Count > 0)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in list)
                {
                    if (o.destroyed)
                    {
                        continue;
                    }
                    if (o is GameObject)
                    {
                        DestroyTree((GameObject)o);
                    }
                    else if (o is Transform)
                    {
                        Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    }
                    else if (o is Component)
                    {
                        Kill((Component)o);
                        ((Component)o).go.components.Remove((Component)o);
                    }
                    else
                    {
                        o.destroyed = true;
                    }
                }
            }
            objects.RemoveAll(go => go.destroyed);
        }

        static void DestroyTree(GameObject go)
        {
            Transform parent = go.tf.parentTf;
            if (parent != null)
            {
                parent.children.Remove(go.tf);
                go.tf.parentTf = null;
            }
            KillTree(go);
        }

        static void KillTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Kill(c);
            }
            foreach (Transform child in go.tf.children.ToArray())
            {
                KillTree(child.go);
            }
            go.destroyed = true;
        }

        static void Kill(Component c)
        {
            Disable(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopRoutines(r => r.owner == mb);
                timers.RemoveAll(t => t.owner == mb);
                if (mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
            }
            c.destroyed = true;
        }

        // ---- scenes ----

        internal static AsyncOperation RequestLoad(int index, string label)
        {
            if (index < 0 || index >= sceneNames.Count)
            {
                Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            pendingLoad = index;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void LoadNow(int index)
        {
            pendingLoad = -1;
            loaded = true;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.asset && !go.kept && go.tf.parentTf == null)
                {
                    DestroyTree(go);
                }
            }
            objects.RemoveAll(go => go.destroyed);
            activeScene = new Scene { name = sceneNames[index] };
            Time.levelStart = Time.now;
            List<GameObject> list = new List<GameObject>();
            made = list;
            try
            {
                sceneBuilders[index]();
            }
            finally
            {
                made = null;
            }
            WakeAll(list);
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.live && !Doomed(mb))
                {
                    Send(mb, "OnLevelWasLoaded", index, true);
                }
            }
        }

        internal static void SendAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.live)
                {
                    Send(mb, message, arg, true);
                }
            }
        }

        // ---- the frame ----

        // Runs engine or handler code; an exception is logged and the frame goes on, as in Unity.
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        // An outside service's answer (as over a network): it runs in the Update phase of a later frame than the
        // one that sent the call, in the order the calls were made.
        internal static void Answer(Action answer)
        {
            answers.Add(new KeyValuePair<int, Action>(Time.frames, answer));
        }

        // One frame; input (a tap or typed text) is handled at its start, so what it enables starts in it. While a WWW
        // request is in flight the frame takes its real 0.02 s.
        internal static void Frame(Action input = null)
        {
            long rest = frameStart + 20 - clock.ElapsedMilliseconds;
            if (WWW.InFlight && rest > 0)
            {
                Thread.Sleep((int)rest);
            }
            frameStart = clock.ElapsedMilliseconds;
            loaded = false;
            Time.Advance();
            if (input != null)
            {
                Guard(input);
            }
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (!mb.started && mb.live && !Doomed(mb))
                    {
                        mb.started = started = true;
                        Send(mb, "Start");
                    }
                }
            }
            // Physics advances once a frame by the whole frame time, unlike Unity, which steps it
            // in fixed-time steps that may run zero or several times a frame; this frame also
            // sends no FixedUpdate or LateUpdate.
            Guard(() => Physics2D.Simulate(Time.deltaTime));
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && mb.live)
                {
                    Send(mb, "Update");
                }
            }
            while (answers.Count > 0 && answers[0].Key < Time.frames)
            {
                Action answer = answers[0].Value;
                answers.RemoveAt(0);
                Guard(answer);
            }
            RunRoutines();
            RunTimers();
            Guard(() => Animator.StepAll(Time.deltaTime));
            endOfFrame = true;
            try
            {
                RunRoutines();
            }
            finally
            {
                endOfFrame = false;
            }
            // Destroys asked for during Update, coroutines or timers take effect only here, after
            // the end-of-frame coroutines, so those coroutines still see the objects; Unity
            // carries destroys out before rendering, and so before WaitForEndOfFrame resumes.
            FlushDestroys();
            if (pendingLoad >= 0)
            {
                AsyncOperation op = pendingOp;
                LoadNow(pendingLoad);
                op.isDone = true;
            }
        }

        // ---- the serializer's rule and Instantiate ----

        // As Unity's serializer leaves them: serialized string, array and List fields start empty, not null.
        internal static void FillSerialized(object target)
        {
            // Only strings, one-dimensional arrays and Lists are filled, and only on the object's
            // own fields; a null field of a [Serializable] class type stays null here, whereas
            // Unity's serializer gives it a new instance and fills that instance's fields too.
            for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(target) != null)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (ft == typeof(string))
                    {
                        f.SetValue(target, "");
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(target, Activator.CreateInstance(ft));
                    }
                }
            }
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = original.CloneRaw();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> outer = made;
            List<GameObject> list = new List<GameObject>();
            made = buildingAsset ? null : list;
            GameObject root;
            try
            {
                root = CopyTree(source, map);
            }
            finally
            {
                made = outer;
            }
            Func<object, object> remap = o => o is Object && map.ContainsKey((Object)o) ? map[(Object)o] : o;
            foreach (Object copy in map.Values)
            {
                if (copy is Component && !(copy is Transform))
                {
                    RemapFields(copy, remap);
                }
            }
            root.name = source.name + "(Clone)";
            Transform tf = root.tf;
            if (position.HasValue)
            {
                tf.localPosition = position.Value;
                tf.localRotation = rotation.Value;
            }
            else if (parent == null || worldStays)
            {
                tf.localPosition = source.tf.position;
                tf.localRotation = source.tf.rotation;
            }
            if (parent != null)
            {
                tf.SetParent(parent, worldStays);
            }
            if (outer != null)
            {
                outer.AddRange(list);
            }
            else if (!buildingAsset)
            {
                WakeAll(list);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = source.tf is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.tag = source.tag;
            copy.selfActive = source.selfActive;
            copy.tf.CopyFrom(source.tf);
            map[source] = copy;
            map[source.tf] = copy.tf;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = (Component)c.CloneRaw();
                clone.go = copy;
                clone.awoken = clone.live = false;
                if (clone is MonoBehaviour)
                {
                    ((MonoBehaviour)clone).started = false;
                }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.tf.children)
            {
                GameObject childCopy = CopyTree(child.go, map);
                childCopy.tf.parentTf = copy.tf;
                copy.tf.children.Add(childCopy.tf);
            }
            return copy;
        }

        static void RemapFields(object target, Func<object, object> remap)
        {
            // Every instance field below the engine's own classes is remapped, private ones
            // without [SerializeField] included; Unity's Instantiate carries over only serialized
            // fields, so there such a field starts from its initializer in the copy.
            for (Type t = target.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(target);
                    object copy = CopyValue(value, remap, 0);
                    if (!ReferenceEquals(copy, value))
                    {
                        f.SetValue(target, copy);
                    }
                }
            }
        }

        // A field's value in the copy: references into the copied hierarchy remapped, events copied, arrays, Lists and
        // [Serializable] values of the game copied with their contents remapped; anything else shared.
        static object CopyValue(object value, Func<object, object> remap, int depth)
        {
            if (value == null || value is string || value is Delegate)
            {
                return value;
            }
            if (value is Object)
            {
                return remap(value);
            }
            if (value is UnityEventBase)
            {
                return ((UnityEventBase)value).Copy(remap);
            }
            Type type = value.GetType();
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(array.GetValue(i), remap, depth + 1), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, remap, depth + 1));
                }
                return list;
            }
            bool serializable = type.IsDefined(typeof(SerializableAttribute), false) && !type.IsPrimitive && !type.IsEnum
                && type.Assembly != typeof(object).Assembly && !type.FullName.StartsWith("System.", StringComparison.Ordinal);
            if (serializable && depth < 4)
            {
                object copy = memberwiseClone.Invoke(value, null);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(copy, CopyValue(f.GetValue(copy), remap, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
