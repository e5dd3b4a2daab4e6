/*
 * Converts color-name tokens in rich text into color tags. At construction it copies the
 * ColorProvider text colors into a map with lowercase keys and hex string values. Transform then
 * maps a color name to an opening tag and a slashed name to the closing tag. Any other token is
 * returned unchanged.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Platform.Parser;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca.RichText
{
    public class ColorProviderTokenTransformator : ITokenTransformator
    {
        private const char XmlEndChar = '/';
        private const string XmlColorEnd = "/color";
        private const string XmlColorBegin = "color=#{0}";

        // Dictionary key is lowercase
        private readonly Dictionary<String, String> colorDefinition = new Dictionary<string, string>();

        // Constructor
        public ColorProviderTokenTransformator()
        {
            var colorDictionary = ColorProvider.Instance.GetTextColors();

            foreach (var pair in colorDictionary)
                colorDefinition.Add(pair.Key.ToLower(), pair.Value.GetRgbHexString());
        }

        /// <summary>
        /// For a registered color "Heim", the tokens "HEIM" and "heim" both become "color=#" plus
        /// its hex string, and "/heim" becomes "/color". TrimStart strips every leading slash, so
        /// "//heim" also closes the tag.
        /// </summary>
        public string Transform(string tokenContent)
        {
            var tokenWithoutSlash = tokenContent.ToLower();

            if (colorDefinition.ContainsKey(tokenWithoutSlash))
                return String.Format(XmlColorBegin, colorDefinition[tokenWithoutSlash]);

            if (colorDefinition.ContainsKey(tokenWithoutSlash.TrimStart(XmlEndChar)))
                return XmlColorEnd;

            return tokenContent;
        }
    }
}
