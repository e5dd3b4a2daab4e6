/*
 * Relays training-start commands to its TrainingStartenView. Each public method forwards its
 * arguments unchanged to the matching view method, so the controller keeps no state of its own.
 * Initialize hands the view two things: the selected training item, and the candidate players
 * grouped by Mannschaftsteil. The slot and select-list calls that follow pass single candidates
 * through to the same view.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Features.TrainingStarten
{
    public class TrainingStartenController : BaseController<TrainingStartenView>
    {
        public void Initialize(TrainingsitemWrapper trainingsitemWrapper, Dictionary<Mannschaftsteil, List<FussballspielerCandidate>> fussballspieler)
        {
            view.Init(trainingsitemWrapper, fussballspieler);
        }

        public void HidePlayerSelect()
        {
            view.HidePlayerSelect();
        }

        public void SetFussballSpielerInSlot(FussballspielerCandidate fussballspieler)
        {
            view.SetFussballSpielerInSpielfeldSlot(fussballspieler);
        }
        public void DeleteFussballSpielerInSlot(FussballspielerCandidate fussballspieler)
        {
            view.DeleteFussballSpielerInSpielfeldSlot(fussballspieler);
        }

        public void UpdateFussballspieler(FussballspielerCandidate candidatePayload)
        {
            view.UpdateFussballspieler(candidatePayload);
        }

        public void RemovePlayerFromSelectList(FussballspielerCandidate candidatePayload)
        {
            view.RemovePlayerFromSelectList(candidatePayload);
        }
    }

}
