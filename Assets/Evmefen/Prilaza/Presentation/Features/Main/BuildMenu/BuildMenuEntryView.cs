/*
 * Drives a single build-menu entry. BuildMenuEntryView shows the name, icon, build limit,
 * requirement, cost and lock state of a BuildMenuEntryWrapper and reacts to clicks. A click either
 * unlocks the entry or spawns a BuildMenuEntryTooltipView and a clip object under TooltipParent,
 * then pushes the tooltip back inside the right screen edge. Results go out through IEventSystem
 * as BuildMenuEventPayload objects: ShowTooltip with the parent transform, and UnlockBuilding with
 * the entity's unique id.
 */
using System;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Main.BuildMenu
{
    /// <summary>
    /// Event is always set; each constructor fills at most one of the other fields and leaves the
    /// rest null.
    /// </summary>
    public class BuildMenuEventPayload
    {
        public BuildMenuEvents Event;
        public string BuildingUniqueId;
        public Transform TooltipParent;
        public BuildMenuEntryWrapper BuildMenuEntryWrapper;

        public BuildMenuEventPayload(BuildMenuEvents @event)
        {
            Event = @event;
        }

        public BuildMenuEventPayload(BuildMenuEvents @event, string uniqueId) : this(@event)
        {
            BuildingUniqueId = uniqueId;
        }

        public BuildMenuEventPayload(BuildMenuEvents @event, Transform tooltipParent) : this(@event)
        {
            TooltipParent = tooltipParent;
        }

        public BuildMenuEventPayload(BuildMenuEvents @event, BuildMenuEntryWrapper buildMenuEntryWrapper) : this(@event)
        {
            BuildMenuEntryWrapper = buildMenuEntryWrapper;
        }
    }

    public class BuildMenuEntryView : MonoBehaviour
    {
        public Text Name;
        public Image Icon;
        public GameObject AmountPanel;
        public Text Amount;
        public GameObject CashCostsIcon;
        public GameObject CoinCostsIcon;
        public Text Costs;
        public Text RequirementLabel;
        public GameObject RequirementPanel;
        public Text Requirement;
        public GameObject Lock;
        public GameObject NewBadge;
        public Animator LockAnimator;
        public DragController DragController;

        public GameObject TooltipPrefab;
        public GameObject TooltipClipPrefab;

        public Transform TooltipParent;

        /// <summary>
        /// Holds the wrapper from the last Init. Unlock, OnClicked and AfterUnlockAnimation all
        /// dereference it, so Init must run first.
        /// </summary>
        private BuildMenuEntryWrapper current;

        public string BuildingUniqueId
        {
            // Empty string before the first Init.
            get { return current != null ? current.UniqueId : string.Empty; }
        }

        public void Init(BuildMenuEntryWrapper entryWrapper)
        {
            current = entryWrapper;

            Name.text = IoC.Get<ILoca>().Get(entryWrapper.Entity.Name);
            IoC.Get<IIconSetter>().SetIcon(entryWrapper.Entity.Icon, Icon);

            // Update Amount
            var displayMaxAmount = entryWrapper.HasLimit && !entryWrapper.IsFirstTimeLocked;
            ShowBaulimit(displayMaxAmount, entryWrapper.CountOfInstances, entryWrapper.CountMaxBauLimit);

            // Update Requirement
            var displayRequirement = !entryWrapper.IsFinalLocked && !entryWrapper.IsRequirementsMet;
            ShowRequirements(displayRequirement, entryWrapper.VorbedinungClublevel);

            // Update Costs 
            ShowCosts(entryWrapper);

            // Update Icon color
            var lockedIcon = entryWrapper.IsFirstTimeLocked || entryWrapper.IsFinalLocked;
            // The icon is greyed out for both first-time and final locks, but only a first-time
            // lock shows the Lock object.
            Icon.color = lockedIcon ? SingletonMonoBehaviour<ColorProvider>.Instance.DisabledBaumenuGebaeude : Color.white;
            
            // The new badge marks entries that are temporarily locked but already ready to unlock.
            NewBadge.SetActive(entryWrapper.IsTemporaryLocked && entryWrapper.IsReadyToUnlock);

            Lock.SetActive(entryWrapper.IsFirstTimeLocked);

            // The animator gets UnlockReady when the entry can be unlocked now, otherwise Lock.
            if (entryWrapper.IsFirstTimeLocked)
            {
                if (entryWrapper.IsReadyToUnlock)
                {
                    LockAnimator.SetTrigger("UnlockReady");
                }
                else
                {
                    LockAnimator.SetTrigger("Lock");
                }
            }
        }

        public void Unlock()
        {
            // Read before current.Unlock() so the branch follows the state the entry had when it
            // was clicked.
            var firstTimeLock = current.IsFirstTimeLocked;
            current.Unlock();

            // For a first-time lock, the refresh and the event wait until LockView.OnUnlock runs
            // the stored callback. Otherwise they happen at once.
            if (firstTimeLock)
            {
                LockAnimator.SetTrigger("Unlock");
                Lock.GetComponent<LockView>().Callback = AfterUnlockAnimation;
            }
            else
            {
                AfterUnlockAnimation();
            }
        }

        public void OnClicked()
        {
            // An entry that is ready to unlock is unlocked by the click and shows no tooltip.
            if (current.IsReadyToUnlock)
            {
                Unlock();
                return;
            }

            var tooltipLeft = Instantiate(TooltipPrefab);
            tooltipLeft.transform.SetParent(TooltipParent, false);
            tooltipLeft.GetComponent<BuildMenuEntryTooltipView>().Init(current);

            var tooltipClip = Instantiate(TooltipClipPrefab);
            tooltipClip.transform.SetParent(TooltipParent, false);

            // Clip tooltip screen border
            var corners = new Vector3[4];
            var rectTransform = tooltipLeft.GetComponent<RectTransform>();
            rectTransform.GetWorldCorners(corners);

            var x1 = corners.Min(x => x.x);
            var x2 = corners.Max(x => x.x);

            // Extra width comes from this entry's own x scale. A 200-unit-wide tooltip under an
            // entry scaled 0.8 gives 200 * 0.2 * 0.5 = 20.
            var tooltipWidth = (x2 - x1)*(1 - transform.localScale.x)*0.5f;

            // With x2 at 1000, an extra width of 20 and a 1010-pixel screen, 1020 exceeds 1010 and
            // the tooltip moves 10 to the left. Only the right edge is compared.
            if (x2 + tooltipWidth > Screen.width)
            {
                tooltipLeft.transform.position += new Vector3(Screen.width - (x2 + tooltipWidth), 0, 0);
            }


            IoC.Get<IEventSystem>()
                .Notify(new BuildMenuEventPayload(BuildMenuEvents.ShowTooltip, TooltipParent));
        }

        /// <summary>
        /// Runs Init again so the view shows the wrapper's state after the unlock before the event
        /// goes out.
        /// </summary>
        public void AfterUnlockAnimation()
        {
            Init(current);

            IoC.Get<IEventSystem>()
                .Notify(new BuildMenuEventPayload(BuildMenuEvents.UnlockBuilding, current.Entity.UniqueId));
        }


        private void HideRequirements()
        {
            RequirementLabel.gameObject.SetActive(false);
            RequirementPanel.SetActive(false);
        }

        private void ShowRequirements(bool setActive, int requiredLevel)
        {
            RequirementLabel.gameObject.SetActive(setActive);
            RequirementPanel.SetActive(setActive);
            
            if(!setActive){ return;}

            Requirement.text = requiredLevel.ToString();
            RequirementLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_BAUMENUE_TITLE_REQUIRED_LEVEL_");
        }

        private void HideCosts()
        {
            Costs.gameObject.SetActive(false);
            CashCostsIcon.SetActive(false);
            CoinCostsIcon.SetActive(false);
        }

        private void ShowCosts(BuildMenuEntryWrapper entryWrapper)
        {
            // The && short-circuits below keep Costs.Type from being read when Costs is null,
            // because showCosts is then false.
            var hasValidCosts = entryWrapper.Costs != null;
            // Costs show for entries that are ready to leave a temporary lock, or for available
            // entries.
            var lockedWithCosts = entryWrapper.IsReadyToUnlock && entryWrapper.IsTemporaryLocked;
            var unlockedWithCosts = entryWrapper.IsAvailable;
            var showCosts = hasValidCosts && (lockedWithCosts || unlockedWithCosts);

            Costs.gameObject.SetActive(showCosts);
            CashCostsIcon.SetActive(showCosts && entryWrapper.Costs.Type == ResourceType.Euro);
            CoinCostsIcon.SetActive(showCosts && entryWrapper.Costs.Type == ResourceType.PrilazaCoins);

            if(!showCosts) { return;}

            // Red marks costs the player cannot afford. The value is plain ToString, unlike the
            // tooltip's cash formatting.
            Costs.color = entryWrapper.CanAfford ? Color.white : Color.red;
            Costs.text = entryWrapper.Costs.Value.ToString();
        }

        private void ShowBaulimit(bool setActive, int instances, int max)
        {
            AmountPanel.SetActive(setActive);
            
            if(!setActive){ return;}

            Amount.text = new XofYLocaVar(instances, max, true).GetValue();
        }
    }
}
