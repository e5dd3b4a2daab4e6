/*
 * A tab controller that loads the Transfermarkt selling prefab and forwards work to its view. The
 * offers, team size and upper limit set on it are copied onto the view in SetupData, after the
 * base setup runs, so they must be assigned before that happens. The highlight and update methods
 * pass the candidate straight through to the view.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt;
using Evmefen.Framework.Presentation.Tabs;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    public class TransfermarktVerkaufenController : TabItemController<TransfermarktVerkaufenView>
    {
        public override string AssetName { get { return "TransfermarktVerkaufenPrefab"; } }
        public override string AssetPath { get { return "Assets/AssetBundles/Features/transfermarkt/" + AssetName + ".prefab"; } }

        public TransfermarktVerkaufenAngebote VerkaufenAngebote { get; set; }
        public int CurrentTeamSize { get; set; }
        public int UpperKaderLimit { get; set; }

        public void HighlightCandidate(FussballspielerCandidate candidate)
        {
            view.HighlightCandidate(candidate);
        }

        public void HideHighlighting()
        {
            view.EndHighlight();
        }

        public void UpdateView(FussballspielerCandidate candidate)
        {
            view.UpdateView(candidate);
        }

        protected override void SetupData()
        {
            base.SetupData();
            view.VerkaufenAngebote = VerkaufenAngebote;
            view.CurrentTeamSize = CurrentTeamSize;
            view.UpperKaderLimit = UpperKaderLimit;
        }
    }
}
