// Stand-in for Unity's Behaviour: the enabled flag and the Awake/OnEnable/OnDisable/OnDestroy bookkeeping.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        internal bool awoken;
        internal bool enableNotified;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (awoken && go.InScene && go.activeInHierarchy)
                {
                    if (value)
                    {
                        NotifyEnable();
                    }
                    else
                    {
                        NotifyDisable();
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && (object)go != null && go.activeInHierarchy; }
        }

        internal override void HierarchyActivated()
        {
            if (!awoken)
            {
                awoken = true;
                Lifecycle(LifecycleStep.Awake);
            }
            if (enabledValue && !destroyed && go.activeInHierarchy)
            {
                NotifyEnable();
            }
        }

        internal override void HierarchyDeactivated()
        {
            NotifyDisable();
        }

        internal override void Destroying()
        {
            NotifyDisable();
            if (awoken)
            {
                Lifecycle(LifecycleStep.OnDestroy);
            }
        }

        private void NotifyEnable()
        {
            if (!enableNotified)
            {
                enableNotified = true;
                Lifecycle(LifecycleStep.OnEnable);
            }
        }

        private void NotifyDisable()
        {
            if (enableNotified)
            {
                enableNotified = false;
                Lifecycle(LifecycleStep.OnDisable);
            }
        }

        internal virtual void Lifecycle(LifecycleStep step)
        {
        }
    }

    internal enum LifecycleStep
    {
        Awake,
        OnEnable,
        Start,
        Update,
        LateUpdate,
        OnDisable,
        OnDestroy
    }
}
