/*
 * Marks a player card for its role. Of the GameObjects in MannschaftsteilDict, only the one keyed
 * by the Mannschaftsteil derived from the player's position stays active. The first N ability
 * objects are shown, where N is the number of slots that hold an ability.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.SerializableDictionaries;
using Evmefen.Shared.Enums;
using UnityEngine;
using System.Linq;
using Evmefen.Shared.Extensions;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerBlackoutConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public List<GameObject> FaehigkeitsGoList;
        public FussballspielerMannschaftsteilDictionary MannschaftsteilDict;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            foreach (var mannschaftsteil in MannschaftsteilDict)
            {
                mannschaftsteil.Value.SetActive(fussballspieler.Entity.Position.GetMannschaftsteil() == mannschaftsteil.Key);
            }

            {
                var availableFaehigkeitsCount = fussballspieler.FaehigkeitenSlots.Count(f => f.Faehigkeit != null);
                for (var i = 0; i < FaehigkeitsGoList.Count; i++)
                {
                    // This counts filled slots, not their indices. With 2 filled slots and 3
                    // objects, objects 0 and 1 show and object 2 hides, whichever slots are
                    // filled.
                    FaehigkeitsGoList[i].SetActive(i <= availableFaehigkeitsCount - 1);
                }
            }
        }
    }
}
