/*
 * Looks up localized strings by key and fills in values given as ILocaVar or string arguments.
 */
using Evmefen.Prilaza.Platform.Loca.Vars;
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Loca
{
    public interface ILoca
    {
        /// <summary>
        /// Get(key) with no extra arguments binds here rather than to a params overload.
        /// </summary>
        string Get(string key);

        string Get(string key, params ILocaVar[] values);

        string Get(string key,  params string[] values);

        string GetDefaultLanguageLoca(string key, params ILocaVar[] values);

        void Update(TextAsset translation, TextAsset defaultTranslation);

        void Renew();
    }
}
