/*
 * Data holder for the transfer market popup, filled by one of five constructors according to the
 * popup type. Any field a constructor does not set keeps its default (null, 0, false).
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using Domain.Entities;
    using Shared.Enums;
    using Shared.Entities;

    public class TransfermarktPopupModel
    {
        public TransfermarktPopupType Type;
        public FussballspielerCandidate Candidate;
        public int CurrentTeamSize;
        public int LimitTeamSize;

        public int Price;
        public bool IsinShop;

        public ResourceType ResourceType;

        public TransfermarktPopupModel(TransfermarktPopupType type, FussballspielerCandidate candidate, int currentTeamSize, int limitTeamSize)
        {
            Type = type;
            Candidate = candidate;
            CurrentTeamSize = currentTeamSize;
            LimitTeamSize = limitTeamSize;
        }

        /// <summary>
        /// Chains to the four-argument constructor, then adds the cost.
        /// </summary>
        public TransfermarktPopupModel(TransfermarktPopupType type, FussballspielerCandidate candidate, int currentTeamSize, int limitTeamSize, ResourceType resourceType, int price)
            :this(type, candidate, currentTeamSize, limitTeamSize)
        {
            ResourceType = resourceType;
            Price = price;
        }

        /// <summary>
        /// Leaves CurrentTeamSize at 0, because only the limit is known here.
        /// </summary>
        public TransfermarktPopupModel(TransfermarktPopupType type, FussballspielerCandidate candidate, int limit)
        {
            Type = type;
            Candidate = candidate;
            LimitTeamSize = limit;
        }

        /// <summary>
        /// Resource-only popups have no Candidate and zero team sizes. The resource's type and
        /// value become ResourceType and Price.
        /// </summary>
        public TransfermarktPopupModel(TransfermarktPopupType type, Resource resource)
        {
            Type = type;
            ResourceType = resource.Type;
            Price = resource.Value;
        }
        
        public TransfermarktPopupModel(TransfermarktPopupType type, Resource resource, bool inShop)
            : this(type, resource)
        {
            IsinShop = inShop;
        }
    }
}
