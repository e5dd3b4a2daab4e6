/*
 * Holds the full report of one match: both teams' match plans and players, goals, the event list,
 * stoppage times, state, and per-player statistics keyed by player Guid. IsHeimWin and IsDraw
 * compare goals from the home side, so an away win is the case where both are false.
 * GetSpielminuteType places an event's minute in one of four consecutive windows: regular time,
 * stoppage time, extra time, then extra-time stoppage.
 */
using System;
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [System.Runtime.Serialization.DataContract]
    public class Spielbericht
    {
        [System.Runtime.Serialization.DataMember] public Matchplan HeimMatchplan { get; set; }
        [System.Runtime.Serialization.DataMember] public MatchplanEntities HeimMatchplanEntities { get; set; }
        [System.Runtime.Serialization.DataMember] public Matchplan AuswaertsMatchplan { get; set; }
        [System.Runtime.Serialization.DataMember] public MatchplanEntities AuswaertsMatchplanEntities { get; set; }
        [System.Runtime.Serialization.DataMember] public int AuswaertsGewonneneFreundschaftsspiele { get; set; }
        [System.Runtime.Serialization.DataMember] public int AuswaertsTore { get; set; }
        [System.Runtime.Serialization.DataMember] public List<SpielzugEvent> Events { get; set; }
        [System.Runtime.Serialization.DataMember] public int HeimTore { get; set; }
        [System.Runtime.Serialization.DataMember] public Guid Id { get; set; }
        [System.Runtime.Serialization.DataMember] public int Nachspielzeit { get; set; }
        [System.Runtime.Serialization.DataMember] public MatchState State { get; set; }
        [System.Runtime.Serialization.DataMember] public int VerlaengerungNachspielzeit { get; set; }
        [System.Runtime.Serialization.DataMember] public List<SpielberichtFussballspieler> AuswaertsTeam { get; set; }
        [System.Runtime.Serialization.DataMember] public List<SpielberichtFussballspieler> HeimTeam { get; set; }
        [System.Runtime.Serialization.DataMember] public string AuswaertsTeamName { get; set; }
        [System.Runtime.Serialization.DataMember] public string HeimTeamName { get; set; }
        [System.Runtime.Serialization.DataMember] public bool IsBelohnungAbgeholt { get; set; }
        [System.Runtime.Serialization.DataMember] public int Zuschauereinnahmen { get; set; }
        [System.Runtime.Serialization.DataMember] public int EarnedTeamXp { get; set; }
        [System.Runtime.Serialization.DataMember] public Dictionary<Guid, SpielberichtFussballspielerStatistik> Statistic { get; set; }


        public bool IsHeimWin => HeimTore > AuswaertsTore;
        public bool IsDraw => HeimTore == AuswaertsTore;

        /// <summary>
        /// Minutes keep counting past regular time. With regular time 90, Nachspielzeit 3, extra
        /// time 30 and VerlaengerungNachspielzeit 2: minute 91 is Nachspielzeit, 93 is
        /// Verlaengerung and 123 is VerlaengerungNachspielzeit. Any minute before 90, or from 125
        /// on, falls through to Regulaere.
        /// </summary>
        public SpielminuteType GetSpielminuteType(SpielzugEvent ev, int regulaereSpielzeit, int verlaengerungSpielzeit)
        {
            if (IsNachspielzeit(ev, regulaereSpielzeit))
            {
                return SpielminuteType.Nachspielzeit;
            }
            if (IsVerlaengerung(ev, regulaereSpielzeit, verlaengerungSpielzeit))
            {
                return SpielminuteType.Verlaengerung;
            }
            if (IsVerlaengerungNachspielzeit(ev, regulaereSpielzeit, verlaengerungSpielzeit))
            {
                return SpielminuteType.VerlaengerungNachspielzeit;
            }

            return SpielminuteType.Regulaere;
        }

        /// <summary>
        /// True for minutes from regulaereSpielzeit up to, but not including, regulaereSpielzeit
        /// plus Nachspielzeit; with Nachspielzeit 0 this window is empty.
        /// </summary>
        private bool IsNachspielzeit(SpielzugEvent ev, int regulaereSpielzeit)
        {
            var minute = ev.Spielminute - regulaereSpielzeit;
            return minute >= 0 && minute < Nachspielzeit;
        }

        /// <summary>
        /// Extra time begins right after stoppage time, so any change to Nachspielzeit shifts this
        /// window.
        /// </summary>
        private bool IsVerlaengerung(SpielzugEvent ev, int regulaereSpielzeit, int verlaengerungSpielzeit)
        {
            var minute = ev.Spielminute - regulaereSpielzeit - Nachspielzeit;
            return minute >= 0 && minute < verlaengerungSpielzeit;
        }

        /// <summary>
        /// This is the last window, starting after extra time, and its length is
        /// VerlaengerungNachspielzeit.
        /// </summary>
        private bool IsVerlaengerungNachspielzeit(SpielzugEvent ev, int regulaereSpielzeit, int verlaengerungSpielzeit)
        {
            var minute = ev.Spielminute - regulaereSpielzeit - Nachspielzeit - verlaengerungSpielzeit;
            return minute >= 0 && minute < VerlaengerungNachspielzeit;
        }
    }
}
