/*
 * Chooses the culture that localization runs in and caches it. Get prefers the language saved in
 * player prefs, then the device's system language mapped by the switch below, then en-GB. A
 * candidate is accepted only when the loca asset provider reports a file for its exact name or its
 * parent's name. The resulting wrapper of selected, system and fallback cultures is built once and
 * returned on every later call until Reset clears it. A changed language choice therefore takes
 * effect only after Reset and a fresh Get.
 */
using System.Globalization;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Loca
{
    public class CultureProvider : ICultureProvider
    {
        /// <summary>
        /// Used both as the last resort for the selection and as the FallbackLanguage in every
        /// wrapper, so the fallback translation table always comes from this culture.
        /// </summary>
        private readonly CultureInfo fallbackLanguage = new CultureInfo("en-GB");

        /// <summary>
        /// The cached selection. It is null until the first Get and again after Reset.
        /// </summary>
        private CultureInfoWrapper currentCultureInfo;

        /// <summary>
        /// Maps Unity's SystemLanguage to one specific culture per language, e.g. Chinese to
        /// zh-Hans and Norwegian to nb-NO. Languages without a case get en-GB through the default.
        /// </summary>
        public static CultureInfo SystemlanguageToCultureInfo(SystemLanguage lang)
        {
            switch(lang)
            {
                case SystemLanguage.Afrikaans:
                    return new CultureInfo("af-ZA");
                case SystemLanguage.Arabic:
                    return new CultureInfo("ar-SA");
                case SystemLanguage.Basque:
                    return new CultureInfo("eu-ES");
                case SystemLanguage.Belarusian:
                    return new CultureInfo("be-BY");
                case SystemLanguage.Bulgarian:
                    return new CultureInfo("bg-BG");
                case SystemLanguage.Catalan:
                    return new CultureInfo("ca-es");
                case SystemLanguage.Chinese:
                    return new CultureInfo("zh-Hans");
                case SystemLanguage.Czech:
                    return new CultureInfo("cs-CZ");
                case SystemLanguage.Danish:
                    return new CultureInfo("da-DK");
                case SystemLanguage.Dutch:
                    return new CultureInfo("nl-NL");
                case SystemLanguage.English:
                    return new CultureInfo("en-GB");
                case SystemLanguage.Estonian:
                    return new CultureInfo("et-ee");
                case SystemLanguage.Faroese:
                    return new CultureInfo("fo-FO");
                case SystemLanguage.Finnish:
                    return new CultureInfo("fi-FI");
                case SystemLanguage.French:
                    return new CultureInfo("fr-FR");
                case SystemLanguage.German:
                    return new CultureInfo("de-DE");
                case SystemLanguage.Greek:
                    return new CultureInfo("el-gr");
                case SystemLanguage.Hebrew:
                    return new CultureInfo("he-IL");
                case SystemLanguage.Hungarian:
                    return new CultureInfo("hu-HU");
                case SystemLanguage.Icelandic:
                    return new CultureInfo("is-IS");
                case SystemLanguage.Indonesian:
                    return new CultureInfo("id-ID");
                case SystemLanguage.Italian:
                    return new CultureInfo("it-IT");
                case SystemLanguage.Japanese:
                    return new CultureInfo("ja-JP");
                case SystemLanguage.Korean:
                    return new CultureInfo("ko-KR");
                case SystemLanguage.Latvian:
                    return new CultureInfo("lv-LV");
                case SystemLanguage.Lithuanian:
                    return new CultureInfo("lt-LT");
                case SystemLanguage.Norwegian:
                    return new CultureInfo("nb-NO");
                case SystemLanguage.Polish:
                    return new CultureInfo("pl-PL");
                case SystemLanguage.Portuguese:
                    return new CultureInfo("pt-PT");
                case SystemLanguage.Romanian:
                    return new CultureInfo("ro-RO");
                case SystemLanguage.Russian:
                    return new CultureInfo("ru-RU");
                case SystemLanguage.SerboCroatian:
                    return new CultureInfo("hr-HR");
                case SystemLanguage.Slovak:
                    return new CultureInfo("sk-SK");
                case SystemLanguage.Slovenian:
                    return new CultureInfo("sl-SI");
                case SystemLanguage.Spanish:
                    return new CultureInfo("es-ES");
                case SystemLanguage.Swedish:
                    return new CultureInfo("sv-SE");
                case SystemLanguage.Thai:
                    return new CultureInfo("th-TH");
                case SystemLanguage.Turkish:
                    return new CultureInfo("tr-TR");
                case SystemLanguage.Ukrainian:
                    return new CultureInfo("uk-UA");
                // Unknown and any unlisted language both end up as en-GB, the same culture as the
                // fallback.
                case SystemLanguage.Unknown:
                    return new CultureInfo("en-GB");
                case SystemLanguage.Vietnamese:
                    return new CultureInfo("vi-VN");
                default:
                    return new CultureInfo("en-GB");
            }
        }

        public CultureInfoWrapper Get()
        {
            if (this.currentCultureInfo != null)
            {
                return this.currentCultureInfo;
            }

            // The saved value is a culture name such as "fr-CA". LocaKeyToCultureInfo turns an
            // empty or unrecognized name into null, so the system language is tried next.
            var saved = IoC.Get<IPritatorPlayerPrefs>().GetSelectedLanguage();
            var provider = IoC.Get<ILocaAssetProvider>();
            var systemLanguage = SystemlanguageToCultureInfo(UnityEngine.Application.systemLanguage);
            var culture = this.LocaKeyToCultureInfo(saved);
            CultureInfo selected = null;

            // The parent check lets a regional choice reuse a language-level file. For example,
            // "fr-CA" is accepted when only "fr" exists, and the selection stays fr-CA. The saved
            // language is checked before the system language.
            if (culture != null
                && (provider.HasLanguage(culture.Name) || provider.HasLanguage(culture.Parent.Name)))
            {
                selected = culture;
            }
            else if (provider.HasLanguage(systemLanguage.Name) || provider.HasLanguage(systemLanguage.Parent.Name))
            {
                selected = systemLanguage;
            }

            // Reached when neither candidate has a translation file.
            if (selected == null)
            {
                selected = this.fallbackLanguage;
            }

            // The system language is stored even when it was not selected.
            this.currentCultureInfo = new CultureInfoWrapper(
                selected,
                systemLanguage,
                this.fallbackLanguage);

            return this.currentCultureInfo;
        }

        public string GetTwoLetterISOLanguageName()
        {
            // This reads the cached selection, or builds it on the first call. For fr-CA it
            // returns "fr".
            return Get().SelectedCulture.TwoLetterISOLanguageName;
        }

        public void Reset()
        {
            // Clears the cache. The next Get re-reads the saved preference and re-checks available
            // assets.
            this.currentCultureInfo = null;
        }

        /// <summary>
        /// CultureInfo.GetCultureInfo throws for names it does not know. Such names are logged and
        /// treated like no saved choice.
        /// </summary>
        private CultureInfo LocaKeyToCultureInfo(string key)
        {
            try
            {
                if (string.IsNullOrEmpty(key))
                {
                    return null;
                }

                return CultureInfo.GetCultureInfo(key);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }
    }
}
