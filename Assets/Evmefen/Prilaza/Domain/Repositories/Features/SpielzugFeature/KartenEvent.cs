/*
 * Records which player got a card in a phase and whether the card was red. Both are derived from
 * the card type: defender types pick the defender and attacker types pick the attacker.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	public class KartenEvent
	{
		public KartenEvent(SpielberichtFussballspielerWrapper angreifer, SpielberichtFussballspielerWrapper verteidiger, KartenTyp kartenTyp)
		{
			switch (kartenTyp)
			{
				case KartenTyp.VerteidigerGelbeKarte :
					IsAngreifer = false;
					IsRoteKarte = false;
					Fussballspieler = verteidiger;
					break;

				case KartenTyp.VerteidigerRoteKarte :
					IsAngreifer = false;
					IsRoteKarte = true;
					Fussballspieler = verteidiger;
					break;

				case KartenTyp.AngreiferGelbeKarte :
					IsAngreifer = true;
					IsRoteKarte = false;
					Fussballspieler = angreifer;
					break;

				case KartenTyp.AngreiferRoteKarte :
					IsAngreifer = true;
					IsRoteKarte = true;
					Fussballspieler = angreifer;
					break;

				// Any other value, KeineKarte included, throws. GetKartenEvent returns null for
				// KeineKarte before this constructor is reached.
				default :
					throw new ArgumentException(string.Format("The state {0} is not valid for this event", kartenTyp));
			}
		}

		public SpielberichtFussballspielerWrapper Fussballspieler { get; private set; }

		public bool IsRoteKarte { get; private set; }

		public bool IsAngreifer { get; private set; }
	}
}
