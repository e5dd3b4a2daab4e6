/*
 * Keeps a list of results against Weltpokal opponents and adds up their points. AddEntry copies
 * the goals and report id of a Spielbericht into a new entry, ClearHistory empties the list, and
 * GetCompleteAmountOfPunkte sums what each entry's GetPunkte returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal.Matchmaking
{
    /// <summary>
    /// The games that the user played in the current Weltpokal Stufe.
    /// </summary>
    [Serializable]
    [DataContract]
    public class WeltpokalHistory
    {
        public WeltpokalHistory()
        {
            Entries = new List<WeltpokalHistoryEntry>();
        }

        [DataMember]
        public List<WeltpokalHistoryEntry> Entries { get; set; }

        public void AddEntry(Spielbericht bericht, int bucketIndex, int stufeId, Guid gegenspielerGuid)
        {
            Entries.Add(new WeltpokalHistoryEntry
            {
                HeimTore = bericht.HeimTore,
                AuswaertsTore = bericht.AuswaertsTore,
                GegenspielerGuid = gegenspielerGuid,
                SpielberichtId = bericht.Id,
                BucketIndex = bucketIndex,
                GegenspielerName = bericht.AuswaertsTeamName
            });
        }

        public void ClearHistory()
        {
            Entries.Clear();
        }

        public int GetCompleteAmountOfPunkte()
        {
            // On an empty list the sum is 0.
            return Entries.Sum(x => x.GetPunkte());
        }
    }
}
