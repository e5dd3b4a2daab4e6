/*
 * Feeds the buy tab's view. The owner sets the offers wrapper, building wrapper, team size and
 * squad limit on the controller, and SetupData copies them onto the view. The other public methods
 * pass highlight, fly-up and expiry requests straight to the view.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Domain.Entities;
    using Domain.Entities.Transfermarkt;
    using Framework.Presentation.Tabs;

    public class TransfermarktKaufenController : TabItemController<TransfermarktKaufenView>
    {
        public override string AssetName => "TransfermarktKaufenPrefab";

        public override string AssetPath => "Assets/AssetBundles/Features/transfermarkt/" + AssetName + ".prefab";

        public TransfermarktAngeboteWrapper AngeboteWrapper { get; set; }
        public GebaeudeWrapper GebaeudeWrapper { get; set; }

        public int CurrentTeamSize { get; set; }
        public int UpperKaderLimit { get; set; }

        public void SetAngeboteFlyUpText()
        {
            view.ShowAbholenFlyUp();
        }

        public void HighlightCandidate(FussballspielerCandidate candidate)
        {
            view.HighlightCandidate(candidate);
        }

        public void HideHighlighting()
        {
            view.EndHighlight();
        }

        /// <summary>
        /// Copies the current values to the view first, so the view rebuilds the expired slots from
        /// fresh data.
        /// </summary>
        public void OnAngeboteAbgelaufen()
        {
            SetupData();
            view.OnAngeboteAbgelaufen();
        }

        /// <summary>
        /// The properties must be assigned before this runs, because the view renders from the
        /// copied values.
        /// </summary>
        protected override void SetupData()
        {
            base.SetupData();

            view.AngeboteWrapper = AngeboteWrapper;
            view.GebaeudeWrapper = GebaeudeWrapper;
            view.CurrentTeamSize = CurrentTeamSize;
            view.UpperKaderLimit = UpperKaderLimit;
        }
    }
}
