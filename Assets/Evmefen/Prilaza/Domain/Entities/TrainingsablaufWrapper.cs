using System;

using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TrainingsablaufWrapper : EntityWrapper<Trainingsablauf>
	{
		public TrainingsablaufWrapper(Trainingsablauf trainingsablauf)
		{
			this.Entity = trainingsablauf;
		}

		/// <summary>
		/// Das Trainingsitem, mit dem trainiert wird
		/// </summary>
		public TrainingsitemWrapper TrainingsItem
		{
			get
			{
				// Resolved through the repository on every read and never stored, so it follows
				// the repository's current item.
				return IoC.Get<ITrainingsRepository>().GetItem(this.Entity.Trainingsitem);
			}
		}

		/// <summary>
		/// Preis um das Training mit seiner Restdauer sofort zu beenden
		/// </summary>
		public Int32 SofortBeendenPrice
		{
			get
			{
				// Recomputed on every read from the remaining duration.
				return IoC.Get<ITrainingsRepository>().GetSofortBeendenPrice(this.Entity.RestdauerForClient);
			}
		}
	}
}
