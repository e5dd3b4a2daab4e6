/*
 * Event message for the Transfermarkt. Every constructor sets Event. The overloads add either
 * Candidate or ResourceType, and the other field keeps its default: null, or the enum's zero
 * value.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
	public class TransfermarktEventPayload
	{
		public TransfermarktEvents Event;
		public FussballspielerCandidate Candidate;
		public ResourceType ResourceType;

		public TransfermarktEventPayload(TransfermarktEvents ev)
		{
			this.Event = ev;
		}

		public TransfermarktEventPayload(TransfermarktEvents ev, FussballspielerCandidate candidate) : this(ev)
		{
			this.Candidate = candidate;
		}

		public TransfermarktEventPayload(TransfermarktEvents ev, ResourceType resourceType) : this(ev)
		{
			this.ResourceType = resourceType;
		}
	}
}
