/*
 * Creates one instance of Prefab when this object awakes and places it as the first child of
 * Parent, or of this object when Parent is unset. If a receiver object is set, its
 * IFussballspielerCardReceiver component gets the new instance's FussballspielerCardView. After a
 * full run, the hasInitCompleted flag turns later Init calls into no-ops.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerCardInstantiator : MonoBehaviour
    {
        public GameObject Prefab;
        public GameObject FussballspielerCardReceiver;
        public GameObject Parent;

        private bool hasInitCompleted;

        public void Init()
        {
            if (Prefab == null)
            {
                Debug.LogError("Cannot instantiate because there is no prefab set.");
                return;
            }

            if (hasInitCompleted)
            {
                return;
            }

            var instance = Instantiate(Prefab);
            var parent = Parent != null ? Parent.transform : transform;
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the new parent.
            instance.transform.SetParent(parent, false);
            // Sibling index 0 puts the card first in its parent, so in a UI hierarchy it draws
            // behind later siblings.
            instance.transform.SetSiblingIndex(0);

            if (FussballspielerCardReceiver != null)
            {
                var fussballspielerCardReceiver = FussballspielerCardReceiver.GetComponent<IFussballspielerCardReceiver>();

                if (fussballspielerCardReceiver == null)
                {
                    Debug.LogError("The FussballspielerCardReceiver doenst derrive from IFussballspielerCardReceiver.");
                    return;
                }
                else
                {
                    fussballspielerCardReceiver.FussballspielerCardView = instance.GetComponent<FussballspielerCardView>();
                }
            }

            // This is reached only after a full run. The early returns above leave the flag false.
            hasInitCompleted = true;
        }

        private void Awake()
        {
            Init();
        }
    }
}
