/*
 * Wraps another ILoca and runs the result of every lookup through a Parser with the color
 * transformator, so color tokens in translations come out as color tags. Update and Renew are
 * passed straight to the wrapped instance without any parsing.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Framework.Platform.Parser;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Loca.RichText
{
    public class TransformatorLoca : ILoca
    {
        private readonly ILoca loca;
        private readonly IParser parser;
        private readonly List<ITokenTransformator> transformators = new List<ITokenTransformator>();

        public TransformatorLoca(ILoca loca)
        {
            this.loca = loca;
            parser = new Parser();
            // The color map is built once here, so colors added to ColorProvider after
            // construction are not recognized.
            transformators.Add(new ColorProviderTokenTransformator());
        }

        public String Get(String key)
        {
            var str = loca.Get(key);
            return parser.Parse(str, transformators);
        }

        public String Get(String key, params ILocaVar[] values)
        {
            var str = loca.Get(key, values);
            return parser.Parse(str, transformators);
        }

        public String Get(String key, params String[] values)
        {
            var str = loca.Get(key, values);
            return parser.Parse(str, transformators);
        }

        /// <summary>
        /// Default-language texts are parsed in the same way as current-language texts.
        /// </summary>
        public string GetDefaultLanguageLoca(String key, params ILocaVar[] values)
        {
            var str = loca.GetDefaultLanguageLoca(key, values);
            return parser.Parse(str, transformators);
        }

        public void Update(TextAsset translation, TextAsset defaultTranslation)
        {
            loca.Update(translation, defaultTranslation);
        }

        public void Renew()
        {
            loca.Renew();
        }
    }
}
