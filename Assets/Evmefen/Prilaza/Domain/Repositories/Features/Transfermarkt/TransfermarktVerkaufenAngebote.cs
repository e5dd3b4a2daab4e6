/*
 * Collects sale prices for squad candidates, and AddPriceForCandidate keeps one entry per
 * candidate, matched by the candidate's Equals. Pricing a known candidate again overwrites its
 * stored price instead of adding a second entry.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt
{
  public class TransfermarktVerkaufenAngebote
  {
    private List<TransfermarktVerkaufenAngebot> angebote;

    public TransfermarktVerkaufenAngebote()
    {
      this.angebote = new List<TransfermarktVerkaufenAngebot>();
    }

    public void AddPriceForCandidate(FussballspielerCandidate candidate, Resource price)
    {
      var angebot = this.GetAngebot(candidate);
      if (angebot != null)
      {
        angebot.UpdatePrice(price);
        return;
      }

      this.angebote.Add(new TransfermarktVerkaufenAngebot(candidate, price));
    }

    public Resource GetPriceofCandidate(FussballspielerCandidate candidate)
    {
      var angebot = this.GetAngebot(candidate);
      if (angebot != null)
      {
        return angebot.Price;
      }

      // Unknown candidates get a Euro resource of -1 instead of null.
      return new Resource(ResourceType.Euro, -1);
    }

    public List<TransfermarktVerkaufenAngebot> GetAngebote()
    {
      // Returns the internal list itself, so changes made by the caller alter this collection.
      return this.angebote;
    }

    private TransfermarktVerkaufenAngebot GetAngebot(FussballspielerCandidate candidate)
    {
      // The first entry whose candidate equals the given one, or null.
      var angebot = this.angebote.FirstOrDefault(a => a.Candidate.Equals(candidate));
      return angebot;
    }
  }
}
