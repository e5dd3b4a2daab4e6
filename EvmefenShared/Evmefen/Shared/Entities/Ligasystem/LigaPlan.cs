/*
 * Builds a double round-robin league schedule. The constructor turns a team count into one pairing
 * per round by rotating an index list, and each pairing stores that order and its reverse.
 * GenerateSpieltage maps the indices onto a team list and emits two match days per round: the
 * first leg, then the return leg with home and away swapped. The pairings are the only serialized
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    public class LigaPaarung
    {
        public int[] PaarungA { get; set; }

        public int[] PaarungB { get; set; }

        /// <summary>
        /// Counts teams in the round, not games; n teams give n / 2 games per leg.
        /// </summary>
        public int MatchesCount
        {
            get { return PaarungA.Length; }
        }
    }

    [Serializable]
    [DataContract]
    public class LigaPlan
    {
        /// <summary>
        /// Eine Paarung für jeden Spieltag.
        /// </summary>
        [DataMember] private LigaPaarung[] ligaPaarungen;

        public LigaPlan(int countTeams)
        {
            if (countTeams == 0)
                return;

            ligaPaarungen = EnsurePaarungen(TeamCountToInts(countTeams));
        }

        /// <summary>
        /// The team list is indexed by the positions fixed in the constructor, so it needs at least
        /// that many teams. Any extra teams get no games.
        /// </summary>
        public List<LigaSpieltag> GenerateSpieltage(List<LigaTeam> teams)
        {
            if (teams.Count == 0)
                return new List<LigaSpieltag>();

            return CreateSpieltageBy(ligaPaarungen, teams);
        }

        private LigaPaarung[] EnsurePaarungen(List<int> teamsIndices)
        {
            // An even count needs n - 1 rounds and an odd count needs n. For 4 teams the rounds
            // [0,1,2,3], [0,3,1,2] and [0,2,3,1] give the pairs 0-3 1-2, 0-2 3-1 and 0-1 2-3.
            int paarungsCount = teamsIndices.Count % 2 == 0 ? teamsIndices.Count - 1 : teamsIndices.Count;
            var paarungen = new LigaPaarung[paarungsCount];

            for (var i = 0; i < paarungsCount; i++)
            {
                var paarung = new LigaPaarung();
                paarung.PaarungA = teamsIndices.ToArray();

                int[] teamsIndicesReversed = teamsIndices.ToArray();
                Array.Reverse(teamsIndicesReversed);
                paarung.PaarungB = teamsIndicesReversed;

                paarungen[i] = paarung;
                // An even count keeps index 0 fixed and rotates the rest; an odd count rotates the
                // whole list.
                ShiftLeftFrom(teamsIndices, teamsIndices.Count % 2 == 0 ? 1 : 0);
            }

            return paarungen;
        }

        private List<LigaSpieltag> CreateSpieltageBy(LigaPaarung[] paarungen, List<LigaTeam> teams)
        {
            var result = new List<LigaSpieltag>();

            int days = 0;
            for (int k = 0; k < paarungen.Length; k++)
            {
                LigaPaarung paarung = paarungen[k];
                var spieltag = new LigaSpieltag();
                var spieltagR = new LigaSpieltag();

                // A[i] is paired with B[i], which is A[n - 1 - i]. With an odd count the middle
                // index is never reached, so that team sits out.
                int matchsPerDay = paarung.MatchesCount / 2;

                spieltag.Spiele = new List<LigaSpiel>();
                spieltagR.Spiele = new List<LigaSpiel>();

                // Tags run 0, 1, 2 and so on, so each round's return leg falls on the day right
                // after its first leg.
                spieltag.Tag = days++;
                spieltagR.Tag = days++;

                for (int i = 0; i < paarung.MatchesCount; i++)
                {
                    var liga = new LigaSpiel();
                    liga.Id = Guid.NewGuid();

                    if (i < matchsPerDay)
                    {
                        int heimIndex = paarung.PaarungA[i];
                        int gastIndex = paarung.PaarungB[i];

                        liga.Heim = teams[heimIndex].TeamId;
                        liga.Auswaerts = teams[gastIndex].TeamId;

                        spieltag.Spiele.Add(liga);
                    }
                    else if (i < 2 * matchsPerDay)
                    {
                        // Walks the same pairs from the other end. For n = 4, i = 2 and 3 give idx
                        // 3 and 2, so home A[3] meets away A[0], the reverse of the first leg's
                        // 0-3.
                        int idx = paarung.MatchesCount - 1 - (i - matchsPerDay);
                        int heimIndex = paarung.PaarungA[idx];
                        int gastIndex = paarung.PaarungB[idx];

                        liga.Heim = teams[heimIndex].TeamId;
                        liga.Auswaerts = teams[gastIndex].TeamId;

                        spieltagR.Spiele.Add(liga);
                    }
                }

                result.Add(spieltag);
                result.Add(spieltagR);
            }

            return result;
        }

        private List<int> TeamCountToInts(int teamCount)
        {
            var teams = new List<int>();

            for (int i = 0; i < teamCount; i++)
            {
                teams.Add(i);
            }

            return teams;
        }

        /// <summary>
        /// Rotates the elements from startIndex to the end one place right, with the last element
        /// moving to startIndex. [0,1,2,3] with startIndex 1 becomes [0,3,1,2]. The recursion
        /// reaches the end first and copies on the way back, so each element is read before it is
        /// overwritten.
        /// </summary>
        private void ShiftLeftFrom(List<int> teams, int startIndex = 1, int index = 0)
        {
            if (index >= teams.Count) return;

            if (startIndex == index)
            {
                int aux = teams[teams.Count - 1];
                ShiftLeftFrom(teams, startIndex, (index + 1));
                teams[startIndex] = aux;
            }
            else
            {
                if (index < (teams.Count - 1))
                {
                    ShiftLeftFrom(teams, startIndex, (index + 1));
                }

                teams[index] = teams[(index - 1) < 0 ? 0 : index - 1];
            }
        }
    }
}
