/*
 * Shared formatting layer for localization adapters. Subclasses supply the raw key lookups. This
 * class fills their "{0}"-style placeholders with string or ILocaVar values, and falls back to a
 * readable key-plus-values string when the translation and the arguments do not match.
 */
using System;
using System.Linq;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Loca.Adapters
{
    public abstract class BaseAdapter : ILoca
    {
        protected static ICultureProvider CultureProvider
        {
            get { return IoC.Get<ICultureProvider>(); }
        }

        public abstract string Get(string key);

        public string Get(string key, params ILocaVar[] values)
        {
            // Each variable is turned into text first, so this call resolves to the string[]
            // overload below.
            return Get(key, values.Select(x => x.GetValue()).ToArray());
        }

        public string Get(string key, params string[] values)
        {
            var localVersion = Get(key);

            try
            {
                return string.Format(localVersion, values);
            }
            catch (FormatException)
            {
                return key + ", " + string.Join(", ", values);
            }
        }

        public string GetDefaultLanguageLoca(string key, params ILocaVar[] values)
        {
            var localVersion = GetDefaultLanguageLoca(key);
            var items = values.Select(x => x.GetValue()).ToArray();

            try
            {
                return string.Format(localVersion, items);
            }
            catch (FormatException)
            {
                return key + ", " + string.Join(", ", items);
            }
        }

        public abstract void Update(UnityEngine.TextAsset translation, UnityEngine.TextAsset defaultTranslation);

        public abstract void Renew();

        /// <summary>
        /// Looks a key up in the fallback-language table only, skipping the selected language.
        /// </summary>
        protected abstract string GetDefaultLanguageLoca(string key);
    }
}
