/*
 * Data holder read by the main UI: currency amounts, a name, league, Weltpokal and special-offer
 * wrappers, a league reward flag and a building list, with no logic of its own.
 */
using System;
using System.Collections.Generic;

using Evmefen.Shared.Entities;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class MainUiModel
	{
		public Int32 Cash;
		public Int32 Coins;
		public String Name;
		public LigaWrapper LigaWrapper;
		public WeltpokalUserWrapper WeltpokalWrapper;
		public SpecialOfferWrapper SpecialOfferWrapper;

		public Boolean HasLigaBelohnung;

        public List<Gebaeude> NextLevelGebaeudeNewGebaeude;
	}
}
