// Stand-in for the Unity engine's Coroutine: runs an IEnumerator across frames (null, WaitForSeconds, WaitForEndOfFrame, nested routines, async operations).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Routine,
            Async,
        }

        private readonly MonoBehaviour mOwner;
        private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        private WaitKind mWait;
        private int mResumeFrame;
        private float mResumeTime;
        private Coroutine mWaitRoutine;
        private AsyncOperation mWaitAsync;

        internal IEnumerator Routine;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            Routine = routine;
            mStack.Push(routine);
        }

        internal void Stop()
        {
            Done = true;
            mStack.Clear();
        }

        internal bool WaitsForEndOfFrame
        {
            get { return !Done && mWait == WaitKind.EndOfFrame; }
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (Done)
            {
                return false;
            }
            switch (mWait)
            {
                case WaitKind.NextFrame:
                    return !endOfFrame && Time.frameCount >= mResumeFrame;
                case WaitKind.Seconds:
                    return !endOfFrame && Time.frameCount >= mResumeFrame && Time.time >= mResumeTime;
                case WaitKind.EndOfFrame:
                    return endOfFrame && PlayerLoopRunner.InFrame;
                case WaitKind.Routine:
                    return !endOfFrame && Time.frameCount >= mResumeFrame && mWaitRoutine.Done;
                case WaitKind.Async:
                    return !endOfFrame && Time.frameCount >= mResumeFrame && mWaitAsync.isDone;
            }
            return false;
        }

        // Runs the routine until it yields or ends.
        internal void Step()
        {
            while (!Done && mStack.Count > 0)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (Done)
                {
                    return;
                }
                if (!more)
                {
                    mStack.Pop();
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    mStack.Push(nested);
                    continue;
                }
                SetWait(current);
                return;
            }
            Finish();
        }

        private void SetWait(object current)
        {
            mWaitRoutine = null;
            mWaitAsync = null;
            mResumeFrame = Time.frameCount + 1;
            if (current is WaitForSeconds)
            {
                mWait = WaitKind.Seconds;
                mResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                mWait = WaitKind.EndOfFrame;
            }
            else if (current is Coroutine)
            {
                mWait = WaitKind.Routine;
                mWaitRoutine = (Coroutine)current;
            }
            else if (current is AsyncOperation)
            {
                mWait = WaitKind.Async;
                mWaitAsync = (AsyncOperation)current;
            }
            else
            {
                // Any other yielded value, WaitForFixedUpdate included, resumes on the next frame
                // here; Unity resumes after WaitForFixedUpdate only once the next physics step has
                // run.
                mWait = WaitKind.NextFrame;
            }
        }

        private void Finish()
        {
            Done = true;
            mStack.Clear();
            if (mOwner != null)
            {
                mOwner.m_Coroutines.Remove(this);
            }
        }
    }
}
