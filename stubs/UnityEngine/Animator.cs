// Stand-in for Unity's Animator: keeps the parameters and the state it is told to play; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private string state = "";

        public float speed { get; set; } = 1f;

        public bool isInitialized
        {
            get { return isActiveAndEnabled; }
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        /// <summary>
        /// The layer and start time are ignored here; Unity starts the state on that layer at that
        /// normalized time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }

        public void StartPlayback()
        {
        }

        public void StopPlayback()
        {
        }

        /// <summary>
        /// Always false here, unlike Unity's Animator, which reports true while a transition on
        /// that layer is under way.
        /// </summary>
        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string name;

        internal AnimatorStateInfo(string name)
        {
            this.name = name;
        }

        // nothing is animated: a state has played to its end at once
        public float normalizedTime
        {
            get { return 1f; }
        }

        public bool IsName(string name)
        {
            return this.name == name;
        }
    }
}
