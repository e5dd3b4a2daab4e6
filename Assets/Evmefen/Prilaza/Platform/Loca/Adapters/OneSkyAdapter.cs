/*
 * Localization adapter backed by two string-to-string tables parsed from JSON text assets: the
 * selected language and the fallback language. The constructor and Renew fill both tables through
 * the culture provider and the loca asset provider. Update swaps in new tables and turns square
 * brackets into angle brackets. Lookups try the selected table, then the fallback table, then
 * return the key itself.
 */
namespace Evmefen.Prilaza.Platform.Loca.Adapters
{
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;
    using Shared.InversionOfControl;
    using UnityEngine;

    public class OneSkyAdapter : BaseAdapter
    {
        private Dictionary<string, string> language;
        private Dictionary<string, string> defaultLanguage;

        /// <summary>
        /// The tables start empty so that a failed Update during construction still leaves lookups
        /// working. Every lookup then returns the key.
        /// </summary>
        public OneSkyAdapter()
        {
            this.language = new Dictionary<string, string>();
            this.defaultLanguage = new Dictionary<string, string>();

            UpdateLocaFromLocalData();
        }

        /// <summary>
        /// For example, a key present in neither table, such as "_X_", comes back as "_X_". A
        /// missing translation therefore stays visible instead of becoming blank.
        /// </summary>
        public override string Get(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                Debug.LogWarning("A localization key is empty! Probably a missing item description");
                return string.Empty;
            }

            if (this.language.ContainsKey(key))
            {
                return this.language[key];
            }

            if (this.defaultLanguage.ContainsKey(key))
            {
                return this.defaultLanguage[key];
            }

            return key;
        }

        public override void Update(TextAsset translation, TextAsset defaultTranslation)
        {
            // If either asset is missing, the error is logged and the previous tables are kept.
            if (translation == null || defaultTranslation == null)
            {
                Debug.LogError("A Translation file is missing!");
                return;
            }

            this.language = JsonConvert.DeserializeObject<Dictionary<string, string>>(
                           translation.text, new JsonSerializerSettings { ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor });

            // Bracket conversion runs on each table right after it is parsed, so every lookup sees
            // the converted text.
            this.ParseSpecialCharacters(this.language);

            this.defaultLanguage = JsonConvert.DeserializeObject<Dictionary<string, string>>(
                          defaultTranslation.text, new JsonSerializerSettings { ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor });

            this.ParseSpecialCharacters(this.defaultLanguage);
        }

        /// <summary>
        /// The culture comes from the registered ICultureProvider. The CultureProvider class caches
        /// its result, so a new language choice needs its Reset before this reload.
        /// </summary>
        public override void Renew()
        {
            this.language.Clear();
            this.defaultLanguage.Clear();
            this.UpdateLocaFromLocalData();
        }

        protected override string GetDefaultLanguageLoca(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                Debug.LogError("A localization key is empty! Probably a missing item description");
                return string.Empty;
            }

            if (this.defaultLanguage.ContainsKey(key))
            {
                return this.defaultLanguage[key];
            }

            return key;
        }

        /// <summary>
        /// Maps "[b]Win[/b]" to "&lt;b&gt;Win&lt;/b&gt;". Keys are copied to a list first, so the
        /// loop writes values without enumerating the dictionary's own key collection.
        /// </summary>
        private void ParseSpecialCharacters(Dictionary<string, string> language)
        {
            if (language == null)
            {
                return;
            }

            foreach (var key in language.Keys.ToList())
            {
                language[key] = language[key].Replace('[', '<');
                language[key] = language[key].Replace(']', '>');
            }
        }

        private void UpdateLocaFromLocalData()
        {
            var culture = CultureProvider.Get();
            var assets = IoC.Get<ILocaAssetProvider>().Get(culture);
            // The asset provider returns the selected asset at index 0 and the fallback at index
            // 1. This order matches Update's parameters.
            Update(assets[0], assets[1]);
        }
    }
}
