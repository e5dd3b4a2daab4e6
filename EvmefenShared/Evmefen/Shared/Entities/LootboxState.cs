/*
 * Tracks one player's progress on a lootbox as a cooldown start time and a count toward the
 * opening condition. Charges are not stored: they come from the time since CooldownStarted divided
 * by the lootbox timer, capped at the box's Aufladungen, and a timer of zero or less means always
 * full. CanClaim, IsOnCooldown and GetTimeToNextAufladung all read that derived count. Claim uses
 * up one charge by moving CooldownStarted, and the other methods set the state directly.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class LootboxState
    {
        public LootboxState()
        {
            // With MinValue as the start, the elapsed time is huge, so a new state has all its
            // charges.
            this.CooldownStarted = DateTime.MinValue;
            this.OeffnungsBedingungAnzahl = 0;
        }

        [DataMember]
        public DateTime CooldownStarted { get; set; }

        [DataMember]
        public int OeffnungsBedingungAnzahl { get; set; }

        #region public

        public bool IsOnCooldown(Lootbox lootbox, DateTime utcNow)
        {
            // A timer of zero or less means there is never a cooldown.
            if (lootbox.Timer.ToTimeSpan().Ticks <= 0)
                return false;

            return this.GetAufladungen(lootbox, utcNow) <= 0;
        }

        public int GetAufladungen(Lootbox lootbox, DateTime utcNow)
        {
            if (lootbox.Timer.ToTimeSpan().Ticks <= 0)
                return lootbox.Aufladungen;

            var cooldownDauer = utcNow - this.CooldownStarted;
            var timeForTicket = lootbox.Timer.ToTimeSpan();

            // Example: with a 1 hour timer and 2.5 hours since CooldownStarted, floor gives 2
            // charges before the cap. A start in the future gives a negative quotient, which is
            // clamped to 0.
            var aufladungen = (int)Math.Floor((double)cooldownDauer.Ticks / timeForTicket.Ticks);
            aufladungen = Math.Max(0, aufladungen);
            return Math.Min(lootbox.Aufladungen, aufladungen);
        }

        public TimeSpan GetTimeToNextAufladung(Lootbox lootbox, DateTime utcNow)
        {
            int aufladungen = this.GetAufladungen(lootbox, utcNow);
            // Zero when full or when the start lies in the future; a non-positive timer also lands
            // here because GetAufladungen reports full, so the modulo below never divides by zero
            // ticks.
            if (aufladungen >= lootbox.Aufladungen || utcNow < this.CooldownStarted)
                return TimeSpan.Zero;

            var timeForTicket = lootbox.Timer.ToTimeSpan();
            var cooldownDauer = utcNow - this.CooldownStarted;
            // Example: with a 60 minute timer and 150 minutes elapsed, 150 mod 60 is 30, so 30
            // minutes remain.
            return timeForTicket - new TimeSpan(cooldownDauer.Ticks % timeForTicket.Ticks);
        }

        /// <summary>
        /// Es kann nur Abgeholt werden wenn entweder die Öffnungsbedingung erfüllt ist und etwas an Aufladung übrig ist 
        /// oder die OeffnungsBedingung == Keine und aber noch eine Aufladung übrig ist.
        /// </summary>
        public bool CanClaim(Lootbox lootbox, DateTime utc)
        {
            var aufladungen = this.GetAufladungen(lootbox, utc);

            if (aufladungen <= 0)
                return false;

            if (lootbox.OeffnungsBedingung == LootboxBedingung.Keine)
                return true;

            // IncreaseOeffnungsBedinungen caps progress at the required count, so through that
            // path the condition is met only on equality.
            return this.OeffnungsBedingungAnzahl >= lootbox.OeffnungsBedingungAnzahl;
        }

        public void Claim(Lootbox lootbox, DateTime utcNow)
        {
            var timeToNextAufladung = this.GetTimeToNextAufladung(lootbox, utcNow);

            // When full, or when the start is in the future, the start is reset so exactly
            // Aufladungen-1 charges remain; with 3 charges and a 1 hour timer the start becomes
            // now minus 2 hours.
            if (timeToNextAufladung == TimeSpan.Zero)
            {
                this.CooldownStarted = utcNow - new TimeSpan(lootbox.Timer.ToTimeSpan().Ticks * (lootbox.Aufladungen - 1));
            }
            else
            {
                // Otherwise, moving the start forward by one timer period removes one charge and
                // keeps the partial progress toward the next.
                this.CooldownStarted += lootbox.Timer.ToTimeSpan();
            }
            // Claiming always resets the condition progress to zero.
            this.OeffnungsBedingungAnzahl = 0;
        }

        public void SetClaimable(Lootbox lootbox)
        {
            // Sets full charges and a met condition in one step.
            this.CooldownStarted = DateTime.MinValue;
            this.OeffnungsBedingungAnzahl = lootbox.OeffnungsBedingungAnzahl;
        }

        public void IncreaseOeffnungsBedinungen(Lootbox lootbox, int anzahl)
        {
            this.OeffnungsBedingungAnzahl += anzahl;
            // Progress above the required count is not kept.
            if (this.OeffnungsBedingungAnzahl > lootbox.OeffnungsBedingungAnzahl)
            {
                this.OeffnungsBedingungAnzahl = lootbox.OeffnungsBedingungAnzahl;
            }
        }

        public void SetCooldown(TimeSpan elapsedTime, DateTime utcNow)
        {
            // Backdates the start so that exactly elapsedTime has passed at utcNow.
            this.CooldownStarted = utcNow - elapsedTime;
        }

        public void SetOeffnungsBedinungen(int oeffnungsBedingungAnzahl)
        {
            // Unlike IncreaseOeffnungsBedinungen, this setter applies no cap.
            this.OeffnungsBedingungAnzahl = oeffnungsBedingungAnzahl;
        }
        #endregion
    }
}
