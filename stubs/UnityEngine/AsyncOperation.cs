// Stand-in for Unity's AsyncOperation: done once the frame loop has carried out its work (a frame after it was asked for).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly Action work;
        private readonly int startFrame;
        private bool done;

        internal AsyncOperation(Action work)
        {
            this.work = work;
            startFrame = Time.frameCount;
            EngineLoop.operations.Add(this);
        }

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            get { return done ? 1f : 0.9f; }
        }

        public bool allowSceneActivation { get; set; } = true;

        internal void TryComplete()
        {
            if (done || !allowSceneActivation || Time.frameCount <= startFrame)
            {
                return;
            }
            done = true;
            if (work != null)
            {
                work();
            }
        }
    }
}
