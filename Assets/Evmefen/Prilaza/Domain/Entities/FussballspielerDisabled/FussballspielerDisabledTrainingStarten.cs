using System;

namespace Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled
{
	/// <summary>
	/// Spieler, die schon trainieren, zu schwach für das Trainingsitem sind oder nicht genug Frische dafür haben, sind deaktiviert
	/// </summary>
	public class FussballspielerDisabledTrainingStarten : IFussballspielerDisabled
	{
		private readonly TrainingsitemWrapper trainingsitem;

		public FussballspielerDisabledTrainingStarten(TrainingsitemWrapper trainingsitem)
		{
			this.trainingsitem = trainingsitem;
		}

		public Boolean IsDisabled(FussballspielerCandidate fussballspielerCandidate)
		{
			// A strength equal to Mindestspielerstaerke is allowed.
			return fussballspielerCandidate.IsInTraining
				|| fussballspielerCandidate.Entity.Spielerstaerke < this.trainingsitem.Entity.Mindestspielerstaerke
				|| !this.HasEnoughFrische(fussballspielerCandidate);
		}

		public Boolean HasEnoughFrische(FussballspielerCandidate fussballspielerCandidate)
		{
			// Uses the item's FrischeKosten, not the cost of a match.
			return fussballspielerCandidate.Entity.HasEnoughFrische(this.trainingsitem.Entity.FrischeKosten);
		}
	}
}
