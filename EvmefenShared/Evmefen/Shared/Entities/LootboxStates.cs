/*
 * Keeps one LootboxState per building instance id and forwards lootbox queries and changes to that
 * state. Each wrapper first checks that the id is present. If it is not, the wrapper returns a
 * neutral result (TimeSpan.Zero, -1, false or null) or does nothing. AddLootboxState must run for
 * an instance before the other calls have any effect on it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class LootboxStates
    {
        public LootboxStates()
        {
            States = new Dictionary<long, LootboxState>();
        }

        /// <summary>
        ///     Key: Gebaeude Instance Id, Value: LootboxState
        /// </summary>
        [DataMember]
        public Dictionary<long, LootboxState> States { get; set; }

        /// <summary>
        /// CooldownStarted is set one full Timer length before utcNow; for example, a 4-hour timer
        /// added at 12:00 records 08:00. Adding the same id twice throws, because Dictionary.Add
        /// rejects duplicate keys.
        /// </summary>
        public void AddLootboxState(long gebaeudeInstanceId, Lootbox lootbox, DateTime utcNow)
        {
            var state = new LootboxState();
            state.CooldownStarted = utcNow - lootbox.Timer.ToTimeSpan();
            state.OeffnungsBedingungAnzahl = 0;
            States.Add(gebaeudeInstanceId, state);
        }

        public TimeSpan GetTimeToNextAufladung(long gebaeudeInstanceId, Lootbox lootbox, DateTime utcNow)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return TimeSpan.Zero;

            return States[gebaeudeInstanceId].GetTimeToNextAufladung(lootbox, utcNow);
        }

        /// <summary>
        /// A return value of -1 marks an instance that has no stored state.
        /// </summary>
        public int GetAufladungen(long gebaeudeInstanceId, Lootbox lootbox, DateTime utcNow)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return -1;

            return States[gebaeudeInstanceId].GetAufladungen(lootbox, utcNow);
        }

        /// <summary>
        /// An unknown instance counts as not on cooldown, yet CanClaim returns false for it. For
        /// missing ids, the two answers are therefore not opposites.
        /// </summary>
        public bool IsLootboxOnCooldown(long gebaeudeInstanceId, Lootbox lootbox, DateTime utcNow)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return false;

            return States[gebaeudeInstanceId].IsOnCooldown(lootbox, utcNow);
        }

        public void Claim(long gebaeudeInstanceId, Lootbox lootbox, DateTime utcNow)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return;

            States[gebaeudeInstanceId].Claim(lootbox, utcNow);
        }

        public bool CanClaim(long gebaeudeInstanceId, Lootbox lootbox, DateTime utcNow)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return false;

            return States[gebaeudeInstanceId].CanClaim(lootbox, utcNow);
        }

        public void SetClaimable(long gebaeudeInstanceId, Lootbox lootbox)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return;

            States[gebaeudeInstanceId].SetClaimable(lootbox);
        }

        public void IncreaseOeffnungsBedinungen(long gebaeudeInstanceId, Lootbox lootbox, int anzahl)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return;

            States[gebaeudeInstanceId].IncreaseOeffnungsBedinungen(lootbox, anzahl);
        }

        /// <summary>
        /// Unlike the void mutators, this method and SetOeffnungsBedinungen return whether the
        /// instance existed.
        /// </summary>
        public bool SetCooldown(long gebInstanceId, TimeSpan elapsedTime, DateTime utcNow)
        {
            if (!States.ContainsKey(gebInstanceId))
                return false;

            States[gebInstanceId].SetCooldown(elapsedTime, utcNow);
            return true;
        }

        public bool SetOeffnungsBedinungen(long gebaeudeInstanceId, int oeffnungsBedingungAnzahl)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return false;

            States[gebaeudeInstanceId].SetOeffnungsBedinungen(oeffnungsBedingungAnzahl);
            return true;
        }

        /// <summary>
        /// Returns the stored state object itself, so changes made to it show up in this
        /// collection. Unknown ids return null.
        /// </summary>
        public LootboxState GetState(long gebaeudeInstanceId)
        {
            if (!States.ContainsKey(gebaeudeInstanceId))
                return null;

            return States[gebaeudeInstanceId];
        }

        /// <summary>
        /// Reads the count directly from the stored state and returns -1 for an unknown instance.
        /// </summary>
        public int GetOeffnungsBedinungen(long gebaudeInstanceId)
        {
            if (!States.ContainsKey(gebaudeInstanceId))
                return -1;

            return States[gebaudeInstanceId].OeffnungsBedingungAnzahl;
        }
    }
}
