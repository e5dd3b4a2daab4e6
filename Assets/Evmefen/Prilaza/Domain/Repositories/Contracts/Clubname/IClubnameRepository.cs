/*
 * Contract for reading, caching and changing one string, where a change reports a single
 * SetClubnameResult through a callback; the minimum and maximum lengths are queried separately.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname
{
    public interface IClubnameRepository
    {
        string Get();

        void SetCache(string clubname);

        void SetClubname(string clubname, Action<SetClubnameResult> callback);
        bool CanSet();

        int GetMaximumLength();
        int GetMinimumLength();
        
    }

    /// <summary>
    /// Values follow declaration order, from ClubnameChanged as 0 to ErrorUnknown as 6.
    /// </summary>
    public enum SetClubnameResult : int
    {
        ClubnameChanged,
        
        ErrorTooShort,
        ErrorTooLong,
        ErrorEmpty,
        ErrorInvalidCharacters,
        ErrorAlreadyExists,
        ErrorUnknown
    }
}
