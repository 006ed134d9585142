// Stand-in for UnityEngine's coroutine types: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Seconds, EndOfFrame, Coroutine }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();   // nested IEnumerators
        internal bool done;
        internal Wait wait;
        internal int resumeFrame;
        internal double resumeTime;
        internal Coroutine awaited;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            stack.Push(root);
        }
    }

    // Scaled time.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
