using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Evmefen.Framework.Platform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities.Transfermarkt
{
	public class TransfermarktAngeboteWrapper : EntityWrapper<TransfermarktAngebote>
	{
		private readonly TransfermarktGebaeude gebaeude;

		public TransfermarktAngeboteWrapper(TransfermarktAngebote angebote, TransfermarktGebaeude gebaeude)
		{
			this.Entity = angebote;
			this.gebaeude = gebaeude;
		}

		public List<FussballspielerCandidate> FussballspielerCandidates{ set; get; }

		/// <summary>
		/// Die Angebote waren beim Laden noch gültig
		/// </summary>
		public Boolean IsAngeboteValid{ set; get; }

		/// <summary>
		/// Zeit bis der Scout mit neuen Angeboten zurückkommt
		/// </summary>
		public TimeSpan TimeToScoutComeback
		{
			get
			{
				// Negative once ValidUntil has passed; IsValid relies on that sign.
				return this.Entity.ValidUntil - IoC.Get<ITime>().GetNow();
			}
		}

		public Boolean IsValid
		{
			get
			{
				// Exactly at ValidUntil the offers already count as invalid.
				return this.TimeToScoutComeback > TimeSpan.Zero;
			}
		}

		public Boolean CanGetAngeboteForFree
		{
			get
			{
				return this.Entity.CanGetNewAngeboteForFree;
			}
		}

		public Int32 AngeboteCount
		{
			get
			{
				return this.Entity.Angebote.Count;
			}
		}

		public Int32 MaxSlots
		{
			get
			{
				return this.gebaeude.GetMaxAvailableSlots();
			}
		}

		/// <summary>
		/// Gibt die Gebäudestufe zurück, ab der der Slot freigeschaltet ist
		/// </summary>
		/// <param name="slotIndex">Int32</param>
		/// <returns>Int32</returns>
		public Int32 GetSlotUnlockLevel(Int32 slotIndex)
		{
			// Stufen count from 1 and slotIndex from 0, so slot 0 unlocks at the first Stufe with
			// at least one slot.
			for (Int32 stufe = 1; stufe <= this.gebaeude.Stufen.Count; stufe++)
			{
				if (this.gebaeude.GetSlotCountFromGebaeudeStufe(stufe) > slotIndex)
				{
					return stufe;
				}
			}

			// No Stufe reaches this slot; Int32.MaxValue means it never unlocks.
			return Int32.MaxValue;
		}

		/// <summary>
		/// Gibt die Anzahl der Slots zurück, die mit der Aufwertung von der übergebenen Stufe dazukommen
		/// </summary>
		public Int32 GetAmountNewSlots(Int32 gebaeudeStufe)
		{
			// Example: 3 slots at Stufe 2 and 5 at Stufe 3 give 2 new slots for Stufe 2.
			return this.gebaeude.GetSlotCountFromGebaeudeStufe(gebaeudeStufe + 1) - this.gebaeude.GetSlotCountFromGebaeudeStufe(gebaeudeStufe);
		}

		/// <summary>
		/// Gibt zurück, um wie viel die maximale Stärke der Angebote mit der Aufwertung von der übergebenen Stufe steigt
		/// </summary>
		public Int32 GetMaxStaerkeBonusForStufe(Int32 gebaeudeStufe)
		{
			// A missing bonus for the next Stufe counts as 0.
			return this.gebaeude.GetMaxStaerkeBonusForStufe(gebaeudeStufe + 1) ?? 0;
		}

		public Resource GetPriceForCandidate(FussballspielerCandidate candidate)
		{
			TransfermarktAngebot angebot = this.Entity.Angebote.FirstOrDefault(x => x.Fussballspieler.Id == candidate.Id);

			// Null when the candidate is not among the current offers.
			return angebot == null ? null : angebot.Price;
		}
	}
}
