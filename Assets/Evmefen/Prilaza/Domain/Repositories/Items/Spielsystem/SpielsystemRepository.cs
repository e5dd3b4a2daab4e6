/*
 * Base class for lineup systems of one AufstellungType; subclasses supply the type and the lineup
 * repository that saves the formation. GetTeamusammenstellungen turns every player who is not in
 * training into a lineup candidate and loads the system builders for the type. It gives all
 * builders that same candidate list and then builds a model from each one. The save methods store
 * either the formation through the lineup repository or the selected system id in player
 * preferences.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Team;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
	public abstract class SpielsystemRepository : ISpielsystemRepository
	{
		public List<SpielsystemAufstellungsModel> GetTeamusammenstellungen()
		{
			// One list instance is assigned to every builder, so all systems draw from the same
			// candidates.
			var models = GetFussballspieler().Select(x => x.PossibleForSpielsystemAufstellungsModel()).ToList();

			var builders = InstantiateSpielsystemen();

			foreach (var builder in builders)
			{
				builder.Fussballspieler = models;
			}

			return builders.Select(y => SpielsystemAufstellungsModel.CreateInstance(y)).ToList();
		}

		private List<SpielsystemAufstellungsModelBuilder> InstantiateSpielsystemen()
		{
			return IoC.Get<IDataPackageRepository>().GetSpielsystems(AufstellungType);
		}

		protected virtual List<Fussballspieler> GetFussballspieler()
		{
			return IoC.Get<IFussballspielerRepository>().GetAllNotInTraining();
		}

		public void SetAufstellungFormationId(SpielsystemAufstellungsModel spielsystem)
		{
			SetAufstellungFormationId(spielsystem.SpielsystemId, spielsystem);
		}

		/// <summary>
		/// The explicit formationId replaces the system's own id as the key under which the lineup
		/// and special-action slots are saved.
		/// </summary>
		public void SetAufstellungFormationId(int formationId, SpielsystemAufstellungsModel spielsystem)
		{
			FussballspielerAufstellungRepository.Save(formationId, spielsystem.Aufstellung, spielsystem.Spezialaktionslots, spielsystem.SpezialaktionslotsCurrent);
		}

		public void SetAuswahlId(SpielsystemAufstellungsModel spielsystem)
		{
			SetAuswahlId(spielsystem.SpielsystemId, spielsystem);
		}

		/// <summary>
		/// The static Auswahl always receives spielsystem.SpielsystemId, while preferences receive
		/// auswahlId, keyed by the numeric AufstellungType. The two differ when a different id is
		/// passed.
		/// </summary>
		public void SetAuswahlId(int auswahlId, SpielsystemAufstellungsModel spielsystem)
		{
			SpielsystemAufstellungsModel.Auswahl = spielsystem.SpielsystemId;
			IoC.Get<IPlayerPreferences>().SetAufstellungAuswahlId(
				(int)AufstellungType,
				auswahlId);
		}

		protected abstract AufstellungType AufstellungType { get; }
		protected abstract IFussballspielerAufstellungRepository FussballspielerAufstellungRepository { get; }
	}
}
