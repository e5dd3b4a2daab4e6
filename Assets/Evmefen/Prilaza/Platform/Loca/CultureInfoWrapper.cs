/*
 * Carries the chosen culture, the device's mapped language and the fallback culture.
 * CultureProvider builds it once per selection, and LocaAssetProvider reads its selected and
 * fallback entries.
 */
namespace Evmefen.Prilaza.Platform.Loca
{
    using System.Globalization;

    public class CultureInfoWrapper
    {
        public CultureInfoWrapper(
            CultureInfo selectedCulture,
            CultureInfo systemLanguage,
            CultureInfo fallbackLanguage)
        {
            this.FallbackLanguage = fallbackLanguage;
            this.SelectedCulture = selectedCulture;
            this.SystemLanguage = systemLanguage;
        }

        public CultureInfo SelectedCulture { get; private set; }

        public CultureInfo SystemLanguage { get; private set; }

        public CultureInfo FallbackLanguage { get; private set; }
    }
}
