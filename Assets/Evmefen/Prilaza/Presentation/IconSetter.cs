/*
 * Sets sprites on UI images from icon names, picking a default when a building or item has no icon
 * of its own. Every public path ends in LoadImage, which loads from the "assets" bundle through a
 * coroutine on Bootstrap, uses a per-instance cache and assigns the sprite when it arrives.
 * Defaults come from defaultIcons, either by key or through GetDefaultIcon, which matches a type
 * name against the keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Services;
using UnityEngine;
using UnityEngine.UI;
using EntityType = Evmefen.Shared.Enums.EntityType;
using Object = UnityEngine.Object;

namespace Evmefen.Prilaza.Presentation
{
    public class IconSetter : IIconSetter
    {
        private const string SpielsystemKey = "spielsystem";
        
        /// <summary>
        /// Maps a lowercase type-name fragment to the default icon for items without their own;
        /// trainingsitem and standardtrainingsitem share a value, so their match order doesn't
        /// matter.
        /// </summary>
        private readonly Dictionary<string, string> defaultIcons = new Dictionary<string, string>
        {
            {SpielsystemKey, "Item_spielsystem_001"},
            {"taktik", "Item_taktikanweisung_001"},
            {"coinpaket", "Item_coinpaket_001"},
            {"cashpaket", "Item_cashpaket_001"},
            {"lootbox", "Item_lootbox_001"},
            {"spielerfaehigkeit", "Item_spielerfaehigkeit_001"},
            {"itembg", "itembg_001"},
            {"standardtrainingsitem", "Item_standardtrainingsitem_001"},
            {"erholungsitem", "Item_erholungsitem_001"},
            {"faehigkeitsitem", "Item_faehigkeitsitem_001"},
            {"konditionsitem", "Item_konditionsitem_001"},
            {"zwischenitem", "Item_zwischenitem_001"},
            {"trainingsitem", "Item_standardtrainingsitem_001"},
            {"gebaeude", "Item_gebaeude_001"},
            {"tab", "Item_tab_001"},
        };

        private const string AssetBundleNameSuffix = "icons";

        private readonly Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();
        private readonly List<string> currentIconsInLoadProcessList = new List<string>();

        private const string FallbackIcon = "spielsystem";

        public void SetIcon(Gebaeude gebaeude, Image target)
        {
            // A missing building and an empty icon name both fall back to the gebaeude default.
            if (gebaeude == null || string.IsNullOrEmpty(gebaeude.Icon))
            {
                SetIcon(defaultIcons["gebaeude"], target);
                return;
            }
            SetIcon(gebaeude.Icon, target);
        }

        public void SetIcon(Item item, Image target)
        {
            // Null items get the spielsystem default, and items without an icon get one from their
            // type name: TaktikItemOffensiv becomes taktikitemoffensiv, matches taktik and loads
            // Item_taktikanweisung_001.
            if (item == null)
            {
                SetIcon(defaultIcons[SpielsystemKey], target);
                return;
            }

            if (string.IsNullOrEmpty(item.Icon))
            {
                SetIcon(GetDefaultIcon(item.Type.ToString()), target);
                return;
            }

            SetIcon(item.Icon, target);
        }

        public void SetIconBg(Item item, Image target)
        {

            // item must not be null, since its Type is read first; training items pick a
            // background by their training type, while the package, ability, loot box and tactic
            // types below share itembg_005.
            switch (item.Type)
            {
                case EntityType.TrainingsItem:
                    var title = item as TrainingsItem;
                    if (title.Typ == TrainingsitemTyp.Standardtraining)
                        SetIcon("itembg_002", target);
                    else if (title.Typ == TrainingsitemTyp.Formationstraining)
                        SetIcon("itembg_003", target);
                    else if (title.Typ == TrainingsitemTyp.Konditionstraining)
                        SetIcon("itembg_001", target);
                    else if (title.Typ == TrainingsitemTyp.Faehigkeitstraining)
                        SetIcon("itembg_004", target);
                    else if (title.Typ == TrainingsitemTyp.Erholung)
                        SetIcon("itembg_005", target);
                    else
                        LoadImage(GetDefaultIcon("itembg"), target);
                    break;

                case EntityType.CoinPaket:
                case EntityType.CashPaket:
                case EntityType.Spielerfaehigkeit:
                case EntityType.LootboxRef:
                case EntityType.TaktikItemOffensiv:
                case EntityType.TaktikItemDefensiv:
                SetIcon("itembg_005", target);
                    break;

                // GetDefaultIcon("itembg") finds the itembg key and yields itembg_001; this path
                // goes straight to LoadImage, skipping SetIcon's target and empty-name checks.
                default:
                LoadImage(GetDefaultIcon("itembg"), target);
                    break;
            }
        }

        public void SetIcon(string iconName, Image target)
        {
            if (target == null)
            {
                Debug.LogError($"The Target Image can not be null for iconName {iconName}");
                return;
            }
            // An empty or null name loads Item_spielsystem_001 instead.
            if (string.IsNullOrEmpty(iconName))
                LoadImage(defaultIcons[SpielsystemKey], target);
            else
                LoadImage(iconName, target);
        }

        /// <summary>
        /// Sprites already assigned to images stay in place; later requests load again from the
        /// bundle.
        /// </summary>
        public void ClearCache()
        {
            cache.Clear();
        }

        private void LoadImage(string itemName, Image target)
        {
            // target is checked when the sprite arrives, and Unity's overloaded null test also
            // catches an Image destroyed while the load ran.
            Bootstrap.Instance.StartCoroutine(GetIconFromBundle(itemName, "assets", sprite =>
            {
                if (target != null)
                    target.sprite = sprite;
            }));
        }

        private IEnumerator GetIconFromBundle(string iconName, string assetBundleName, Action<Sprite> callback)
        {
            // Requests for a key that is already loading wait here and then take the sprite from
            // the cache; with no yield between the wait and the Add below, only one coroutine at a
            // time loads a given key.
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

            var request = AssetBundleManager.LoadAssetAsync(assetBundleName, iconName, typeof(Texture2D));
            
            currentIconsInLoadProcessList.Add(itemEntry);

            while (!request.IsDone())
            {
                yield return null;
            }

            currentIconsInLoadProcessList.Remove(itemEntry);
            
            Sprite sprite = request.GetAsset<Sprite>();
            // A texture is turned into a full-size sprite with a bottom-left pivot; if neither
            // asset type exists, the error is logged, the callback never runs and nothing is
            // cached.
            if (sprite == null)
            {
                Texture2D texture = request.GetAsset<Texture2D>();
                if (texture == null)
                {
                    Debug.LogError("No graphic asset (sprite or texture) could be found in " + assetBundleName);
                    yield break;
                }
                sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            }
            sprite.name = itemEntry;

            cache.Add(itemEntry, sprite);
            callback.Invoke(sprite);
        }

        private string GetDefaultIcon(string iconName)
        {
            foreach (var kvp in defaultIcons)
            {
                // Returns the value of the first key, in the dictionary's enumeration order, found
                // inside the lowercased name, or the spielsystem icon when none matches; iconName
                // must not be null.
                if (iconName.ToLower().Contains(kvp.Key))
                {
                    return kvp.Value;
                }
            }

            return defaultIcons[SpielsystemKey];
        }
    }
}
