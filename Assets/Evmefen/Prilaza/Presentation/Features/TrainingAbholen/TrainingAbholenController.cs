/*
 * Forwards each call unchanged to its TrainingAbholenView: setting it up with the training item
 * and candidates, removing players, collecting a player from a payload, and checking career-end
 * slots. It declares no state of its own.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Presentation.Features.TrainingStarten;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Presentation.Features.TrainingAbholen
{
    public class TrainingAbholenController : BaseController<TrainingAbholenView>
    {
        public void Initialize(TrainingsitemWrapper trainingsitemWrapper, IList<FussballspielerCandidate> fussballspieler)
        {
            view.Init(trainingsitemWrapper, fussballspieler);
        }

        public void OnPlayerRemoved(IList<FussballspielerCandidate> removedPlayers)
        {
            view.OnPlayerRemoved(removedPlayers);
        }

        public void AbholenFussballspieler(TrainingAbholenPayload payload)
        {
            view.AbholenFussballspieler(payload);
        }

        public void CheckKarriereEndeSlots()
        {
            view.CheckKarriereEndeSlots();
        }
    }
}
