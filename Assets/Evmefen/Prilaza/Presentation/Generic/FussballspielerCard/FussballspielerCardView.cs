/*
 * Central view of a player card that passes each Init on to every config component on the same
 * GameObject. Init with a Fussballspieler feeds the player and position configs and sets the
 * avatar from FussballspielerBuilder's cache. It also subscribes to player detail events under an
 * id built from type, instance and player id. The candidate, disabled-state and strength overloads
 * add their own configs on top of that path. A detail update for the same player re-runs Init with
 * the stored disabled entity, and the subscription is dropped on re-init and on destroy.
 */
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerCardView : MonoBehaviour
    {
        public RawImage FussballspielerAvatarRawImage;

        private IFussballspielerDisabled disabledEntity;
        private MyTeamUiSpielerstaerkeData spielerStaerkeData;

        public Fussballspieler Fussballspieler { get; private set; }
        
        public FussballspielerCandidate FussballspielerCandidate { get; private set; }
        
        public void Init(Fussballspieler fussballspieler)
        {
            // The old subscription must be removed before Fussballspieler changes, because the
            // subscriber id contains the player id and could not be rebuilt afterwards.
            if (Fussballspieler != null)
            {
                IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerDetailsEventPayload>(GetUniqueSubscriberId());
            }

            Fussballspieler = fussballspieler;

            foreach (var fussballspielerConfig in GetComponents<IFussballspielerConfig>())
            {
                fussballspielerConfig.Init(fussballspieler);
            }

            foreach (var fussballspielerpositionConfig in GetComponents<IFussballspielerpositionConfig>())
            {
                fussballspielerpositionConfig.Init(fussballspieler.Position);
            }

            FussballspielerAvatarRawImage.texture = SingletonMonoBehaviour<FussballspielerBuilder>.Instance.GetFussballspielerTextureFromCache(fussballspieler);

            IoC.Get<IPublishSubscribe>().Subscribe<FussballspielerDetailsEventPayload>(GetUniqueSubscriberId(), FussballspielerDetailsEvent);
        }

        public void Init(FussballspielerCandidate candidate, IFussballspielerDisabled disabledEntity)
        {
            // Set before the base Init so that the candidate configs and SetDisabledState reached
            // later see the new candidate.
            FussballspielerCandidate = candidate;

            Init(candidate.Entity);

            foreach (var fussballspielerCandidateConfig in GetComponents<IFussballspielerCandidateConfig>())
            {
                fussballspielerCandidateConfig.Init(candidate);
            }

            // A null disabledEntity leaves the previously stored one in place.
            if (disabledEntity != null)
            {
                SetDisabledState(disabledEntity);
            }
        }

        public void Init(FussballspielerCandidate candidate)
        {
            Init(candidate, null);
        }
        
        public void Init(MyTeamUiSpielerstaerkeData spielerStaerkeData)
        {
            FussballspielerCandidate = spielerStaerkeData.CurrentCandidate;
            this.spielerStaerkeData = spielerStaerkeData;
            // Goes through the candidate overload with no disabled entity and then runs the
            // strength configs.
            Init(spielerStaerkeData.CurrentCandidate);

            foreach (var spielerBuffedStaerkeConfig in GetComponents<IFussballspielerBuffedStaerkeConfig>())
            {
                spielerBuffedStaerkeConfig.Init(spielerStaerkeData);
            }
        }

        public void OnDestroy()
        {
            if (Fussballspieler != null)
            {
                IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerDetailsEventPayload>(GetUniqueSubscriberId());
            }
        }

        /// <summary>
        /// Only the strength configs run again. Player, candidate and avatar setup stay as they
        /// are.
        /// </summary>
        public void UpdateStaerke(MyTeamUiSpielerstaerkeData spielerStaerkeData)
        {
            this.spielerStaerkeData = spielerStaerkeData;

            foreach (var spielerBuffedStaerkeConfig in GetComponents<IFussballspielerBuffedStaerkeConfig>())
            {
                spielerBuffedStaerkeConfig.Init(spielerStaerkeData);
            }
        }
        
        public void SetInteractable(bool onOff)
        {
            // Cards without a Button ignore the call.
            var button = gameObject.GetComponent<Button>();
            if (button == null)
            {
                return;
            }

            button.interactable = onOff;
        }

        private void SetDisabledState(IFussballspielerDisabled disabledEntity)
        {
            this.disabledEntity = disabledEntity;
            
            var disableImageConfig = GetComponent<FussballspielerDisabledConfig>();
            if (disableImageConfig == null)
            {
                return;
            }

            if (disabledEntity == null)
            {
                return;
            }
            
            disableImageConfig.Init(FussballspielerCandidate, disabledEntity);
        }

        private void FussballspielerDetailsEvent(FussballspielerDetailsEventPayload payload)
        {
            // Events for other players, or without a candidate, are ignored. Fussballspieler is
            // set here because the subscription is only made in Init.
            if(payload.CandidatePayload == null || Fussballspieler.Id != payload.CandidatePayload.Entity.Id)
            {
                return;
            }

            switch (payload.Event)
            {
                case Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails.FussballspielerDetailsEvent.UpdateFussballspieler:
                    // Passing the stored disabledEntity keeps the disabled look after a details
                    // update.
                    Init(payload.CandidatePayload, disabledEntity);
                    break;
            }
        }

        /// <summary>
        /// Concatenates type name, instance id and player id, for example "FussballspielerCardView"
        /// followed by -1234 and then the id. Fussballspieler must be set before this is called.
        /// </summary>
        string GetUniqueSubscriberId()
        {
            return GetType().Name + GetInstanceID() + Fussballspieler.Id;
        }
    }
}
