/*
 * Contract seeded with a current Liga, a previous Liga and a level. It offers wrapped views of the
 * liga and its table, an unlock check and a membership test, and records a result by spieltag,
 * Guid and both goal lists.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities.Ligasystem;
using System;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ILigaRepository
    {
        void SetCache(Liga currentLiga, Liga previousLiga, int ligaLevel);
        LigaWrapper GetLigaWrapper();
        List<LigaTabelleEntryWrapper> GetWrappedLigaTabelle();
        bool IsLigaFreigeschaltet();
        void SetLigaSpielErgebnis(int spieltag, Guid id, List<Tor> heimtore, List<Tor> auswaertstore);
        bool IsCurrentUserInLiga(LigaWrapper liga);
    }
}
