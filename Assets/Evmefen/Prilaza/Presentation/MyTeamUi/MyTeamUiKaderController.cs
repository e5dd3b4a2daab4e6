/*
 * Builds the squad list. For each Mannschaftsteil it filters the candidates, orders them by
 * position, and spawns one category header prefab under KategorieParent with one card prefab per
 * player beneath that header. UpdateKader clears the earlier children and spawns again. Show
 * resets the scroll view to the top before activating the object. A category with no players gets
 * no header.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiKaderController : MonoBehaviour
    {
        public MyTeamUiKaderView KaderView;
        public GameObject FussballspielerCardPrefab;
        public GameObject FussballspielerKategoriePrefab;
        public Transform KategorieParent;
        public ScrollRect ScrollRect;

        /// <summary>
        /// Loops the enum's indices from last to first and casts each back to Mannschaftsteil. The
        /// category with the highest underlying value is spawned first, and because each header is
        /// appended as the last child of KategorieParent, it ends up nearest the top.
        /// </summary>
        public void SpawnKader(IList<FussballspielerCandidate> fussballspieler)
        {
            for (var i = Enum.GetNames(typeof(Mannschaftsteil)).Length - 1; i >= 0; i--)
            {
                SpawnPrefabs(fussballspieler, (Mannschaftsteil)i);
            }
        }

        public void Show()
        {
            //reset scroll position
            ScrollRect.verticalNormalizedPosition = 1.0f;
            // Both assignments leave y at 1, the top of the content; the second one also sets x to
            // 0, the left edge.
            ScrollRect.normalizedPosition = new Vector2(0f, 1f);

            gameObject.SetActive(true);
            // The layout parent's world y is set to 0 after activation; only y changes, and x and
            // z keep their values.
            var pos = KategorieParent.transform.position;
            pos.y = 0f;
            KategorieParent.transform.position = pos;
        }

        public void UpdateKader(IList<FussballspielerCandidate> fussballspieler)
        {
            ClearKader();
            SpawnKader(fussballspieler);
        }

        /// <summary>
        /// Walks children from the last down to index 1, so the child at index 0 is kept. Unity's
        /// Destroy takes effect at the end of the frame, so during UpdateKader the old children
        /// still exist while the new ones are appended.
        /// </summary>
        private void ClearKader()
        {
            var parent = KategorieParent;
            for (var i = parent.childCount - 1; i > 0; i--)
            {
                Destroy(parent.GetChild(i).gameObject);
            }
        }

        private void SpawnPrefabs(IList<FussballspielerCandidate> fussballspieler, Mannschaftsteil mannschaftsteil)
        {
            // Keeps only candidates whose position maps to this category. A Tor group falls
            // through the switch below and keeps this input order.
            var usedFussballspieler = fussballspieler.Where(x => x.Entity.Position.GetMannschaftsteil() == mannschaftsteil).ToList();

            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Abwehr:
                    // OrderBy on a bool sorts false before true and is stable, so each key pushes
                    // its position to the end of the remaining ties. The result is unnamed
                    // positions first, then LA, RI, RA, and LI last. Example: input LI, LA, RA
                    // gives LA, RA, LI.
                    usedFussballspieler = usedFussballspieler.OrderBy(x => x.Entity.Position == Fussballspielerposition.LI)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.RA)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.RI)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.LA).ToList();
                    break;
                case Mannschaftsteil.Mittelfeld:
                    // Same scheme as the defence: unnamed positions first, then RM, LM, OM, ZM,
                    // and DM last.
                    usedFussballspieler = usedFussballspieler.OrderBy(x => x.Entity.Position == Fussballspielerposition.DM)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.ZM)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.OM)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.LM)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.RM).ToList();
                    break;
                case Mannschaftsteil.Sturm:
                    // Same scheme again: unnamed positions first, then MS, RS, SS, LS, and HS
                    // last.
                    usedFussballspieler = usedFussballspieler.OrderBy(x => x.Entity.Position == Fussballspielerposition.HS)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.LS)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.SS)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.RS)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.MS).ToList();
                    break;
            }
            
            // Returning here keeps an empty category from getting a header.
            if (usedFussballspieler.Count <= 0)
            {
                return;
            }

            var instance = Instantiate(FussballspielerKategoriePrefab);
            // SetParent with false keeps the prefab's local values rather than its world pose; the
            // next line then zeroes local z.
            instance.transform.SetParent(KategorieParent, false);
            instance.transform.localPosition = new Vector3(instance.transform.localPosition.x, instance.transform.localPosition.y, 0f);
            instance.GetComponent<MyTeamUiKaderKategorie>().Init(mannschaftsteil);

            foreach (var x in usedFussballspieler)
            {
                var fussballspielerCard = Instantiate(FussballspielerCardPrefab);
                fussballspielerCard.transform.SetParent(instance.transform, false);
                fussballspielerCard.transform.localPosition = new Vector3(fussballspielerCard.transform.localPosition.x, fussballspielerCard.transform.localPosition.y, 0f);

                fussballspielerCard.GetComponentInChildren<Generic.FussballspielerCard.FussballspielerCardView>().Init(x);
                // Cards in this list get their drag handling switched off and their fly-up text
                // emptied.
                fussballspielerCard.GetComponentInChildren<DragController>().enabled = false;
                fussballspielerCard.GetComponentInChildren<Generic.FlyUpView>().Init(string.Empty);
            }
        }
    }
}
