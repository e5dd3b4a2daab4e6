/*
 * Passes a BelohnungsTyp, the new and minimum liga levels and the current place straight to
 * LigaBelohnungView.Init, with no setup of its own.
 */
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Enums;


namespace Evmefen.Prilaza.Presentation.Features.LigaBelohnung
{
    public class LigaBelohnungController : BaseController<LigaBelohnungView>
    {
        public LigaBelohnungController() : base()
        {
        }

        public void DisplayBelohnungView(BelohnungsTyp typ, int newLigaLevel, int currentPlatz, int minLigaLevel)
        {
            view.Init(typ, newLigaLevel, currentPlatz, minLigaLevel);
        }
    }
}
