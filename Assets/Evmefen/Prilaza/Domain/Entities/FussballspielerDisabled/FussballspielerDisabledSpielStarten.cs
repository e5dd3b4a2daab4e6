using System;

namespace Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled
{
	/// <summary>
	/// Spieler, die trainieren, gesperrt sind oder nicht genug Frische für das Spiel haben, sind deaktiviert
	/// </summary>
	public class FussballspielerDisabledSpielStarten : IFussballspielerDisabled
	{
		private readonly Int32 frischeKosten;

		public FussballspielerDisabledSpielStarten(Int32 frischeKosten)
		{
			this.frischeKosten = frischeKosten;
		}

		public Boolean IsDisabled(FussballspielerCandidate fussballspielerCandidate)
		{
			// Training and suspension are checked before Frische.
			return fussballspielerCandidate.IsInTraining || fussballspielerCandidate.IsGesperrt || !this.HasEnoughFrische(fussballspielerCandidate);
		}

		public Boolean HasEnoughFrische(FussballspielerCandidate fussballspielerCandidate)
		{
			return fussballspielerCandidate.HasEnoughFrischeForSpiel(this.frischeKosten);
		}
	}
}
