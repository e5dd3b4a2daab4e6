/*
 * Renders one skill slot of the player detail screen in one of three states: a slot holding a
 * skill (name, level, points toward the next level, progress fill, detail button and tooltip), a
 * slot still locked below a required player strength, or an empty free slot. Init is the single
 * entry point and can run again on the same instance, for example after an upgrade. It resets the
 * upgrade animation to paused and clears the tooltip and detail button listeners before it
 * configures them again. SetupFlyupText wires a tap-to-show text for the two empty states, and
 * SetAnimatorPlayback pauses or resumes the Animator on the same GameObject.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Platform.Loca;
    using Evmefen.Prilaza.Platform.Loca.Vars;
    using Evmefen.Prilaza.Presentation.Features.FaehigkeitTooltip;
    using Evmefen.Prilaza.Presentation.Generic;
    using Evmefen.Prilaza.Presentation.Generic.Configs;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;
    using UnityEngine.UI;

    public class FussballspielerDetailsFaehigkeitView : MonoBehaviour
    {
        public Text Name;
        public Text FaehigkeitLevel;
        public Text XpBar;
        public GameObject LockSymbol;
        public Button FaehigkeitDetailButton;
        public Image ProgressbarFill;
        public GameObject IconGroup;
        public GameObject FreeIcon;
        public FaehigkeitsslotWrapper FaehigkeitsslotWrapper;
        public ButtonStateView FaehigkeitDetailButtonStateView;
        public GameObject TooltipPrefab;
        public Button TooltipButton;
        public Button FlyupTextButton;

        private Animator faehigkeitUpgradeAvailableAnimator;

        /// <summary>
        /// The Animator is fetched lazily on first access and then cached; if none is attached, the
        /// field stays null and the lookup repeats on every access, which SetAnimatorPlayback
        /// treats as "nothing to animate".
        /// </summary>
        private Animator FaehigkeitUpgradeAvailableAnimator =>
            this.faehigkeitUpgradeAvailableAnimator ?? (this.faehigkeitUpgradeAvailableAnimator = GetComponent<Animator>());

        public void Init(FussballspielerCandidate fussballspieler, FaehigkeitsslotWrapper faehigkeitsSlot)
        {
            this.FaehigkeitsslotWrapper = faehigkeitsSlot;
            var hasFaehigkeit = faehigkeitsSlot.Faehigkeit != null;
            // True means the slot is still locked: it is empty and the player's strength is below
            // the slot's unlock strength, e.g. strength 3 with unlock strength 5 gives true, while
            // strength 5 or more gives false and the empty slot counts as free.
            var isFaehigkeitAvailable = fussballspieler.Entity.Spielerstaerke < faehigkeitsSlot.Entity.FreischaltungSpielerstaerke && !hasFaehigkeit;
            var flyupText = string.Empty;

            // Cleared first so the tooltip set up further down does not stack listeners from
            // earlier Init calls on the same button.
            this.TooltipButton.onClick.RemoveAllListeners();
            // Paused by default; only the filled-slot branch turns it back on, when enough points
            // for the next level are collected.
            this.SetAnimatorPlayback(false);

            if (this.FaehigkeitDetailButton != null)
            {
                // Initial value only; for a filled slot this is overwritten below so that the
                // button is disabled at max level.
                this.FaehigkeitDetailButton.interactable = hasFaehigkeit;
            }

            if (this.FreeIcon != null)
            {
                // The free icon appears only for an empty slot that is already unlocked.
                this.FreeIcon.SetActive(!isFaehigkeitAvailable && !hasFaehigkeit);
            }

            if (hasFaehigkeit)
            {
                // was bereits an Faehigkeit versteht ist
                var faehigkeitslevel = faehigkeitsSlot.Entity.Faehigkeitslevel;

                // A level counts as maximal when the per-level table has no entry for the next
                // level, e.g. keys 1..5 and level 5 give no key 6, so isMax is true.
                var isMax = !faehigkeitsSlot.Faehigkeit.EffektstaerkeProFaehigkeitslevel.ContainsKey(faehigkeitslevel + 1);

                var xpNext = 0;

                // Name der Faehigkeit
                this.Name.text = IoC.Get<ILoca>().Get(((Item)faehigkeitsSlot.Item).Name);

                // Faehigkeitslevel
                this.FaehigkeitLevel.text = faehigkeitslevel.ToString();

                // irgendwas wie (100 xp / 200 xp)
                if (isMax)
                {
                    this.XpBar.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_MAXED_");
                }
                else
                {
                    // The points needed come from the current level's entry; e.g. level 2 with
                    // UpgradePunkte 200 and 150 collected points shows 150 of 200, and the
                    // animation starts only once the points reach 200 or more.
                    xpNext = faehigkeitsSlot.Faehigkeit.EffektstaerkeProFaehigkeitslevel[faehigkeitslevel].UpgradePunkte;
                    this.XpBar.text = new XofYLocaVar(faehigkeitsSlot.Entity.Faehigkeitspunkte, xpNext, true).GetValue();
                    if (faehigkeitsSlot.Entity.Faehigkeitspunkte >= xpNext)
                    {
                        this.SetAnimatorPlayback(true);
                    }
                }

                // progress bar im kreis grafik wird entsprechend der xp aufgefuellt oder geleert
                this.ProgressbarFill.fillAmount = faehigkeitsSlot.Entity.Faehigkeitspunkte / (float)xpNext;

                // Every IItemConfig component on this GameObject receives the slot's item so it
                // can update its own part of the view.
                var configs = GetComponents<IItemConfig>();

                foreach (var config in configs)
                {
                    config.UpdateView(faehigkeitsSlot.Item);
                }

                if (this.FaehigkeitDetailButton != null)
                {
                    // No further upgrade exists at max level, so the button is disabled; its click
                    // publishes ShowFaehigkeitDetail with this slot through the event system.
                    this.FaehigkeitDetailButton.interactable = !isMax;
                    this.FaehigkeitDetailButton.onClick.RemoveAllListeners();
                    this.FaehigkeitDetailButton.onClick.AddListener(() => IoC.Get<IEventSystem>()
                        .Notify(new FussballspielerDetailsEventPayload(FussballspielerDetailsEvent.ShowFaehigkeitDetail, faehigkeitsSlot)));
                }
                
                if (this.TooltipPrefab != null)
                {
                    // A new tooltip instance is created and parented with worldPositionStays
                    // false, so it takes its position from this view's local layout.
                    var tooltipGo = Instantiate(this.TooltipPrefab);
                    tooltipGo.transform.SetParent(this.transform, false);
                    var tooltip = tooltipGo.GetComponent<FaehigkeitTooltipView>();
                    if (tooltip != null)
                    {                    
                        tooltip.UpdateView(
                            faehigkeitsSlot.Faehigkeit,
                            faehigkeitsSlot.Item,
                            faehigkeitsSlot.Entity.Faehigkeitslevel,
                            this.TooltipButton,
                            TooltipAlignment.Normal);
                    }
                }
            }
            else if (isFaehigkeitAvailable)
            {
                // The locked text is formatted with the required unlock strength, and the points
                // label is hidden because an empty slot has no points.
                flyupText = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_SLOT_LOCKED_FLYUP_");
                this.Name.text = IoC.Get<ILoca>()
                    .Get(
                        "_INTERFACE_CONTENT_SPIELERDETAILS_SLOT_LOCKED_",
                        faehigkeitsSlot.Entity.FreischaltungSpielerstaerke.ToIntLocaVar());
                this.XpBar.gameObject.SetActive(false);
            }
            else
            {
                flyupText = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_SLOT_FREE_FLYUP_");
                this.Name.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_SLOT_FREE_");
                this.XpBar.gameObject.SetActive(false);
            }

            // This runs after the branches because they set flyupText; a filled slot passes an
            // empty string, and SetupFlyupText hides the button in that case.
            this.SetupFlyupText(hasFaehigkeit, flyupText);

            if (this.FaehigkeitDetailButtonStateView != null)
            {
                this.FaehigkeitDetailButtonStateView.UpdateView();
            }

            if (this.LockSymbol != null)
            {
                this.LockSymbol.SetActive(isFaehigkeitAvailable);
            }

            if (this.IconGroup != null)
            {
                // The icon group is shown only for a filled slot; a locked slot is always empty,
                // so this equals hasFaehigkeit.
                this.IconGroup.SetActive(isFaehigkeitAvailable ? false : hasFaehigkeit);
            }
        }

        /// <summary>
        /// Speed 0 freezes the animation. StartPlayback switches the Animator into playback mode,
        /// where it is no longer advanced by the normal update; StopPlayback switches it back so
        /// the animation runs at speed 1.
        /// </summary>
        private void SetAnimatorPlayback(bool isPlaying)
        {
            if (this.FaehigkeitUpgradeAvailableAnimator == null)
            {
                return;
            }

            this.FaehigkeitUpgradeAvailableAnimator.speed = !isPlaying ? 0 : 1;

            if (isPlaying)
            {
                this.FaehigkeitUpgradeAvailableAnimator.StopPlayback();
            }
            else
            {
                this.FaehigkeitUpgradeAvailableAnimator.StartPlayback();
            }
        }

        /// <summary>
        /// The fly-up button is shown and clickable only for empty slots. Its click is wired only
        /// when a FlyUpView sits on the same GameObject: the view gets the text, and the button's
        /// old listeners are replaced by SpawnFlyUpText.
        /// </summary>
        private void SetupFlyupText(bool hasFaehigkeit, string flyupText)
        {
            if (this.FlyupTextButton == null)
            {
                return;
            }

            this.FlyupTextButton.gameObject.SetActive(!hasFaehigkeit);
            this.FlyupTextButton.interactable = !hasFaehigkeit;
            if (!hasFaehigkeit)
            {
                var gameObject = this.GetComponent<FlyUpView>();
                if (gameObject != null)
                {
                    gameObject.Init(flyupText);
                    this.FlyupTextButton.onClick.RemoveAllListeners();
                    this.FlyupTextButton.onClick.AddListener(gameObject.SpawnFlyUpText);
                }
            }
        }
    }
}
