/*
 * Shows the status icon only when the player lacks enough Frische, and does nothing if no icon
 * object is assigned.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerFrischeStatusIconConfig : MonoBehaviour
    {
        public GameObject FrischeStatusIcon;

        public void Init(bool hasEnoughFrische)
        {
            if (FrischeStatusIcon != null)
            {
                FrischeStatusIcon.SetActive(!hasEnoughFrische);
            }
        }
    }
}
