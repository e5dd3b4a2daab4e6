/*
 * Finds the translation text assets for a culture selection. It looks either in Resources under
 * "Localization/" or in a given AssetBundle, trying the culture's full name and then its parent's
 * name. It always returns a two-element array: the selected asset, replaced by the fallback asset
 * when none exists, and then the fallback asset.
 */
using System.Globalization;
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Loca
{
    public class LocaAssetProvider : ILocaAssetProvider
    {
        public TextAsset[] Get(CultureInfoWrapper culture)
        {
            var selected = this.GetTextAsset(culture.SelectedCulture);

            var fallback = this.GetTextAsset(culture.FallbackLanguage);

            // Without a selected-language file, both entries are the fallback asset, so lookups
            // still resolve in the fallback language.
            if (selected == null)
            {
                selected = fallback;
            }

            return new[] { selected, fallback };
        }

        public TextAsset[] Get(CultureInfoWrapper culture, AssetBundle bundle)
        {
            TextAsset selected = this.GetTextAsset(culture.SelectedCulture, bundle);

            TextAsset fallback = this.GetTextAsset(culture.FallbackLanguage, bundle);

            if (selected == null)
            {
                selected = fallback;
            }

            return new[] { selected, fallback };
        }

        /// <summary>
        /// This checks the name exactly as given, with no parent lookup; callers such as
        /// CultureProvider try the parent themselves.
        /// </summary>
        public bool HasLanguage(string locaKey)
        {
            return Resources.Load<TextAsset>("Localization/" + locaKey) != null;
        }

        private TextAsset GetTextAsset(CultureInfo culture)
        {
            var textAsset = Resources.Load<TextAsset>("Localization/" + culture.Name);

            // For "de-AT" this tries "de-AT" and then "de". The parent step is skipped when the
            // parent is the invariant culture, as for a neutral culture like "de".
            if (textAsset == null && culture.Parent != CultureInfo.InvariantCulture)
            {
                textAsset = Resources.Load<TextAsset>("Localization/" + culture.Parent.Name);
            }

            return textAsset;
        }

        /// <summary>
        /// Same lookup as above, but asset names in the bundle are the bare culture names, without
        /// the "Localization/" folder.
        /// </summary>
        private TextAsset GetTextAsset(CultureInfo culture, AssetBundle bundle)
        {
            var textAsset = bundle.LoadAsset<TextAsset>(culture.Name);

            if (textAsset == null && culture.Parent != CultureInfo.InvariantCulture)
            {
                textAsset = bundle.LoadAsset<TextAsset>(culture.Parent.Name);
            }

            return textAsset;
        }
    }
}
