/*
 * Wraps the ErgebnisView for the match-result screen and exposes the spectator income that the
 * view records on claim, which ErgebnisWorkflow reads. Init runs the base initialisation before
 * handing the model and league table to the view.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Features.TorserieLootbox;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ergebnis
{
    public class ErgebnisController : BaseController<ErgebnisView>
    {
        public MoveBallParentView MoveBallView;

        /// <summary>
        /// Holds zero or the field's earlier value until the view's close handler copies the income
        /// from the match report.
        /// </summary>
        public int Zuschauereinnahmen => view.Zuschauereinnahmen;

        public void Init(ErgebnisModel model, List<LigaTabelleEntryWrapper> ligaData)
        {
            base.Init();
            view.Init(model, ligaData);
        }
    }
}
