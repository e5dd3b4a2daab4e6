/*
 * Decides whether a tutorial arrow is shown on a build-menu tab. Evaluate takes the step that
 * focuses the build-menu tab button and finds this tab's index in the parent build menu's item
 * select. It looks up the tab at that index in the build-menu repository map and shows the arrow
 * only if that tab's building list holds the step's required building id and the tab is not
 * toggled on. Every other case resets the component.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class TabTutorialComponent : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            // The tab view and toggle must be on this same object, while the build menu controller
            // may be on any ancestor.
            var tabView = OwnTransform.GetComponent<TabView>();
            var buildController = OwnTransform.GetComponentInParent<BuildMenuController>();
            var toggle = OwnTransform.GetComponent<Toggle>();

            var schritt = schritte.Find(
                m=>
                    m.FocusOnUiElement == ClientUiElements.BaumenuTabButton ||
                    m.FocusOnUiElement == ClientUiElements.BaumenuTabButton);

            if (schritt == null || tabView == null || buildController == null)
            {
                this.ResetComponent();
                return;
            }

            var hasBuilding = HasTabBuilding(schritt, buildController, tabView);
            // Once the tab is toggled on, the arrow is removed, so it only marks a tab that is not
            // yet open.
            if (hasBuilding && !toggle.isOn)
            {
                this.BuildComponent(schritt);
            }
            else
            {
                this.ResetComponent();
            }
        }

        /// <summary>
        /// Turns the tab view into its position in the build menu, then checks whether the tab at
        /// that position lists the building from the step's precondition.
        /// </summary>
        private bool HasTabBuilding(
            TutorialSchritt schritt, BuildMenuController buildController, TabView tab)
        {
            var guid = schritt.Vorbedingung.GebaeudeUniqueId;
            var tabIndex = buildController.BuildingSelect.GetTabIndex(tab);
            var tabData = GetBuildMenuTab(tabIndex);
            var containsGuid = tabData.Entity.Gebaeude.Contains(guid);
            return containsGuid;
        }

        /// <summary>
        /// The key at position tabIndex is taken as the tab, so the map's key order must match the
        /// menu's tab order; for example, index 2 returns the third key. An index at or past the
        /// key count returns null.
        /// </summary>
        private BuildMenuTabWrapper GetBuildMenuTab(int tabIndex)
        {
            var map = IoC.Get<IBuildMenuRepository>().Get();
            if (tabIndex < map.Keys.Count)
            {
                var tab = map.Keys.ElementAt(tabIndex);
                return tab;
            }
            return null;
        }
    }
}
