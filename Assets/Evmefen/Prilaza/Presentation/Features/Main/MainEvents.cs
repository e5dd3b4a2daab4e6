/*
 * Main hub events. Most are button taps for shop, settings, player details, build, Weltpokal,
 * league, feedback and special offers. The rest are shadow updates, hiding the menu, returning
 * from the build menu and the league reward.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main
{
	public enum MainEvents
	{
		ShopButtonInteracted, SettingsButtonInteracted, ShopAtCoinsButtonInteracted, ShopAtCashButtonInteracted, FussballspielerOpenDetailsButtonInteracted, BuildButtonInteracted,
		ReturnFromBuildMenu, UpdateShadows, HideMainMenu, WeltpokalButtonInteracted, LigaButtonInteracted, FeedbackButtonInteracted, LigaGetReward, SpecialOfferButtonInteracted
    }
}
