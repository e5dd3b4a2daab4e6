/*
 * Single call that builds a SpielStartenModel from an opponent repository, a lineup repository and
 * an int frischeKosten, delivered by callback.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ISpielStartenRepository
    {
        void Get(IGegenspielerRepository gegenspielerRepository, IFussballspielerAufstellungRepository aufstellungRepository, int frischeKosten, Action<SpielStartenModel> callback);
    }
}
