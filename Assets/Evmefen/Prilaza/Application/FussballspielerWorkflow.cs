/*
 * Listens for player card events for a candidate with a running training. It resolves that
 * training's building instance and slot, then either finishes the training immediately or collects
 * it. Both paths read the slot's players before the repository request. When the repository calls
 * back with the reward, they clear each player's running training and start the collection
 * workflow.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Application
{
  public class FussballspielerWorkflow : BaseWorkflow, IListenerEventPayload<FussballspielerCardEventPayload>
  {
    public override void Init()
    {
      base.Init();
      // Registration comes after base.Init, and it is what lets IsHandled receive
      // FussballspielerCardEventPayload.
      EventSystem.Register(this);
    }

    public bool IsHandled(FussballspielerCardEventPayload eventPayload)
    {
      // Cards without a candidate, or without a running training, are not handled.
      if (eventPayload.FussballspielerCandidate != null &&
          eventPayload.FussballspielerCandidate.CurrentRunningTraining != null)
      {
        var trainingRepo = IoC.Get<ITrainingsRepository>();
        var trainingsidentifier = eventPayload.FussballspielerCandidate.CurrentRunningTraining.Trainingsidentifier;
        // The lookup chain runs from training identifier to building instance id, then slot index,
        // then item. It runs before the switch, even for event types that end up returning false.
        var gebaeudeInstanceId = trainingRepo.GetGebaeudeInstanceId(trainingsidentifier);
        var slotIndex = trainingRepo.GetSlotIndex(gebaeudeInstanceId, trainingsidentifier);
        var trainingsitem = trainingRepo.GetTrainingsitem(gebaeudeInstanceId, slotIndex);

        switch (eventPayload.EventType)
        {
          case FussballspielerCardEvents.SofortBeendenTraining:
            // The slot's players are read before the request and captured by the callback, which
            // passes them on with the reward.
            var fussballspielerSOB = trainingRepo.GetAllFussballspieler(gebaeudeInstanceId, slotIndex);
            trainingRepo.SofortBeenden(gebaeudeInstanceId, (int)slotIndex, (reward) =>
            {
              InitTrainingAbholenWorkflow(trainingsitem, fussballspielerSOB, reward);
            });
            return true;

          case FussballspielerCardEvents.TrainingAbholen:
            var abholungTrainingRequest = new AbholungTrainingRequest
            {
              GebaeudeInstanceId = gebaeudeInstanceId,
              SlotIndex = (int)slotIndex
            };
            var fussballspielerTA = trainingRepo.GetAllFussballspieler(gebaeudeInstanceId, slotIndex);
            // Collecting uses a request object carrying the building instance and the slot index
            // cast to int.
            trainingRepo.AbholenTraining(abholungTrainingRequest, (reward) =>
            {
              InitTrainingAbholenWorkflow(trainingsitem, fussballspielerTA, reward);
            });
            return true;

          case FussballspielerCardEvents.FussballspielerCardInteracted:
            // Plain card interactions are left unhandled.
            return false;
        }
      }
      return false;
    }

    private void InitTrainingAbholenWorkflow(TrainingsitemWrapper itemWrapper, List<FussballspielerCandidate> fussballspieler, LootboxContentWrapper reward)
    {
      foreach (var spieler in fussballspieler)
      {
        // Clears the running training on each player instance handed to the collection workflow.
        spieler.CurrentRunningTraining = null;
      }
      new TrainingAbholenWorkflow().Init(itemWrapper, fussballspieler, reward);
    }
  }
}
