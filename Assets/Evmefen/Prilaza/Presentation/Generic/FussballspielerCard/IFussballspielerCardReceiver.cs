/*
 * Exposes a settable FussballspielerCardView.
 */
namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public interface IFussballspielerCardReceiver
    {
        FussballspielerCardView FussballspielerCardView { get; set; }
    }
}
