/*
 * Loads hover icons for UI images from the bundle named by AssetBundleNameSuffix. HoverIcons maps
 * each HoverIconTyp to an icon name, and each loaded sprite is cached. Loading runs as a coroutine
 * on Bootstrap, so the image is set whenever the sprite arrives rather than during SetIcon.
 */
using Evmefen.Prilaza.Presentation.SerializableDictionaries;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using UnityEngine.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Evmefen.Prilaza.Presentation
{
    public class HoverIconLoader : SingletonMonoBehaviour<HoverIconLoader>
    {
        public HoverIconDictionary HoverIcons;
        private const string AssetBundleNameSuffix = "assets";
        private readonly Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();
        private readonly List<string> currentIconsInLoadProcessList = new List<string>();

        public void SetIcon(HoverIconTyp typ, Image target)
        {
            // None means no icon, and the target image is left unchanged.
            if (typ == HoverIconTyp.None)
                return;

            var iconName = HoverIcons[typ];
            Bootstrap.Instance.StartCoroutine(GetIconFromBundle(iconName, AssetBundleNameSuffix, sprite => OnHoverIconLoaded(target, sprite)));
        }

        public void ClearCache()
        {
            cache.Clear();
        }

        private void OnHoverIconLoaded(Image image, Sprite obj)
        {
            image.sprite = obj;
        }

        private IEnumerator GetIconFromBundle(string iconName, string assetBundleName, Action<Sprite> callback)
        {
            // The key combines bundle and icon, so icon Star gives assets_Star; a request for a
            // key that is already loading waits here and then reads the cache.
            string itemEntry = assetBundleName + "_" + iconName;
            while (currentIconsInLoadProcessList.Contains(itemEntry))
            {
                yield return null;
            }

            if (cache.ContainsKey(itemEntry))
            {
                callback.Invoke(cache[itemEntry]);
                yield break;
            }

            // No yield lies between the wait loop and adding the key, so on Unity's single main
            // thread two coroutines can't both start loading the same icon.
            var request = AssetBundleManager.LoadAssetAsync(assetBundleName, iconName, typeof(Texture2D));

            currentIconsInLoadProcessList.Add(itemEntry);
            
            while (!request.IsDone())
            {
                yield return null;
            }
            
            currentIconsInLoadProcessList.Remove(itemEntry);
            
            Sprite sprite = request.GetAsset<Sprite>();
            // If the bundle holds a texture instead of a sprite, a sprite covering the whole
            // texture is built with its pivot at the bottom-left corner.
            if (sprite == null)
            {
                Texture2D texture = request.GetAsset<Texture2D>();
                if (texture == null)
                {
                    Debug.LogError("No graphic asset (sprite or texture) with name: '" + iconName + "' could be found in " + assetBundleName);
                    // On failure the callback is never invoked and nothing is cached, so a later
                    // request tries again.
                    yield break;
                }
                sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }
            sprite.name = itemEntry;

            cache.Add(itemEntry, sprite);
            callback.Invoke(sprite);
        }
    }
}
