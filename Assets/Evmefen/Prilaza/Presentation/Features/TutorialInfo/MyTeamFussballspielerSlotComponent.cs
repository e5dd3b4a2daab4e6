/*
 * Shows a tutorial arrow on a single player slot of the team screen. That slot is the third child
 * of its parent, and its category is the second child of its own parent. Evaluate finds the step
 * aimed at ButtonType and checks that a player card, a category and the team controller surround
 * the slot. It then builds or resets the arrow. The step list is cached so that OnEnable can
 * repeat the check half a second after the object is activated.
 */
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/MyTeamFussballspielerSlotComponent")]
    public class MyTeamFussballspielerSlotComponent : PfeilTutorialComponent
    {
        /// <summary>
        /// Set on every Evaluate that gets past the null checks; true only when both sibling-index
        /// conditions hold.
        /// </summary>
        public bool IsFirstSlotSpieler { get; set; }

        private List<TutorialSchritt> cacheSchritte;

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            // The list is cached before the null check, so a null list is stored too, and
            // ReevaluateDelayed then skips it.
            cacheSchritte = schritte;

            if (schritte == null) return;

            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            // The card is searched below this object, while the category and controller are
            // searched in its parents; any one of them missing resets the arrow.
            var fscard = OwnTransform.GetComponentInChildren<FussballspielerCardView>();
            var kaederKategorie =
                OwnTransform.GetComponentInParent<MyTeamUiKaderKategorie>();
            var myTeamUiController =
                OwnTransform.GetComponentInParent<MyTeamUiController>();

            if (step == null ||
                fscard == null || myTeamUiController == null || kaederKategorie == null)
            {

                ResetComponent();
                return;
            }

            // Sibling indices are zero-based. A slot at index 2 in a category at index 1 builds
            // the arrow, while the same slot in a category at index 0 resets it.
            var isSpieler = OwnTransform.GetSiblingIndex() == 2;
            var isKategorieSpieler = kaederKategorie.transform.GetSiblingIndex() == 1;

            IsFirstSlotSpieler = isSpieler && isKategorieSpieler;

            if (isSpieler && isKategorieSpieler == true)
            {
                BuildComponent(step);
            }
            else
            {
                ResetComponent();
            }
        }

        void OnEnable()
        {
            StartCoroutine(ReevaluateDelayed());
        }

        /// <summary>
        /// WaitForSeconds uses scaled time, and if the object is disabled before the delay ends,
        /// Unity stops the coroutine and no re-check happens.
        /// </summary>
        private IEnumerator ReevaluateDelayed()
        {
            yield return new WaitForSeconds(0.5f);
            if (cacheSchritte != null)
            {
                Evaluate(cacheSchritte);
            }
        }
    }
}
