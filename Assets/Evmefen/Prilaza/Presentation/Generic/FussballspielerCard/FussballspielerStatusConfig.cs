/*
 * Shows one status icon for a candidate from a serialized status-to-sprite dictionary. Training
 * takes priority, then Sperrzeit as a red card, then barred as blocked; otherwise the icon is
 * hidden.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.SerializableDictionaries;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerStatusConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public FussballspielerStatusIconDictionary StatusIcons;
        public Image StatusImage;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            // A null candidate hides the icon instead of failing.
            if (fussballspieler == null)
            {
                StatusImage.gameObject.SetActive(false);
                return;
            }

            if (fussballspieler.IsInTraining)
            {
                SetSpriteForStatus(FussballspielerStatus.InTraining);
            }
            else if(fussballspieler.Entity.IsInSperrzeit())
            {
                SetSpriteForStatus(FussballspielerStatus.RedCard);
            }
            else if (fussballspieler.IsGesperrt)
            {
                SetSpriteForStatus(FussballspielerStatus.Blocked);
            }
            else
            {
                StatusImage.gameObject.SetActive(false);
            }
        }

        private void SetSpriteForStatus(FussballspielerStatus status)
        {
            // A status with no assigned sprite hides the image rather than leaving an older sprite
            // visible.
            if (!StatusIcons.ContainsKey(status))
            {
                StatusImage.gameObject.SetActive(false);
                return;
            }

            StatusImage.sprite = StatusIcons[status];
            StatusImage.gameObject.SetActive(true);
        }
    }
}
