/*
 * Combines a lootbox's saved state with its definition to answer charge, cooldown, claim and
 * opening-condition questions for the UI. Time-dependent answers pass the current time from the
 * IoC-resolved ITime to the state entity's own methods, so repeated calls can differ. The second
 * constructor adds the gained and collected opening-condition counts and the owning building
 * wrapper; with only the first constructor those counts stay zero and the building id properties
 * return an empty string and 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Assets.Evmefen.Framework.Platform;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class LootboxStateWrapper : EntityWrapper<LootboxState>
	{
		/// <summary>
		/// Stays null unless the five-argument constructor is used, which is why both building id
		/// properties check it.
		/// </summary>
		private GebaeudeWrapper gebaeudeWrapper;

		public LootboxStateWrapper(LootboxState lootboxState, Lootbox lootbox)
		{
			this.Entity = lootboxState;
			this.Lootbox = lootbox;
			this.LootboxBedingung = lootbox.OeffnungsBedingung;
		}

		public LootboxStateWrapper(LootboxState lootboxState, Lootbox lootbox, Int32 gainedOeffnungsbedinungen, Int32 collectedOeffnungsbedingungen, GebaeudeWrapper wrapper) : this(lootboxState, lootbox)
		{
			// A negative gained count is clamped to zero; the collected count is stored as given.
			GainedOeffnungsbedinugen = Mathf.Max(gainedOeffnungsbedinungen, 0);
			CollectedOeffnungsbedingungen = collectedOeffnungsbedingungen;
			gebaeudeWrapper = wrapper;
		}

		public Int32 CollectedOeffnungsbedingungen{ set; get; }

		public LootboxBedingung LootboxBedingung{ set; get; }

		public Lootbox Lootbox{ set;get; }

		public Int32 GainedOeffnungsbedinugen{ set; get; }

		public Boolean HasFilledAllAufladungen
		{
			get
			{
				return this.GetOeffnungsBedingungMissing() <= 0;
			}
		}

		public String LootboxGebaeudeUniqueId
		{
			get
			{
				if (this.gebaeudeWrapper == null)
				{
					return String.Empty;
				}

				return this.gebaeudeWrapper.UniqueId;
			}
		}

		public Int64 LootboxGebaeudeInstanceId
		{
			get
			{
				if (this.gebaeudeWrapper == null)
				{
					return 0;
				}

				return this.gebaeudeWrapper.GebaeudeInstanceId;
			}
		}

		public LootboxgebaeudeState LootboxState{ set; get; }

		/// <summary>
		/// Gets the time until lootbox is available.
		/// </summary>
		/// <returns>The time until lootbox is available.</returns>
		public TimeSpan GetTimeUntilLootboxIsAvailable()
		{
			Int32 aufladungen = this.GetAufladungen();
			Int32 maxAufladungen = this.GetMaxAufladungen();

			// With 3 of 5 charges, two are missing: the result is the time to the next charge plus
			// one full Timer period.
			if (aufladungen < maxAufladungen)
			{
				Int32 aufladungenRemaining = maxAufladungen - aufladungen;

				TimeSpan remainingCooldownTime = this.GetTimeToNextAufladung();

				// The post-decrement test runs the body one time fewer than the missing count,
				// because the first missing charge is already covered by GetTimeToNextAufladung;
				// with 2 missing it adds Timer once.
				while (aufladungenRemaining-- > 1)
				{
					remainingCooldownTime += this.Lootbox.Timer.ToTimeSpan();
				}

				return remainingCooldownTime;
			}

			// When charges are full or above the maximum there is nothing to wait for.
			return TimeSpan.Zero;
		}

		/// <summary>
		/// Returns the aufladungen
		/// </summary>
		/// <returns>Int32</returns>
		public Int32 GetAufladungen()
		{
			return this.Entity.GetAufladungen(this.Lootbox, IoC.Get<ITime>().GetNow());
		}

		/// <summary>
		/// Gets the max aufladungen.
		/// </summary>
		/// <returns>The max aufladungen.</returns>
		public Int32 GetMaxAufladungen()
		{
			return this.Lootbox.Aufladungen;
		}

		/// <summary>
		/// Returnst of lootbox is claimable
		/// </summary>
		/// <returns>Boolean</returns>
		public Boolean CanClaimLootbox()
		{
			return this.Entity.CanClaim(this.Lootbox, IoC.Get<ITime>().GetNow());
		}

		/// <summary>
		/// Gets the oeffnungs bedingung requried.
		/// </summary>
		/// <returns>The oeffnungs bedingung requried.</returns>
		public Int32 GetOeffnungsBedingungRequired()
		{
			return this.Lootbox.OeffnungsBedingungAnzahl;
		}

		/// <summary>
		/// Anzahl von oeffnungsbedingung currently gathered
		/// </summary>
		/// <returns>Int32</returns>
		public Int32 GetOeffnungsBedingungAnzahl()
		{
			return this.Entity.OeffnungsBedingungAnzahl;
		}

		/// <summary>
		/// Gets the oeffnungs bedingung missing.
		/// </summary>
		/// <returns>The oeffnungs bedingung missing.</returns>
		public Int32 GetOeffnungsBedingungMissing()
		{
			// Required minus gathered; this drops to zero or below once enough are gathered, e.g.
			// 5 required and 7 gathered give -2, which HasFilledAllAufladungen counts as filled.
			return this.GetOeffnungsBedingungRequired() - this.GetOeffnungsBedingungAnzahl();
		}

		/// <summary>
		/// Returns the time to next aufladung
		/// </summary>
		/// <returns>TimeSpan</returns>
		public TimeSpan GetTimeToNextAufladung()
		{
			return this.Entity.GetTimeToNextAufladung(this.Lootbox, IoC.Get<ITime>().GetNow());
		}

		/// <summary>
		/// Gets the is oeffnung slot filled.
		/// </summary>
		/// <returns>The is oeffnung slot filled.</returns>
		public Boolean IsOeffnungSlotFilled(Int32 slotId)
		{
			// Slot ids are zero-based, so a remaining count of 2 marks slots 0 and 1 as filled and
			// any slot when the count is zero or negative as empty.
			Int32 collected = this.GetRestAufladungen();

			return slotId < collected;
		}

		public Boolean IsOnCooldown()
		{
			return this.Entity.IsOnCooldown(this.Lootbox, IoC.Get<ITime>().GetNow());
		}

        public Int32 GetRestAufladungen()
		{
			// Collected minus gained; becomes negative when more were gained than collected.
			return this.CollectedOeffnungsbedingungen - this.GainedOeffnungsbedinugen;
		}

		public Dictionary<Raritaetsstufe, Int32> GetCardAmounts(Int32 buildingLevel)
		{
			Dictionary<Raritaetsstufe, Int32> itemAmounts = new Dictionary<Raritaetsstufe, Int32>();
			// Level 0 or a level past the configured stages yields zero for every rarity instead
			// of an index error.
			if(buildingLevel == 0 || this.Lootbox.ItemListenReferenz.Stufen.Count < buildingLevel)
			{
				foreach(Raritaetsstufe stufe in Enum.GetValues(typeof(Raritaetsstufe)))
				{
					itemAmounts[stufe] = 0;
				}
				return itemAmounts;
			}

			// Building levels are one-based while Stufen is zero-based, so level 1 reads
			// Stufen[0].
			LootboxStufe currentLootboxStufe = this.Lootbox.ItemListenReferenz.Stufen[buildingLevel - 1];

			foreach(Raritaetsstufe stufe in Enum.GetValues(typeof(Raritaetsstufe)))
			{
				// Each rarity sums AnzahlAuschuettungen over its entries, and rarities missing
				// from the stage still get 0, so the result has a key for every Raritaetsstufe
				// value.
				if(currentLootboxStufe.RaritaetsEntries.ContainsKey(stufe))
				{
					itemAmounts[stufe] = currentLootboxStufe.RaritaetsEntries[stufe].Sum(x => x.AnzahlAuschuettungen);
				}
				else
				{
					itemAmounts[stufe] = 0;
				}
			}
			return itemAmounts;
		}
	}
}
