// Stand-in for Unity's Coroutine: a started routine that the frame loop resumes when what it yielded is ready.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        private float resumeTime;
        private int stepFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame
        {
            get { return waitFor is WaitForEndOfFrame; }
        }

        internal bool Ready()
        {
            if (waitFor is Coroutine)
            {
                return ((Coroutine)waitFor).done;
            }
            if (waitFor is AsyncOperation)
            {
                return ((AsyncOperation)waitFor).isDone;
            }
            if (stepFrame >= Time.frameCount)
            {
                return false;
            }
            return !(waitFor is WaitForSeconds) || Time.time >= resumeTime;
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
        }

        internal void Step()
        {
            if (owner == null || !owner.gameObject.activeInHierarchy)
            {
                Stop();
                return;
            }
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    stack.Push((IEnumerator)yielded);
                    continue;
                }
                waitFor = yielded;
                stepFrame = Time.frameCount;
                if (yielded is WaitForSeconds)
                {
                    resumeTime = Time.time + ((WaitForSeconds)yielded).seconds;
                }
                return;
            }
            done = true;
            foreach (var waiting in EngineLoop.coroutines.ToArray())
            {
                if (waiting.waitFor == this && !waiting.done)
                {
                    waiting.Step();
                }
            }
        }
    }
}
