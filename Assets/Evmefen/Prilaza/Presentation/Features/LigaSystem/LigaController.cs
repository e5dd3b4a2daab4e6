/*
 * Tab controller for LigaView that holds the MeineLigaSpiele, LigaSpielPlan and LigaTabelle
 * controllers as public fields and adds no logic.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
    public class LigaController : TabController<LigaView>
    {
        public MeineLigaSpieleController MeineLigaSpieleController;
        public LigaSpielPlanController LigaSpielPlanController;
        public LigaTabelleController LigaTabelleController;

        public LigaController() : base()
        {            
        }
    }
}
