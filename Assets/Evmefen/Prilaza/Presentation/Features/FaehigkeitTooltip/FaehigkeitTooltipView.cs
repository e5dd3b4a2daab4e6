/*
 * Fills and toggles a tooltip for a player ability. UpdateView clears icons spawned earlier and
 * binds the open button to ShowTooltip. It fills the name, rarity and level texts and lets each
 * IItemConfig on the same GameObject update from the item. It then spawns one icon per position,
 * game system or special-action type, using only the first category that has entries, and every
 * icon shows the same bonus for the given level. The tooltip always ends hidden and is shown by
 * the open button, but only after a successful UpdateView has stored an ability.
 */
namespace Evmefen.Prilaza.Presentation.Features.FaehigkeitTooltip
{
    using System;
    using System.Linq;

    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Platform.Loca;
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Evmefen.Prilaza.Presentation.Generic.Configs;
    using Evmefen.Prilaza.Presentation.Loca;
    using Evmefen.Prilaza.Presentation.SerializableDictionaries;
    using Evmefen.Framework.Platform.Extensions;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;

    using UnityEngine;
    using UnityEngine.UI;

#pragma warning disable SA1649 // File name must match first type name
    public class FaehigkeitTooltipView : MonoBehaviour
#pragma warning restore SA1649 // File name must match first type name
    {
        public Text Name;

        public Text Type;

        public Text BadgeText;

        public Text Description;

        public Transform PrefabParent;

        public GameObject SpielsystemPrefab;

        public GameObject PositionPrefab;

        public GameObject SpezialaktionBuffPrefab;

        public RectTransform RotationParent;

        public Button CloseButton;

        /// <summary>
        /// Set by UpdateView; ShowTooltip will not open the tooltip while this is still null.
        /// </summary>
        private Spielerfaehigkeit spielerfaehigkeit;

        private TrainingsItem item;

        public void UpdateView(Spielerfaehigkeit spielerfaehigkeit, TrainingsItem item, int faehigkeitsLevel, Button openButton, TooltipAlignment alignment)
        {
            // Either null argument returns before anything changes, so the previous icons, button
            // listener and texts stay as they were.
            if (spielerfaehigkeit == null)
            {
                Debug.LogError("the Spielerfaehigkeit for the tooltip is null");
                return;
            }

            if (item == null)
            {
                Debug.LogError("the item for the tooltip is null");
                return;
            }

            // Icons from the previous call are removed so that icons from repeated calls do not
            // pile up under PrefabParent.
            var allImmediateChildren = this.PrefabParent.GetAllImmediateChildren();

            foreach (var child in allImmediateChildren)
            {
                Destroy(child.gameObject);
            }

            // RemoveAllListeners also drops any other handler on the open button, which leaves
            // ShowTooltip as its only listener however often UpdateView runs.
            openButton.onClick.RemoveAllListeners();
            openButton.onClick.AddListener(this.ShowTooltip);

            this.spielerfaehigkeit = spielerfaehigkeit;
            this.item = item;
            this.Name.text = IoC.Get<ILoca>().Get(this.spielerfaehigkeit.Name);
            this.Type.text = new FaehigkeitRaritaetToLocaVar(this.spielerfaehigkeit.Raritaetsstufe).GetValue();
            this.BadgeText.text = faehigkeitsLevel.ToString();

            // GetComponents returns every component on this GameObject that implements
            // IItemConfig, and each one refreshes itself from the item.
            var itemConfigs = this.GetComponents<IItemConfig>();

            foreach (var itemConfig in itemConfigs)
            {
                itemConfig.UpdateView(this.item);
            }

            // faehigkeitsLevel is used directly as the key into the per-level strength table, so
            // that table needs an entry for the level. The one bonus it yields is passed to every
            // icon spawned below.
            var bonus = this.spielerfaehigkeit.EffektstaerkeProFaehigkeitslevel[faehigkeitsLevel].Effektstaerke;
            var localizer = IoC.Get<ILoca>();

            var descriptionText = string.Empty;

            // Only one category is shown. Positions take precedence over game systems, which take
            // precedence over special-action types. If all three are empty, no icons are spawned
            // and the description is set to an empty string.
            if (this.spielerfaehigkeit.Position.Count > 0)
            {
                foreach (var itemPosition in this.spielerfaehigkeit.Position)
                {
                    var positionPrefab = this.SpawnPrefab(this.PositionPrefab);
                    var translatedPositionName = IoC.Get<IFussballspielerLocaProvider>().GetFussballspielerPosition(itemPosition);
                    positionPrefab.UpdateView(translatedPositionName, bonus, itemPosition);
                }

                descriptionText = localizer.Get("_INTERFACE_CONTENT_FAEHIGKEIT_TOOLTIP_EFFEKT_MITSPIELER_");
            }
            else if (this.spielerfaehigkeit.Spielsysteme.Any())
            {
                // Builds a lookup of all game systems keyed by UniqueId; ToDictionary throws if
                // two entries share the same id.
                var spielsystemDictionarys = IoC.Get<IDataPackageRepository>().GetAllSpielsystem().ToDictionary(x => x.UniqueId, x => x);
                foreach (var itemSpielsystem in this.spielerfaehigkeit.Spielsysteme)
                {
                    // An id the repository does not know, or one that maps to a null entry, is
                    // skipped without spawning an icon.
                    if (!spielsystemDictionarys.ContainsKey(itemSpielsystem))
                    {
                        continue;
                    }

                    if (spielsystemDictionarys[itemSpielsystem] == null)
                    {
                        continue;
                    }

                    var spielsystemPrefab = this.SpawnPrefab(this.SpielsystemPrefab);
                    var translatedPositionName = localizer.Get(spielsystemDictionarys[itemSpielsystem].Name);
                    spielsystemPrefab.UpdateView(translatedPositionName, bonus, spielsystemDictionarys[itemSpielsystem]);
                }

                descriptionText = localizer.Get("_INTERFACE_CONTENT_FAEHIGKEIT_TOOLTIP_EFFEKT_SPIELSYSTEME_");
            }
            else if (this.spielerfaehigkeit.SpezialaktionTyp.Any())
            {
                foreach (var itemSpezialaktionTyp in this.spielerfaehigkeit.SpezialaktionTyp)
                {
                    var spezialaktionBuffPrefab = this.SpawnPrefab(this.SpezialaktionBuffPrefab);
                    var localeKnowHow = new KnowHowLocaVar(itemSpezialaktionTyp).GetValue();
                    spezialaktionBuffPrefab.UpdateView(localeKnowHow, bonus, itemSpezialaktionTyp);
                }

                descriptionText = localizer.Get("_INTERFACE_CONTENT_FAEHIGKEIT_TOOLTIP_EFFEKT_SPEZIALAKTIONEN_");
            }

            this.Description.text = descriptionText;

            // BottomUp rotates the tooltip 180 degrees about X. RotationParent and the close
            // button get the same local rotation, which cancels the flip for them if they sit
            // under this transform. Normal changes nothing, so it keeps whatever rotation is
            // already set.
            switch (alignment)
            {
                case TooltipAlignment.BottomUp:
                    var rotation = Quaternion.Euler(new Vector3(180, 0, 0));
                    this.transform.localRotation = rotation;
                    this.RotationParent.localRotation = rotation;
                    this.CloseButton.transform.localRotation = rotation;
                    break;
                case TooltipAlignment.Normal:
                    break;
            }

            this.HideTooltip();
        }

        public void ShowTooltip()
        {
            // The activeSelf check skips a redundant SetActive. The null check keeps a tooltip
            // that was never filled from opening.
            if (!this.gameObject.activeSelf && this.spielerfaehigkeit != null)
            {
                this.gameObject.SetActive(true);
            }
        }

        public void HideTooltip()
        {
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
        }

        private FaehigkeitenTooltipIcon SpawnPrefab(GameObject prefab)
        {
            // SetParent with worldPositionStays false keeps the prefab's local layout values under
            // PrefabParent. The caller gets null if the prefab has no FaehigkeitenTooltipIcon.
            var go = Instantiate(prefab);
            go.transform.SetParent(this.PrefabParent, false);
            return go.GetComponent<FaehigkeitenTooltipIcon>();
        }
    }
}
