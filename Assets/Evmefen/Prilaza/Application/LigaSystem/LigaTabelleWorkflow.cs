/*
 * Holds the league table controller: it initialises the controller with a league model and table
 * entries, and passes refreshed data on through UpdateView. Unlike the other league sub-workflows,
 * it does not call base.Init and handles no events.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.LigaSystem;
using Evmefen.Framework.Application;

namespace Evmefen.Prilaza.Application.LigaSystem
{
    public class LigaTabelleWorkflow : BaseWorkflow
    {
        private LigaTabelleController controller;

        /// <summary>
        /// Requires Init to have run first; until then the controller field is null.
        /// </summary>
        public void UpdateView(LigaWrapper ligaWrapper, List<LigaTabelleEntryWrapper> ligaTabelleEntries)
        {
            controller.UpdateView(ligaWrapper, ligaTabelleEntries);
        }

        public void Init(LigaTabelleController ligaTabelleController, LigaWrapper ligaWrapper, List<LigaTabelleEntryWrapper> tabelleEntries)
        {
            controller = ligaTabelleController;
            controller.Init(ligaWrapper, tabelleEntries);
        }

        public override void Exit()
        {
            controller.Exit();
            base.Exit();
        }
    }
}
