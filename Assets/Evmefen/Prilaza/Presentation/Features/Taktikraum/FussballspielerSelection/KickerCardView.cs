/*
 * Card for one footballer candidate in the tactics-room selection. Init fills the frame, colors,
 * tooltip, the XP, TP and freshness bars, ability icons, card icons, avatar and texts. It also
 * subscribes to details events, so an UpdateFussballspieler event for the same entity runs Init
 * again with the stored position values. The static contextMenuLastItemId holds the entity id
 * whose context menu is open. Opening a menu publishes the card, and each card's HideOnShow
 * handler hides its menu unless its entity is the stored one. OnDestroy unsubscribes and clears
 * the stored id.
 */
using System;
using FullInspector;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Presentation.ToolTip;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Taktikraum.FussballspielerSelection
{
    public class KickerCardView : BaseBehavior
    {
        public UnityEngine.UI.Text Nachname;
        /// <summary>
        /// Init looks up the candidate's team part here, so a part with no entry throws
        /// KeyNotFoundException.
        /// </summary>
        public System.Collections.Generic.Dictionary<Evmefen.Shared.Enums.Mannschaftsteil, UnityEngine.Sprite> PositionIcons;
        public UnityEngine.UI.Image PositionIcon;

        public UnityEngine.UI.Text PositionText;
        
        public GameObject InUseIcon;
        public Image KarteIcon;
        /// <summary>
        /// Indexed by KartenBildEnum values cast to int.
        /// </summary>
        public Sprite[] KartenImages;

        public Image CardFrame;
        /// <summary>
        /// Index 0 is used for talent levels 1 to 3, and index 1 for levels 4 and 5.
        /// </summary>
        public Sprite[] CardFrames;

        public UnityEngine.Animator XpBar;
        public UnityEngine.Animator TpBar;
        public UnityEngine.Animator FrischeBar;

        
        public UnityEngine.UI.Image[] FaehigkeitenIcons;
        
        public UnityEngine.UI.Text Spielerstaerke;
        public UnityEngine.UI.Text FrischeText;

        public UnityEngine.GameObject VerletzungsIcon;
        public ToolTipText ToolTipText;
        
        public RawImage FussballspielerAvatarRawImage;

        public Image ContextMenuBg;
        public Animator ContextMenu;

        public Evmefen.Prilaza.Domain.Entities.FussballspielerCandidate Candidate;
        
        /// <summary>
        /// Kept together with positionToSubstitue so a details update can run Init again with the
        /// same arguments.
        /// </summary>
        private Evmefen.Shared.Enums.Mannschaftsteil kickerPositionType;
        private Evmefen.Shared.Enums.Fussballspielerposition positionToSubstitue;

        public void ShowCardInfo()
        {
            Evmefen.Shared.InversionOfControl.IoC.Get<Evmefen.Framework.Platform.EventSystem.IEventSystem>().Notify(new MainEventsPayload(MainEvents.FussballspielerContextMenuButtonInteracted, Candidate));
        }

        /// <summary>
        /// Acts as a toggle. It opens the menu when a different entity was last shown or the menu
        /// is hidden, and it hides the menu when this entity's menu is already open. For example,
        /// tapping the same card twice closes it.
        /// </summary>
        public void ShowContextMenu()
        {
            if (ContextMenu != null && ContextMenu.isInitialized)
            {
                if (contextMenuLastItemId != Candidate.Entity.Id || ContextMenu.GetBool("Hide"))
                {
                    contextMenuLastItemId = Candidate.Entity.Id;
                    ContextMenu.SetBool("Hide",false);
                    ContextMenu.SetTrigger("Show");
                    // Publishes this card so the other cards' HideOnShow handlers hide their
                    // menus.
                    IoC.Get<IPublishSubscribe>().Publish(this);
                }
                else
                {
                    ContextMenu.SetBool("Hide",true);
                }
            }
        }

        public void HideContextMenu()
        {
            if (ContextMenu != null && ContextMenu.isInitialized)
            {
                // Clearing the stored id makes the next ShowContextMenu on any card open its menu.
                contextMenuLastItemId = Guid.Empty;
                ContextMenu.SetBool("Hide", true);
            }
        }

        /// <summary>
        /// Static, so all cards share it and only one entity id counts as having an open menu.
        /// </summary>
        private static Guid contextMenuLastItemId = Guid.Empty;
        public void Start()
        {
            // Shows the menu only if this card's entity is the one stored as open, and hides it
            // otherwise. The handler returns early before the animator is ready or before Init has
            // set a candidate.
            IoC.Get<IPublishSubscribe>().Subscribe("HideOnShow" + gameObject.GetInstanceID(), (KickerCardView card) =>
            {
                if (ContextMenu == null || Candidate == null || !ContextMenu.isInitialized)
                {
                    return;
                }
                ContextMenu.SetBool("Hide", contextMenuLastItemId != Candidate.Entity.Id);
            });
            
            // Syncs the animator with the stored open menu once the animator is ready.
            StartCoroutine(InitializeAnimatorCoRoutine());
        }

        public void OnDestroy()
        {
            // Any card being destroyed clears the stored id for every card.
            contextMenuLastItemId = Guid.Empty;
            
            IoC.Get<IPublishSubscribe>().Unsubscribe<KickerCardView>("HideOnShow" + gameObject.GetInstanceID());
            // The details subscription exists only if Init ran, which is what sets Candidate.
            if (Candidate != null)
            {
                IoC.Get<IPublishSubscribe>().Unsubscribe<Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails.FussballspielerDetailsEventPayload>(GetType().Name + Candidate.Entity.Id);
            }
        }
        
        public void Init(FussballspielerCandidate candidate, Evmefen.Shared.Enums.Mannschaftsteil type, Evmefen.Shared.Enums.Fussballspielerposition positionToSubstitute, bool isDisabled=false)
        {
            Candidate = candidate;

            kickerPositionType = type;
            this.positionToSubstitue = positionToSubstitute;

            IoC.Get<IPublishSubscribe>().Subscribe<Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails.FussballspielerDetailsEventPayload>(GetType().Name + Candidate.Entity.Id, FussballspielerDetailsEvent);
            IoC.Get<IPublishSubscribe>().Subscribe<KickerCardView>("HideOnShow" + gameObject.GetInstanceID(), (KickerCardView card) =>
            {
                if (ContextMenu == null || Candidate == null || !ContextMenu.isInitialized)
                {
                    return;
                }
                ContextMenu.SetBool("Hide", contextMenuLastItemId != Candidate.Entity.Id);
            });
            
            ToolTipText.Headline = candidate.Entity.ToFussballspielerFullNameLocaVar().GetValue();
            ToolTipText.FluffText = string.Empty;
            // A talent level outside Level1 to Level5 throws ArgumentOutOfRangeException.
            switch (candidate.Entity.Talent)
            {
                
                case FussballspielerTalentStufe.Level1:
                case FussballspielerTalentStufe.Level2:
                case FussballspielerTalentStufe.Level3:
                    CardFrame.sprite = CardFrames[0];
                    break;
                case FussballspielerTalentStufe.Level4:
                case FussballspielerTalentStufe.Level5:
                    CardFrame.sprite = CardFrames[1];
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            MaskableGraphic[] maskableGraphics = transform.GetComponentsInChildren<MaskableGraphic>();
            if (isDisabled)
            {
                // A disabled card tints every graphic except TalentBg gray; an enabled one resets
                // them to white.
                SetVisualState(maskableGraphics,Color.gray);
                CardFrame.color.SetRgb(SingletonMonoBehaviour<ColorProvider>.Instance.GetTalent(candidate.Entity.Talent)*0.5f);
            }
            else
            {       
                SetVisualState(maskableGraphics,Color.white);
            }
            // The frame always ends with the full talent color, and the context menu background
            // copies it.
            CardFrame.color = SingletonMonoBehaviour<ColorProvider>.Instance.GetTalent(candidate.Entity.Talent);
            ContextMenuBg.color = CardFrame.color;
            
            
            if (candidate.IsGesperrt)
            {
                ToolTipText.Text = IoC.Get<IFussballspielerLocaProvider>().GetGesperrtTooltip(candidate.Entity.Sperrzeit);
            }
            else
            {
                // The headline set above is cleared for a player who is not suspended, so the
                // tooltip has content only for suspended players.
                ToolTipText.Headline = string.Empty;
                ToolTipText.Text = string.Empty;
            }
            
            PositionIcon.sprite = PositionIcons[candidate.Entity.Position.GetMannschaftsteil()];
            
            // Each bar's animation position is 1 minus current/max, and speed 0 freezes it on that
            // frame. For example, 30 of 120 XP plays from 0.75.
            float xpNPercent = 1f - (float)candidate.Entity.Erfahrungspunkte / (float)candidate.MaxXp;
            float tpNPercent = 1f - (float)candidate.Entity.Trainingspunkte / (float)candidate.MaxTp;
            float frischeNPercent = 1f - (float)candidate.Entity.AktuelleFrische / (float)candidate.Entity.MaximaleFrische;

            XpBar.speed = 0f;
            XpBar.Play("SpieleravatarXpBar", 0, xpNPercent);
            TpBar.speed = 0f;
            TpBar.Play("SpieleravatarTpBar", 0, tpNPercent);
            FrischeBar.speed = 0f;
            FrischeBar.Play("SpieleravatarFrischeBar", 0, frischeNPercent);

            FrischeText.text = candidate.Entity.AktuelleFrische + " / " + candidate.Entity.MaximaleFrische;
            
            // Hides every icon first, then shows one per slot that holds an ability, colored by
            // rarity. Slot i uses icon i, so there must be at least as many icons as slots.
            FaehigkeitenIcons.ForEach(x =>
            {
                x.gameObject.SetActive(false);
            });
            for (int i = 0; i < candidate.FaehigkeitenSlots.Count; i++)
            {
                FaehigkeitsslotWrapper sa = candidate.FaehigkeitenSlots[i];
                var faehigkeit = sa.Faehigkeit;
                if (faehigkeit != null)
                {
                    FaehigkeitenIcons[i].gameObject.SetActive(true);
                    FaehigkeitenIcons[i].color = SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(
                        faehigkeit.Raritaetsstufe);    
                }
            }

            KarteIcon.gameObject.SetActive(false);
            // Suspended and yellow shows the red and yellow card image, suspended alone shows red,
            // and yellow alone shows yellow. With neither, the icon stays hidden.
            if (candidate.IsGesperrt || candidate.Entity.HasGelbeKarte)
            {
                KarteIcon.gameObject.SetActive(true);
                if (candidate.IsGesperrt && candidate.Entity.HasGelbeKarte)
                {
                    KarteIcon.sprite = KartenImages[(int) KartenBildEnum.RoteUndGelbeKarte];
                }
                else if (candidate.IsGesperrt)
                {
                    KarteIcon.sprite = KartenImages[(int) KartenBildEnum.RoteKarte];
                }
                else if (candidate.Entity.HasGelbeKarte)
                {
                    KarteIcon.sprite = KartenImages[(int) KartenBildEnum.GelbeKarte];
                }
            }

            // Init always hides the injury icon.
            VerletzungsIcon.SetActive(false);
            FussballspielerAvatarRawImage.texture = SingletonMonoBehaviour<FussballspielerBuilder>.Instance.GetFussballspielerTextureFromCache(candidate.Entity);
            PositionText.text = IoC.Get<IFussballspielerLocaProvider>().GetFussballspielerPosition(candidate.Entity.Position);
            Spielerstaerke.text = candidate.Entity.Spielerstaerke.ToString();
            Nachname.text = candidate.Entity.Nachname;
        }
        
        
        /// <summary>
        /// Stops at once when Start runs before Init has set a candidate. Otherwise it waits frame
        /// by frame until the animator is initialized, then forces the menu open if this card's
        /// entity is the stored one and closed if not. This way a card rebuilt while its menu was
        /// open shows the menu again.
        /// </summary>
        private System.Collections.IEnumerator InitializeAnimatorCoRoutine()
        {
            if (Candidate == null)
            {
                yield break;
            }
            
            if (ContextMenu != null)
            {
                while (!ContextMenu.isInitialized)
                {
                    yield return new WaitForEndOfFrame();
                }
                if (contextMenuLastItemId == Candidate.Entity.Id)
                {
                    ContextMenu.SetTrigger("ForceShow");
                }
                else
                {
                    ContextMenu.SetTrigger("ForceHide");
                }
            }
            yield return new WaitForEndOfFrame();
        }

        private void SetVisualState(MaskableGraphic[] maskableGraphics,Color col)
        {
            maskableGraphics.ForEach(x =>
            {
                // Graphics named TalentBg keep their own color.
                if (x.name != "TalentBg")
                {
                    x.color = col;
                }
            });
        }

        private void FussballspielerDetailsEvent(FussballspielerDetailsEventPayload payload)
        {
            // Ignores payloads without a candidate and payloads for other entities.
            if (payload.CandidatePayload == null || Candidate.Entity.Id != payload.CandidatePayload.Entity.Id )
            {
                return;
            }

            switch (payload.Event)
            {
                case Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails.FussballspielerDetailsEvent.UpdateFussballspieler:
                    // Runs Init again with the stored position values, and always as an enabled
                    // card.
                    Init(payload.CandidatePayload, kickerPositionType,positionToSubstitue, false);
                    break;
                default:
                    // Any other event type is only logged as an error.
                    Debug.LogError($"Cant handle Event: {payload.Event}");
                    break;
            }
        }
    }
}
