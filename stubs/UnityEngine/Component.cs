// Stand-in for Unity's Component, Behaviour and MonoBehaviour (no Unity here): a component's object and its
// lookups, the enabled switch (OnEnable/OnDisable), coroutines and Invoke. The engine calls the messages (Awake,
// OnEnable, Start, Update, OnDisable, OnDestroy...) by reflection whatever their access.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live;

        /// <summary>
        /// On a destroyed component this still returns its object, where Unity throws a
        /// MissingReferenceException; transform, name, tag and the lookups below likewise keep
        /// working on the old object here.
        /// </summary>
        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.tf; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }

        // For the engine's own components (UI, Animator...): called when the component goes live (its object active,
        // and, for a Behaviour, enabled), after Awake and OnEnable.
        internal virtual void OnEngineEnable()
        {
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (!awoken || go.asset || go.pendingWake)
                {
                    return;
                }
                if (value)
                {
                    Engine.Enable(this);
                }
                else
                {
                    Engine.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return live; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartRoutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            System.Reflection.MethodInfo method = Engine.Pick(GetType(), methodName, value != null);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 1 ? new[] { Engine.Coerce(value, method.GetParameters()[0].ParameterType) } : null;
            Coroutine started = Engine.StartRoutine(this, (IEnumerator)method.Invoke(this, args));
            if (started != null)
            {
                started.name = methodName;
            }
            return started;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopRoutines(c => c.owner == this && c.routine == routine);
        }

        // Stops only the coroutines started by this name, as Unity does.
        public void StopCoroutine(string methodName)
        {
            Engine.StopRoutines(c => c.owner == this && c.name == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopRoutines(c => c.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.now + time });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
