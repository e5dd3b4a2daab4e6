/*
 * Holds the club name in a static cache shared by all instances and sets it in two stages.
 * SetClubname first checks the name locally against the data package's length and character rules.
 * A failed check goes straight to the callback, and no command is queued. A name that passes is
 * sent as a command, and only a backend Ok updates the cache and publishes ClubnameChanged, both
 * before the callback gets the mapped result.
 */
using System;
using System.Text.RegularExpressions;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using BackendSetClubnameResult = Evmefen.Shared.Enums.SetClubnameResult;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class ClubnameRepository : IClubnameRepository
    {
        private static readonly Cache<string> Cache = new Cache<string>();

        public ClubnameRepository()
        {
        }

        private ClubnameKonfiguration Konfiguration
        {
            get { return IoC.Get<IDataPackageRepository>().GetClubnameKonfiguration(); }
        }

        public string Get()
        {
            return Cache.Data;
        }

        public void SetCache(string clubname)
        {
            Cache.Data = clubname;
        }

        /// <summary>
        /// Der Clubname kann einmal gesetzt werden, sobald der Club den nötigen Clublevel erreicht hat.
        /// </summary>
        public bool CanSet()
        {
            // The name can be set only once: any non-empty cached name blocks it, and so does a
            // club level below the configured minimum.
            return string.IsNullOrEmpty(Cache.Data)
                   && IoC.Get<IClublevelRepository>().Get() >= Konfiguration.ClublevelRequired;
        }

        public void SetClubname(string clubname, Action<SetClubnameResult> callback)
        {
            var checkResult = Check(clubname);
            // ClubnameChanged here only means the local checks passed.
            if (checkResult != SetClubnameResult.ClubnameChanged)
            {
                callback(checkResult);
                return;
            }

            IoC.Get<ICommandPipeline>().Add(new SetClubnameCommand(clubname, result =>
            {
                if (result == BackendSetClubnameResult.Ok)
                {
                    // Cache and event come before the callback, so the caller already sees the new
                    // name.
                    Cache.Data = clubname;
                    IoC.Get<IPublishSubscribe>().Publish(ClubnameRepositoryEvents.ClubnameChanged);
                }

                callback(ToSetClubnameResult(result));
            }));
        }

        public int GetMaximumLength()
        {
            return Konfiguration.MaximumLength;
        }

        public int GetMinimumLength()
        {
            return Konfiguration.MinimumLength;
        }

        private SetClubnameResult Check(string clubname)
        {
            // The checks run in a fixed order and the first failure wins. For example, with a
            // minimum of 3, "ab" gives ErrorTooShort before its characters are checked.
            if (string.IsNullOrEmpty(clubname))
            {
                return SetClubnameResult.ErrorEmpty;
            }

            if (clubname.Length < GetMinimumLength())
            {
                return SetClubnameResult.ErrorTooShort;
            }

            if (clubname.Length > GetMaximumLength())
            {
                return SetClubnameResult.ErrorTooLong;
            }

            // The added anchors make the configured pattern match the whole name, not just a part
            // of it.
            if (!Regex.IsMatch(clubname, "^" + Konfiguration.AllowedCharacters + "$"))
            {
                return SetClubnameResult.ErrorInvalidCharacters;
            }

            return SetClubnameResult.ClubnameChanged;
        }

        private static SetClubnameResult ToSetClubnameResult(BackendSetClubnameResult result)
        {
            switch (result)
            {
                case BackendSetClubnameResult.Ok:
                    return SetClubnameResult.ClubnameChanged;
                case BackendSetClubnameResult.ErrorExists:
                    return SetClubnameResult.ErrorAlreadyExists;
                case BackendSetClubnameResult.ErrorTooShort:
                    return SetClubnameResult.ErrorTooShort;
                case BackendSetClubnameResult.ErrorTooLong:
                    return SetClubnameResult.ErrorTooLong;
                case BackendSetClubnameResult.ErrorInvalidCharacter:
                    return SetClubnameResult.ErrorInvalidCharacters;
                // Any backend value not listed above becomes ErrorUnknown.
                default:
                    return SetClubnameResult.ErrorUnknown;
            }
        }
    }
}
