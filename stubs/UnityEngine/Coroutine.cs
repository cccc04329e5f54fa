// Stand-in for UnityEngine.Coroutine (Unity engine): a running IEnumerator with its stack of nested IEnumerators and what it waits for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal bool endOfFrame;
        int resumeFrame;
        double resumeTime;
        object waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
            owner.coroutines.Remove(this);
        }

        // may it go on in the coroutine phase of this frame (endOfFrame ones go on in the end-of-frame phase)
        internal bool Ready(bool atEndOfFrame)
        {
            if (done || endOfFrame != atEndOfFrame) return false;
            if (Time.frameCount < resumeFrame) return false;
            if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
            if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
            return Time.timeD + 1e-6 >= resumeTime;
        }

        internal void Step()
        {
            endOfFrame = false;
            waitFor = null;
            resumeTime = 0f;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds) resumeTime = Time.timeD + ((WaitForSeconds)y).seconds;
                else if (y is WaitForEndOfFrame) { endOfFrame = true; resumeFrame = EngineLoop.inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; }
                else if (y is Coroutine || y is AsyncOperation)
                {
                    if (y is Coroutine ? ((Coroutine)y).done : ((AsyncOperation)y).isDone) continue;
                    waitFor = y;
                    resumeFrame = Time.frameCount;
                }
                return;
            }
        }
    }
}
