/*
 * Button handlers for the player detail screen that only publish PreviousFussballspieler or
 * NextFussballspieler events through the event system.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    using Evmefen.Framework.Presentation;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Framework.Platform.EventSystem;

    public class FussballspielerDetailsView : BaseView
    {
        public void PreviousFussballspieler()
        {
            IoC.Get<IEventSystem>().Notify(FussballspielerDetailsEvent.PreviousFussballspieler);
        }

        public void NextFussballspieler()
        {
            IoC.Get<IEventSystem>().Notify(FussballspielerDetailsEvent.NextFussballspieler);
        }
    }
}
