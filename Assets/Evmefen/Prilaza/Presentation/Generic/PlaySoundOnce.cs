/*
 * Publishes sound events on the IPublishSubscribe bus. Each public method builds a fresh event
 * holding a sound and a channel and publishes it once. The star result sound goes out as an
 * ErgebnisSoundEvent, and the lootbox sounds go out as ClaimLootboxSoundEvent.
 */
using UnityEngine;
using Evmefen.Prilaza.Platform.Sound;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
namespace Evmefen.Prilaza.Presentation.Generic
{
  public class PlaySoundOnce : MonoBehaviour
  {
    /// <summary>
    /// The star sound is always sent on channel Stern1.
    /// </summary>
    public void PlayStern()
    {
      IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
      ErgebnisSoundEvent errgebnissEvent = new ErgebnisSoundEvent();
      errgebnissEvent.ErgebnisSound = ErgebnisSounds.Stern;
      errgebnissEvent.ErgebnisSoundChannel = ErgebnisSoundChannel.Stern1;
      publishSubscribe.Publish<ErgebnisSoundEvent>(errgebnissEvent);
    }
    /// <summary>
    /// Each lootbox method pairs its sound with the channel of the same name. Box open, card turn
    /// and intro music therefore each use a different channel.
    /// </summary>
    public void PlayLootboxOpen()
    {
      IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
      ClaimLootboxSoundEvent claimLootboxSoundEvent = new ClaimLootboxSoundEvent();
      claimLootboxSoundEvent.ClaimLootboxSound = ClaimLootboxSounds.BoxOpen;
      claimLootboxSoundEvent.ClaimLootboxSoundChannel = ClaimLootboxSoundChannel.BoxOpen;
      publishSubscribe.Publish<ClaimLootboxSoundEvent>(claimLootboxSoundEvent);
    }
    public void PlayCardTurn()
    {
      IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
      ClaimLootboxSoundEvent claimLootboxSoundEvent = new ClaimLootboxSoundEvent();
      claimLootboxSoundEvent.ClaimLootboxSound = ClaimLootboxSounds.CardTurn;
      claimLootboxSoundEvent.ClaimLootboxSoundChannel = ClaimLootboxSoundChannel.CardTurn;
      publishSubscribe.Publish<ClaimLootboxSoundEvent>(claimLootboxSoundEvent);
    }
    public void PlayLootboxIntro()
    {
      IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
      ClaimLootboxSoundEvent claimLootboxSoundEvent = new ClaimLootboxSoundEvent();
      claimLootboxSoundEvent.ClaimLootboxSound = ClaimLootboxSounds.IntroMusik;
      claimLootboxSoundEvent.ClaimLootboxSoundChannel = ClaimLootboxSoundChannel.IntroMusik;
      publishSubscribe.Publish<ClaimLootboxSoundEvent>(claimLootboxSoundEvent);
    }
  }
}
