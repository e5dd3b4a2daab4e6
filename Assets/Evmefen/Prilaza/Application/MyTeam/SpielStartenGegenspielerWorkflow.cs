/*
 * Shows the opponent's lineup on the match-start screen. Init keeps the controller, the opponent
 * wrapper and a tactic slot repository; the system and lineup repositories it receives are not
 * stored. Each lineup event rebuilds a model from the wrapper's system and lineup, computes player
 * strengths with the stored tactic repository, and hands both models to the controller.
 */
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application.MyTeam
{
    public class SpielStartenGegenspielerWorkflow : 
        Framework.Application.BaseWorkflow, 
        IListenerEventPayload<MyTeamUiAufstellungEventPayload>
    {
        public Presentation.MyTeamUi.SpielStartenEnemyController Controller;
        private GegenspielerWrapper gegenspielerWrapper;
        private ITaktikSlotRepository taktikSlotRepository;

        public SpielStartenGegenspielerWorkflow()
        {
        }

        public override bool StopUnlockChain
        {
            get { return false; }
        }

        public bool IsHandled(MyTeamUiAufstellungEventPayload eventPayload)
        {
            // Every lineup event refreshes the view regardless of its kind, and false is returned
            // so the event is still reported as not handled.
            UpdateSpielsystemAndAufstellung();
            return false;
        }

        public void Init(Presentation.MyTeamUi.SpielStartenEnemyController controller, ISpielsystemRepository spielsystemRepo, IFussballspielerAufstellungRepository aufstellungRepo, GegenspielerWrapper gegenspielerWrapper, ITaktikSlotRepository taktikSlotRepo)
        {
            // The base Init runs before the controller and dependencies are assigned.
            base.Init();
            Controller = controller;
            this.gegenspielerWrapper = gegenspielerWrapper;
            this.taktikSlotRepository = taktikSlotRepo;
        }

        public void UpdateSpielsystemAndAufstellung()
        {
            MyTeamUiAufstellungModel model = GetAufstellungsModel();
            MyTeamUiSpielerstaerkeModel spielerStaerkeModel = IoC.Get<IStaerkeBerechnungRepository>().GetSpielerStaerkeModel(model.AufgestellteFussballspieler, model.Spielsystem, this.taktikSlotRepository);
            Controller.UpdateSpielsystemAndAufstellung(model, spielerStaerkeModel);
        }
        
        private MyTeamUiAufstellungModel GetAufstellungsModel()
        {
            MyTeamUiAufstellungModel model = new MyTeamUiAufstellungModel();
            model.Spielsystem = gegenspielerWrapper.Spielsystem;
            model.AufgestellteFussballspieler = gegenspielerWrapper.GetAufstellung();
            // Important positions are computed from the keys of the opponent's lineup map together
            // with the opponent's system.
            model.ImportantPositions = IoC.Get<IStaerkeBerechnungRepository>().GetImportantPositions(model.Spielsystem, model.AufgestellteFussballspieler.Keys.ToList());
            return model;
        }
    }
}
