/*
 * Fills a tabbed horizontal selector with build menu entries and manages one tooltip at a time.
 * Show keeps only tabs that have entries, and the tab ids passed back by the selector index that
 * filtered list. UpdateTab must therefore rebuild the same filtered order. Each entry's drag is
 * disabled, and its disabled-drag callback decides what happens: an available entry raises
 * EnterDrag, an entry ready to unlock is unlocked, and any other entry shows a fly-up text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Framework.Presentation;
using Evmefen.Framework.Platform.EventSystem;
using UnityEngine.Events;

namespace Evmefen.Prilaza.Presentation.Features.Main.BuildMenu
{
	public class BuildMenuController : MonoBehaviour
	{
		public HorizontalItemSelectView BuildingSelect;
		public GameObject TooltipPanel;

		/// <summary>
		/// The parent that currently holds tooltip content. It is null while the tooltip is hidden.
		/// </summary>
		Transform currentTooltipParent = null;

		public void Show(Dictionary<BuildMenuTabWrapper, List<BuildMenuEntryWrapper>> data)
		{
			var tabs = new List<BuildMenuTabWrapper>();
			// Runs parallel to tabs and holds the number of entries in each kept tab.
			var tabCounter = new List<int>();

			foreach (var item in data)
			{
				if (item.Value.Count > 0)
				{
					tabs.Add(item.Key);
					tabCounter.Add(item.Value.Count);
				}
			}

			BuildingSelect.Show(
				tabCounter,
				false,
				(tabId, tab) => {
					IoC.Get<IIconSetter>().SetIcon(tabs[tabId].Entity.Icon, tab.Icon);

					// Update NEW Badge
					tab.NewBadgePanel.SetActive(tabs[tabId].NewCounter > 0);
					tab.NewBadgeText.text = tabs[tabId].NewCounter.ToString();
				},
				(tabId, id, go) => {
					// tabId indexes the filtered tab list and id indexes that tab's entry list.
					var buildingEntry = data[tabs[tabId]][id];
					var entryView = go.GetComponent<BuildMenuEntryView>();
					entryView.Init(buildingEntry);

					var flyUpView = go.GetComponent<FlyUpView>();
					flyUpView.Init(IoC.Get<ILoca>().Get("_INTERFACE_FLYOUT_NOT_SELECTABLE_TRAINING_"));

					var dragController = go.GetComponent<DragController>();
					// With dragging disabled, a drag attempt goes through OnDragDisabled, which
					// chooses the action below.
					dragController.IsDisabled = true;
					dragController.OnDragDisabled = new UnityEngine.Events.UnityAction(() =>
						{
							HideTooltip();
							if (buildingEntry.IsAvailable)
							{
								IoC.Get<IEventSystem>().Notify(new BuildMenuEventPayload(BuildMenuEvents.EnterDrag, buildingEntry));
								Debug.Log("Start Drag of Gebaeude!");
							}
							else if (buildingEntry.IsReadyToUnlock)
							{
								entryView.Unlock();
							}
							else
							{
								flyUpView.SpawnFlyUpText();
							}
						});
				}
				);

			BuildingSelect.OnShowCompleted = () =>
			{
				IoC.Get<IEventSystem>().Notify(ScreenTyp.Main_Baumenu);
			};
		}


		public void UpdateTab(Dictionary<BuildMenuTabWrapper, List<BuildMenuEntryWrapper>> data)
		{
			var activetabs = new List<BuildMenuTabWrapper>();

			foreach (var item in data)
			{
				if (item.Value.Count > 0)
				{
					activetabs.Add(item.Key);
				}
			}

			// Filtering the same way as Show makes CurrentTab point at the same tab, provided the
			// dictionary's entries and order are unchanged.
			var counter = activetabs[BuildingSelect.CurrentTab].NewCounter;

			var tab = BuildingSelect.GetCurrentTab();
			tab.NewBadgePanel.SetActive(counter > 0);
			tab.NewBadgeText.text = counter.ToString();
		}

		/// <summary>
		/// Works as a toggle. A second call with the same parent hides the tooltip, and a call with
		/// a different parent clears the old one before showing the panel for the new parent.
		/// </summary>
		public void ShowTooltip(Transform tooltipParent)
		{
			if (currentTooltipParent == null)
			{
				TooltipPanel.SetActive(true);
				currentTooltipParent = tooltipParent;
			}
			else if (currentTooltipParent != tooltipParent)
			{
				HideTooltip();
				TooltipPanel.SetActive(true);
				currentTooltipParent = tooltipParent;
			}
			else
			{
				HideTooltip();
			}
		}

		public void HideTooltip()
		{
			if (currentTooltipParent != null)
			{
				// Tooltip content lives as children of the parent, so hiding destroys every child
				// of it.
				foreach (Transform child in currentTooltipParent)
				{
					Destroy(child.gameObject);
				}
			}
			TooltipPanel.SetActive(false);
			currentTooltipParent = null;
		}

		public void Hide()
		{
			BuildingSelect.Hide();
		}
	}
}
