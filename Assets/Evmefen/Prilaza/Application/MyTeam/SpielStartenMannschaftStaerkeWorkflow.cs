/*
 * Adds the opponent's team strength to the team-strength workflow on the match-start screen. Init
 * stores an offensive and a defensive tactic slot repository and initializes the base, for the
 * player's own team, with the offensive one. It then seeds the enemy controller with a strength
 * model built from the opponent wrapper and the defensive repository. When a tactic item changes,
 * that opponent model is rebuilt the same way before the base handles the event.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application.MyTeam
{
    public class SpielStartenMannschaftStaerkeWorkflow : MyTeamMannschaftStaerkeWorkflow
    {
        public Presentation.MyTeamUi.MyTeamUiEnemyMannschaftstaerkeController EnemyController;
        private GegenspielerWrapper gegenspielerWrapper;
        private ITaktikSlotRepository offensivRepo;
        private ITaktikSlotRepository defensivRepo;

        public SpielStartenMannschaftStaerkeWorkflow()
        {
        }

        public void Init(MyTeamUiEnemyMannschaftstaerkeController enemyController, MyTeamUiMannschaftstaerkeController controller, ISpielsystemRepository spielsystemRepo, IFussballspielerAufstellungRepository aufstellungRepo, GegenspielerWrapper gegenspielerWrapper,
            ITaktikSlotRepository offensivRepo, ITaktikSlotRepository defensivRepo)
        {
            this.offensivRepo = offensivRepo;
            this.defensivRepo = defensivRepo;
            // The repositories must be stored before this call, because the base Init is given
            // this.offensivRepo.
            Init(controller, spielsystemRepo, aufstellungRepo, this.offensivRepo);
            this.gegenspielerWrapper = gegenspielerWrapper;
            this.EnemyController = enemyController;
            IStaerkeBerechnungRepository staerkeRepository = IoC.Get<IStaerkeBerechnungRepository>();
            // This uses the gegenspielerWrapper parameter directly. The field is used later by
            // IsHandled.
            MyTeamUiMannschaftsstaerkeModel model = staerkeRepository.GetMannschaftsstaerkeModel(gegenspielerWrapper.GetAufstellung(), gegenspielerWrapper.Spielsystem, this.defensivRepo);
            EnemyController.Init(model);
        }

        public override bool IsHandled(MyTeamUiAufstellungEventPayload eventPayload)
        {
            // Only TaktikitemChanged rebuilds the opponent model. The base IsHandled runs for
            // every event and decides the return value.
            if (eventPayload.Event == MyTeamUiAufstellungEvents.TaktikitemChanged)
            {
                IStaerkeBerechnungRepository staerkeRepository = IoC.Get<IStaerkeBerechnungRepository>();
                MyTeamUiMannschaftsstaerkeModel model = staerkeRepository.GetMannschaftsstaerkeModel(gegenspielerWrapper.GetAufstellung(), gegenspielerWrapper.Spielsystem, defensivRepo);
                EnemyController.UpdateStaerken(model);
            }
            return base.IsHandled(eventPayload);
        }
    }
}
