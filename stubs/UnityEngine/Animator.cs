// Stand-in for Unity's UnityEngine.Animator (no Unity here): one layer driven by a controller that the host defines
// (states with a length and the state that follows, trigger and bool transitions, animation events sent with
// SendMessage, property changes a clip makes on entering a state). It steps in scaled time after the behaviours'
// Update, only while its object is active, and goes back to the entry state, parameters reset, on (re)enable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal class StateDef
        {
            public float length;
            public string next;
        }

        internal class Transition
        {
            public string trigger, param, to, from;
            public bool value;
        }

        internal class AnimEvent
        {
            public string state, method;
            public object arg;
            public float at;
        }

        internal class ChangeDef
        {
            public string state;
            public Action<GameObject> change;
        }

        internal readonly string entryState;
        internal readonly Dictionary<string, StateDef> states = new Dictionary<string, StateDef>();
        internal readonly List<Transition> transitions = new List<Transition>();
        internal readonly List<AnimEvent> events = new List<AnimEvent>();
        internal readonly List<ChangeDef> changes = new List<ChangeDef>();

        /// <summary>
        /// Unity's RuntimeAnimatorController has no public constructor and is made in the editor;
        /// this one is built in code with State, Trigger, Bool, Event and Change.
        /// </summary>
        public RuntimeAnimatorController(string name, string entryState)
        {
            this.name = name;
            this.entryState = entryState;
            State(entryState);
        }

        public RuntimeAnimatorController State(string state, float length = 0f, string next = null)
        {
            states[state] = new StateDef { length = length, next = next };
            return this;
        }

        public RuntimeAnimatorController Trigger(string trigger, string to, string from = null)
        {
            transitions.Add(new Transition { trigger = trigger, to = to, from = from });
            return this;
        }

        public RuntimeAnimatorController Bool(string param, bool value, string to, string from = null)
        {
            transitions.Add(new Transition { param = param, value = value, to = to, from = from });
            return this;
        }

        public RuntimeAnimatorController Event(string state, string method, object arg = null, float at = 0f)
        {
            events.Add(new AnimEvent { state = state, method = method, arg = arg, at = at });
            return this;
        }

        public RuntimeAnimatorController Change(string state, Action<GameObject> change)
        {
            changes.Add(new ChangeDef { state = state, change = change });
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return name == state || name == "Base Layer." + state;
        }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        string current;
        float time;
        float firedUpTo;
        int entries;
        HashSet<string> triggers = new HashSet<string>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; Rewind(false); }
        }

        public void SetTrigger(string name)
        {
            if (gameObject.activeInHierarchy)
            {
                triggers.Add(name);
            }
        }

        public void SetBool(string name, bool value)
        {
            if (gameObject.activeInHierarchy)
            {
                bools[name] = value;
            }
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        /// <summary>
        /// layerIndex is ignored because the stub has a single layer, where Unity reads the layer
        /// asked for.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string state = current ?? (controller != null ? controller.entryState : null);
            return new AnimatorStateInfo { state = state };
        }

        internal override void OnEngineEnable()
        {
            Rewind(true);
        }

        // Fresh collections, not cleared ones: an Instantiate'd copy starts out sharing them with its original.
        // The entry state is entered at once on enable, else at the first step (the host sets the controller while building).
        void Rewind(bool enter)
        {
            triggers = new HashSet<string>();
            bools = new Dictionary<string, bool>();
            current = null;
            time = 0f;
            if (enter && controller != null)
            {
                Enter(controller.entryState);
            }
        }

        RuntimeAnimatorController.StateDef Def(string state)
        {
            RuntimeAnimatorController.StateDef def;
            return state != null && controller.states.TryGetValue(state, out def) ? def : null;
        }

        void Enter(string state)
        {
            current = state;
            time = 0f;
            firedUpTo = -1f;
            entries++;
            foreach (RuntimeAnimatorController.ChangeDef change in controller.changes)
            {
                if (change.state == state)
                {
                    // A clip's property changes are applied once, on entering the state, not
                    // animated over the clip's length as in Unity.
                    change.change(gameObject);
                }
            }
        }

        void Step(float dt)
        {
            if (current == null)
            {
                Enter(controller.entryState);
            }
            RuntimeAnimatorController.Transition taken = null;
            foreach (RuntimeAnimatorController.Transition t in controller.transitions)
            {
                if (t.from != null && t.from != current)
                {
                    continue;
                }
                if (t.trigger != null ? triggers.Contains(t.trigger) : t.to != current && GetBool(t.param) == t.value)
                {
                    taken = t;
                    break;
                }
            }
            if (taken != null)
            {
                if (taken.trigger != null)
                {
                    triggers.Remove(taken.trigger);
                }
                // The switch happens within one step, with no blend; Unity's transitions blend
                // over their set duration unless it is zero.
                Enter(taken.to);
            }
            else
            {
                time += dt;
            }
            if (!Fire())
            {
                return;
            }
            RuntimeAnimatorController.StateDef def = Def(current);
            if (def != null && def.next != null && time >= def.length)
            {
                Enter(def.next);
                Fire();
            }
        }

        // Sends the current state's events whose time has come; false when one of them left the state or the object.
        bool Fire()
        {
            int entry = entries;
            foreach (RuntimeAnimatorController.AnimEvent e in controller.events)
            {
                if (e.state == current && e.at > firedUpTo && e.at <= time)
                {
                    gameObject.SendMessage(e.method, e.arg);
                    if (entry != entries || !isActiveAndEnabled)
                    {
                        return false;
                    }
                }
            }
            firedUpTo = time;
            return true;
        }

        internal static void StepAll(float dt)
        {
            foreach (Animator animator in Object.FindObjectsOfType<Animator>())
            {
                if (animator != null && animator.isActiveAndEnabled && animator.controller != null)
                {
                    animator.Step(dt);
                }
            }
        }
    }
}
