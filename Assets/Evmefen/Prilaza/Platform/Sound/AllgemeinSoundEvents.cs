/*
 * General UI sound cues, marked Serializable. Unity stores enum fields as integers, so reordering
 * these members remaps values already saved in the Inspector.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Sound
{
	[System.Serializable]
	public enum AllgemeinSoundEvents
	{
		ButtonTap,
		DropdownSelektieren,
		DropdownOeffnen,
		HomeButton,
		MenueSchliessen,
		MenueVorUndZurueck,
		MenueOeffnen,
		ToggleSound,
		TooltipOeffnenUndSchliessen,
		SpielberichtAnpfiff,
		CloseErgebnis,
		ClublevelUp
	}
}
