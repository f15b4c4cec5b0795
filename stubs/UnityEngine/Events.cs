// Stand-in for Unity's UnityEngine.Events (no Unity here): UnityEvent with persistent listeners (as the inspector
// wires them, each with its call state) and runtime listeners (AddListener); Invoke calls the persistent ones that
// are not Off, then the runtime ones. AddPersistentListener is the host's way to wire an inspector listener.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState
    {
        Off = 0,
        RuntimeOnly = 2
    }

    public abstract class UnityEventBase
    {
        class Persistent
        {
            public Delegate call;
            public UnityEventCallState state;
        }

        List<Persistent> persistent = new List<Persistent>();
        List<Delegate> runtime = new List<Delegate>();

        public int GetPersistentEventCount()
        {
            return persistent.Count;
        }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            persistent[index].state = state;
        }

        public void RemoveAllListeners()
        {
            runtime.Clear();
        }

        protected void AddPersistent(Delegate call)
        {
            persistent.Add(new Persistent { call = call, state = UnityEventCallState.RuntimeOnly });
        }

        protected void AddRuntime(Delegate call)
        {
            runtime.Add(call);
        }

        // The listeners to call now; changes made while they run count from the next Invoke, as Unity's.
        protected List<Delegate> Calls()
        {
            List<Delegate> calls = new List<Delegate>();
            foreach (Persistent p in persistent)
            {
                if (p.state != UnityEventCallState.Off)
                {
                    calls.Add(p.call);
                }
            }
            calls.AddRange(runtime);
            return calls;
        }

        // Instantiate's copy: a persistent listener aimed at an object of the copied hierarchy is aimed at its copy
        // (also through a lambda's captured fields); runtime listeners stay as they are.
        internal UnityEventBase Copy(Func<object, object> remap)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.runtime = new List<Delegate>(runtime);
            copy.persistent = new List<Persistent>();
            foreach (Persistent p in persistent)
            {
                object target = Retarget(p.call.Target, remap);
                Delegate call = ReferenceEquals(target, p.call.Target) ? p.call : Delegate.CreateDelegate(p.call.GetType(), target, p.call.Method);
                copy.persistent.Add(new Persistent { call = call, state = p.state });
            }
            return copy;
        }

        static object Retarget(object target, Func<object, object> remap)
        {
            if (target == null)
            {
                return null;
            }
            if (target is Object)
            {
                return remap(target);
            }
            if (!target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                return target;
            }
            object clone = null;
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = field.GetValue(target);
                object mapped = Retarget(value, remap);
                if (!ReferenceEquals(mapped, value))
                {
                    clone = clone ?? typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
                    field.SetValue(clone, mapped);
                }
            }
            return clone ?? target;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddRuntime(call);
        }

        public void AddPersistentListener(UnityAction call)
        {
            AddPersistent(call);
        }

        public void Invoke()
        {
            foreach (Delegate call in Calls())
            {
                ((UnityAction)call)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddPersistentListener(UnityAction<T0> call)
        {
            AddPersistent(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Calls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
