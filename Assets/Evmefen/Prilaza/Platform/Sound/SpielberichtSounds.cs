/*
 * Spielbericht sound cues and the channel numbers used with them.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Sound
{
	public enum SpielberichtSounds
	{
		Anpfiff,
		FussballInsAus,
		SpielEnde,
		Dribbling,
		SpielerSpezialAktion,
		Passen,
		TorschussTorwartFehlschlag,
		TorschussErfolgreich,
		SpielerKriegtKarte,
		Anfeuern,
		ApplausNah,
		ApplausSpielzug,
		Basisatmo,
		Fangesang,
		FangesangTrommeln,
		Trommeln,
		KeineAtmoKurz,
		KeineAtmoLang,
		AufstellungMitWosh,
		BallImNetz
	}

	/// <summary>
	/// Numbering starts at 1: BasisAtmoChannel is 1, Atmo1 is 2, Atmo2 is 3, and ActionSounds1 to
	/// ActionSounds3 are 4 to 6, so 0 names no member.
	/// </summary>
	public enum SpielberichtSoundChannel
	{
		BasisAtmoChannel = 1,
		Atmo1,
		Atmo2,
		ActionSounds1,
		ActionSounds2,
		ActionSounds3
	}
}
