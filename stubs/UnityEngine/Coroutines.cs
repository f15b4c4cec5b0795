// Stand-in for Unity's coroutine types (no Unity here): what a coroutine may yield. The engine resumes a coroutine
// after the behaviours' Update: yield null the next frame, WaitForSeconds once that much scaled time has passed,
// WaitUntil when its condition holds, WaitForEndOfFrame at the end of the frame, a Coroutine when it has ended.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal int frame, stamp;
        internal double since;
        internal bool done, stopped;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
