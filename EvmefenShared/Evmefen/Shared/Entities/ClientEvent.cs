/*
 * Named client-side events, mostly dialogs and tutorial steps being closed or finished, with None
 * as the zero default value.
 */
namespace Evmefen.Shared.Entities
{
	public enum ClientEvent
	{
		None,
		CoachClosed,
		KlaerungTpClosed,
		KlaerungXpClosed,
		KlaerungSpielerstaerkeClosed,
		KlaerungSpielInfo,
		KlaerungMeinTeam,
		KlaerungGegner,
		DialogClosed,
		KlaerungWeltpokalVerbleibendeSpiele,
		KlaerungWeltpokalPunkte,
		KlaerungWeltpokalBelohnung,
		TutorialAlternativeSceneClosed,
		TutorialStepFinish,
		CloseTutorial,
		SpielerstarsLevelUp,
		ShowVereinsRegionWelt,
		StartInteractionSystem,
		FreezeAll
	}
}
