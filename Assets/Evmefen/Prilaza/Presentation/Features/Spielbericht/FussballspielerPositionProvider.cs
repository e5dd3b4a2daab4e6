/*
 * Finds the RectTransform of each player slot for the home and away teams. Awake collects every
 * FussballspielerPositionSlot among the children, including this object, and sorts each into a
 * home or away list by its team. Lookups then select a list by team and search it by position. The
 * lists are filled only in Awake, so lookups before Awake find null lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Prilaza.Presentation.Generic.Spielzugformation;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht
{
    public class FussballspielerPositionProvider : MonoBehaviour
    {
        /// <summary>
        /// Slots whose team is Heim; every other slot goes into the away list.
        /// </summary>
        List<FussballspielerPositionSlot> heimFussballspieler;
        List<FussballspielerPositionSlot> auswaertsFussballspieler;

        /// <summary>
        /// Gets the RectTransform for the specified position in the specified team.
        /// </summary>
        /// <param name="team"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public RectTransform GetTransform(Fussballteam team, Fussballspielerposition position)
        {
            // Any team value other than Heim selects the away list.
            List<FussballspielerPositionSlot> fussballspieler = team == Fussballteam.Heim ? heimFussballspieler : auswaertsFussballspieler;

            foreach (FussballspielerPositionSlot fussballspielerPositionSlot in fussballspieler)
            {
                // The first slot with a matching position wins; later duplicates are ignored.
                if (fussballspielerPositionSlot.SpielerPosition == position)
                    return fussballspielerPositionSlot.transform as RectTransform;
            }

            // A position with no slot logs an error and returns null, so callers must handle null.
            Debug.LogError("No player is set to position: " + position);
            return null;
        }

        /// <summary>
        /// Retrieves all transforms in the specified team.
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public Dictionary<Fussballspielerposition, RectTransform> GetAllTransforms(Fussballteam team)
        {
            // Returns a new dictionary on each call; a team with no slots gives an empty one.
            List<FussballspielerPositionSlot> fussballspieler = team == Fussballteam.Heim ? heimFussballspieler : auswaertsFussballspieler;
            Dictionary<Fussballspielerposition, RectTransform> toReturn = new Dictionary<Fussballspielerposition, RectTransform>();

            foreach (FussballspielerPositionSlot fussballspielerPositionSlot in fussballspieler)
            {
                // The indexer overwrites, so if two slots share a position the later slot in child
                // order is kept.
                toReturn[fussballspielerPositionSlot.SpielerPosition] = fussballspielerPositionSlot.transform as RectTransform;
            }
            return toReturn;
        }

        void Awake()
        {
            // GetComponentsInChildren also checks this object itself, and by default it skips
            // inactive children.
            var playerSlots = transform.GetComponentsInChildren<FussballspielerPositionSlot>();
            heimFussballspieler = new List<FussballspielerPositionSlot>();
            auswaertsFussballspieler = new List<FussballspielerPositionSlot>();

            foreach (var playerSlot in playerSlots)
            {
                if (playerSlot.Team==Fussballteam.Heim)
                    heimFussballspieler.Add(playerSlot);
                else
                    auswaertsFussballspieler.Add(playerSlot);
            }
        }
    }
}
