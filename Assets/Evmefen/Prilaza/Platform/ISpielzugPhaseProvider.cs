/*
 * Declares Spielzug phase handlers. Init takes a PlayMaker state machine plus ball, tor and
 * mainPanel objects. Each phase method takes a SpielzugPhaseModel and returns a list of Action
 * delegates.
 */
using UnityEngine;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Platform
{
	public interface ISpielzugPhaseProvider
	{
		void Init(PlayMakerFSM fsm, GameObject ball, GameObject tor, GameObject mainPanel);

		List<System.Action> PassBedraengt(SpielzugPhaseModel model);
		List<System.Action> BallAbnahme(SpielzugPhaseModel model);
		List<System.Action> TorschussBedraengt(SpielzugPhaseModel model);
		List<System.Action> TorschussFreistehend(SpielzugPhaseModel model);
		List<System.Action> PassFreistehend(SpielzugPhaseModel model);
		List<System.Action> DribblingBedraengt(SpielzugPhaseModel model);
		List<System.Action> Fehlpass(SpielzugPhaseModel model);

	}

	/// <summary>
	/// Value type, so a phase method gets its own copy and field changes inside it do not reach the
	/// caller.
	/// </summary>
	public struct SpielzugPhaseModel
	{
		public PhasenResultType Type;
		public GameObject Target;
		public GameObject Angreifer;
		public int AngreiferBonus;
		public GameObject Verteidiger;
		public int VerteidigerBonus;
		public GameObject NextVerteidiger;
		public Spielzug Spielzug;
		public float Time;
	}
}
