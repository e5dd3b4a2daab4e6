/*
 * Builds one marker on the match timeline from a SpielzugEvent. It chooses a prefab and
 * instantiates it as a child, or destroys its own game object when no prefab fits. The Spielzug
 * value, minus one, picks a slot in each prefab array. Goals take the matching TorPrefabs entry.
 * Card events go through GetKarteToInstantiate, which reads only the card type of the last phase.
 */
using System.Linq;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Game.Spielbericht
{
    public class ZeitleisteSpielzugEvent : MonoBehaviour
    {
        public Transform[] RoteKartePrefabs;
        public Transform[] GelbeKartePrefabs;
        public Transform[] TorPrefabs;
        public Transform[] KeinTorPrefabs;

        public void Init(SpielzugEvent spielzugEvent)
        {
            if (spielzugEvent == null)
            {
                this.LogError("Spielzug is null");
                return;
            }

            // An enum value of 1 gives index 0 and a value of 2 gives index 1. A value outside the
            // array length throws on the lookup below.
            var index = (int)spielzugEvent.Spielzug - 1;
            Transform karteToInstantiate = null;

            switch (spielzugEvent.SpielzugEventType)
            {
                case SpielzugEventType.Tor:
                    karteToInstantiate = TorPrefabs[index];
                    break;
                case SpielzugEventType.Karte:
                    // A card event with no phases leaves karteToInstantiate null, so the object
                    // destroys itself below.
                    if (spielzugEvent.Phases.Count > 0)
                    {
                        karteToInstantiate = GetKarteToInstantiate(spielzugEvent, index);
                    }
                    break;
                default:
                    if (spielzugEvent.SpielzugEventType == SpielzugEventType.Karte && spielzugEvent.Phases.Count > 0)
                    {
                        var kartenPhase = spielzugEvent.Phases.FirstOrDefault(x => x.Karte != KartenTyp.KeineKarte);
                        if (kartenPhase != null)
                        {
                            karteToInstantiate = GetKarteToInstantiate(spielzugEvent, index);
                        }
                    }
                    break;
            }

            // Events that produce no marker, such as a KeineKarte phase or a phase-less card,
            // remove their placeholder object.
            if (karteToInstantiate == null)
            {
                Destroy(gameObject);
                return;
            }

            var go = Instantiate(karteToInstantiate.gameObject);
            go.transform.SetParent(transform);

            // SetParent keeps the world position, so zeroing anchoredPosition places the marker on
            // its parent's anchor.
            var rectTransform = go.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(0f, 0f);
        }

        private Transform GetKarteToInstantiate(SpielzugEvent spielzugEvent, int index)
        {
            // Only the final phase decides the card; earlier phases are ignored.
            switch (spielzugEvent.Phases[spielzugEvent.Phases.Count - 1].Karte)
            {
                case KartenTyp.AngreiferGelbeKarte:
                    return GelbeKartePrefabs[index];
                case KartenTyp.VerteidigerGelbeKarte:
                    {
                        // A defender's card is drawn in the other team's slot: index 0 becomes 1,
                        // and any other index becomes 0.
                        var kartIndex = (index == 0) ? 1 : 0;
                        return GelbeKartePrefabs[kartIndex];
                    }
                case KartenTyp.AngreiferRoteKarte:
                    return RoteKartePrefabs[index];
                case KartenTyp.VerteidigerRoteKarte:
                    {
                        var kartIndex = (index == 0) ? 1 : 0;
                        return RoteKartePrefabs[kartIndex];
                    }
                case KartenTyp.KeineKarte:
                default:
                    return null;
            }
        }
    }
}
