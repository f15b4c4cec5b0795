// Stand-in for Unity's UnityEngine.GameObject (no Unity here): name, tag, active state, components, Find (active
// objects only, by name or path), FindGameObjectsWithTag and SendMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tf;
        internal bool selfActive = true;
        internal bool kept, asset, pendingWake;

        /// <summary>
        /// Any string is taken as a tag here, and FindGameObjectsWithTag gives an empty array for a
        /// tag that no object has; Unity throws for a tag that is not defined in its tag manager,
        /// both when one is set and when one is searched for.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t));
            tf = rect ? new RectTransform() : new Transform();
            tf.go = this;
            this.components.Add(tf);
            Engine.Register(this);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return tf; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return selfActive && !destroyed && (tf.parentTf == null || tf.parentTf.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // A destroyed object ignores SetActive here, where Unity throws a
            // MissingReferenceException.
            if (value == selfActive || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            selfActive = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(tf))
                {
                    tf.BecomeRect();
                }
                return tf;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (c is MonoBehaviour)
            {
                Engine.FillSerialized(c);
            }
            components.Add(c);
            if (!asset && !pendingWake)
            {
                Engine.Enable(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found, false);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tf; t != null; t = t.parentTf)
            {
                T found = t.go.activeInHierarchy ? t.go.GetComponent<T>() : default(T);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in tf.children)
            {
                child.go.Collect(found, includeInactive);
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed)
                {
                    received |= Engine.Send(mb, methodName, value, value != null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            bool path = name.Contains("/");
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy && (path ? Engine.PathMatches(go, name) : go.name == name))
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }
}
