/*
 * Pairs a squad candidate with its sale price; the candidate is fixed at construction, and
 * TransfermarktVerkaufenAngebote replaces the price through UpdatePrice when the same candidate is
 * priced again.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt
{
  public class TransfermarktVerkaufenAngebot
  {
    public TransfermarktVerkaufenAngebot(FussballspielerCandidate candidate, Resource price)
    {
      this.Candidate = candidate;
      this.Price = price;
    }

    public FussballspielerCandidate Candidate { get; private set; }
    public Resource Price { get; private set; }

    public void UpdatePrice(Resource price)
    {
      this.Price = price;
    }
  }
}
