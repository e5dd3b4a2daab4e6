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
            ScrollRect.normalizedPosition = new Vector2(0f, 1f);

            gameObject.SetActive(true);
            var pos = KategorieParent.transform.position;
            pos.y = 0f;
            KategorieParent.transform.position = pos;
        }

        public void UpdateKader(IList<FussballspielerCandidate> fussballspieler)
        {
            ClearKader();
            SpawnKader(fussballspieler);
        }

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
            var usedFussballspieler = fussballspieler.Where(x => x.Entity.Position.GetMannschaftsteil() == mannschaftsteil).ToList();

            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Abwehr:
                    usedFussballspieler = usedFussballspieler.OrderBy(x => x.Entity.Position == Fussballspielerposition.AbwehrlinksInnen)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.AbwehrInnen)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.AbwehrrechtsInnen)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.AbwehrAufenLinks).ToList();
                    break;
                case Mannschaftsteil.Mittelfeld:
                    usedFussballspieler = usedFussballspieler.OrderBy(x => x.Entity.Position == Fussballspielerposition.DefensiveMittelfeldLinksInnen)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.DefensiveMittelfeldInnen)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.DefensiveMittelfeldRechtsInnen)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.MittelfeldAufenLinks)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.MittelfeldAufenRechts).ToList();
                    break;
                case Mannschaftsteil.Sturm:
                    usedFussballspieler = usedFussballspieler.OrderBy(x => x.Entity.Position == Fussballspielerposition.OffensisveMittelfeldInnen)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.Sturm1)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.Sturm2)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.Sturm3)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.Mittelstuermer).ToList();
                    break;
            }
            
            if (usedFussballspieler.Count <= 0)
            {
                return;
            }

            var instance = Instantiate(FussballspielerKategoriePrefab);
            instance.transform.SetParent(KategorieParent, false);
            instance.transform.localPosition = new Vector3(instance.transform.localPosition.x, instance.transform.localPosition.y, 0f);
            instance.GetComponent<MyTeamUiKaderKategorie>().Init(mannschaftsteil);

            foreach (var x in usedFussballspieler)
            {
                var fussballspielerCard = Instantiate(FussballspielerCardPrefab);
                fussballspielerCard.transform.SetParent(instance.transform, false);
                fussballspielerCard.transform.localPosition = new Vector3(fussballspielerCard.transform.localPosition.x, fussballspielerCard.transform.localPosition.y, 0f);

                fussballspielerCard.GetComponentInChildren<Generic.FussballspielerCard.FussballspielerCardView>().Init(x);
                fussballspielerCard.GetComponentInChildren<DragController>().enabled = false;
                fussballspielerCard.GetComponentInChildren<Generic.FlyUpView>().Init(string.Empty);
            }
        }
    }
}
