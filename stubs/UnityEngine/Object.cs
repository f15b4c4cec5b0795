// Stand-in for Unity's UnityEngine.Object (no Unity here): names, Unity's fake null (a destroyed object equals null
// and is false), Instantiate (a copy of the hierarchy, references inside it remapped), Destroy at the end of the frame,
// DontDestroyOnLoad, and FindObject(s)OfType over the active objects of the loaded scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        /// <summary>
        /// The name of a destroyed object can still be read and set here, where Unity throws a
        /// MissingReferenceException.
        /// </summary>
        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal Object CloneRaw()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            copy.destroyed = false;
            return copy;
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null))
            {
                return !Alive(b);
            }
            if (ReferenceEquals(b, null))
            {
                return !Alive(a);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public override bool Equals(object other)
        {
            if (other is Object)
            {
                return this == (Object)other;
            }
            return other == null && !Alive(this);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, null, false, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.Doom(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (!go)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.FindAll<T>(typeof(T)).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            List<T> all = Engine.FindAll<T>(typeof(T));
            return all.Count > 0 ? all[0] : null;
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> all = Engine.FindAll<Object>(type);
            return all.Count > 0 ? all[0] : null;
        }
    }
}
