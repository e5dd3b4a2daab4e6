/*
 * Turns a named texture from the "assets" bundle into a sprite, loading it asynchronously in a
 * coroutine started on Bootstrap. Two static collections share loads by name: a request for a name
 * already loading waits, then reads the cache. Every path ends by invoking the callback, with null
 * on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evmefen.Framework.Platform;
using AssetBundles;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
    public class SpriteProvider : ISpriteProvider
    {
        public void Get(string spriteName, Action<Sprite> callback)
        {
            if(String.IsNullOrEmpty(spriteName))
            {
                Debug.LogError("No SpriteProvider name is found.");
                callback(null);
                return;
            }
            Bootstrap.Instance.StartCoroutine (LoadTutorialAnchor (spriteName, callback));
        }

        private IEnumerator LoadTutorialAnchor(string spriteName, Action<Sprite> callback)
        {
            // Polls once per frame. When the other load finishes, a success is served from the
            // cache below; a failure is not cached, so this request loads again.
            while(CurrentArrowsInLoadProcessList.Contains(spriteName))
            {
                yield return null;
            }

            if(Cache.ContainsKey(spriteName))
            {
                callback(Cache[spriteName]);
                yield break;
            }

            AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync ("assets", spriteName, typeof(Texture2D));
            // The name is marked before yielding, so requests arriving during the load wait above.
            CurrentArrowsInLoadProcessList.Add(spriteName);
            yield return request;

            if(request == null)
            {
                Debug.LogError("SpriteProvider could not be found: " + spriteName);
                CurrentArrowsInLoadProcessList.Remove(spriteName);
                callback(null);
                yield break;
            }
            Texture2D assetTexture = request.GetAsset<Texture2D> ();
            if(assetTexture == null)
            {
                Debug.LogError("SpriteProvider could not be found: " + spriteName);
                CurrentArrowsInLoadProcessList.Remove(spriteName);
                callback(null);
                yield break;
            }
            // Uses the full texture rect, a centred pivot and 100 pixels per unit, so a 200x100
            // texture becomes a 2x1 unit sprite.
            Sprite sprite = Sprite.Create(assetTexture, new Rect(0.0f, 0.0f, assetTexture.width, assetTexture.height), new Vector2(0.5f, 0.5f), 100f);
            Cache.Add(spriteName, sprite);
            CurrentArrowsInLoadProcessList.Remove(spriteName);
            callback(sprite);
        }

        /// <summary>
        /// Both collections are static, so in-progress names and cached sprites are shared across
        /// all provider instances, and cached sprites are never removed.
        /// </summary>
        static readonly List<string> CurrentArrowsInLoadProcessList = new List<string>();
        static readonly Dictionary<string, Sprite> Cache = new Dictionary<string, Sprite>();
    }
}
