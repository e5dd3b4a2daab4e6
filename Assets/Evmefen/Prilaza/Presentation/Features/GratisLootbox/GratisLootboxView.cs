/*
 * Renders the free lootbox screen: titles, building level, charge slot images, a tooltip with
 * rarity colors and a timer text. One ICountdownCallback, obtained in Awake, runs a
 * once-per-second repeat. Each tick recomputes the remaining time from the stored target DateTime.
 * Starting a timer, reaching zero, marking the timer over and destroying the view all stop the
 * repeat and cancel it first. The Aufwerten and Abholen handlers pass the interactions on to the
 * event system.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.GratisLootbox
{
    public class GratisLootboxView : Evmefen.Framework.Presentation.BaseView
{
    public Text LootboxTitle;
    public Text LootboxTooltipTitle;
    public Text ScreenTitle;
    public Text GebaeudeStufe;
    public Text TimerText;
    public GameObject AufwertenButton;

    /// <summary>
    /// Holds one object per charge slot, indexed from 0. It needs at least as many entries as the
    /// largest maximum charge count passed in.
    /// </summary>
    public GameObject[] SlotImages;

    public GameObject Tooltip;
    public GameObject TooltipClip;
    public LootboxInfoConfig LootboxInfoConfig;
    public Text AufwertenButtonText;

    private DateTime timeToLootboxAufladung;
    private ICountdownCallback countdown;
    
    
    /// <summary>
    /// Resolves the countdown before any Set call uses it, and starts with the tooltip hidden.
    /// </summary>
    public void Awake()
    {
        this.countdown = IoC.Get<ICountdownCallback>();
        this.HideTooltip();
    }

    public void SetTitles(string lootboxName, GebaeudeWrapper gebaeudeWrapper)
    {
        this.LootboxTitle.text = IoC.Get<ILoca>().Get(lootboxName);
        // The tooltip title reuses the text already localized for the main title.
        this.LootboxTooltipTitle.text = this.LootboxTitle.text;
        this.ScreenTitle.text = IoC.Get<ILoca>().Get(gebaeudeWrapper.Entity.Name);
        this.AufwertenButtonText.text = IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_GEBAEUDE_AUFWERTUNG_AUFWERTEN_");
        this.GebaeudeStufe.text = gebaeudeWrapper.CurrentGebaeudeLevel.ToString();
    }

    public void SetAufwertenButtonState(bool isEnabled)
    {
        this.AufwertenButton.SetActive(isEnabled);
    }

    public void SetRemainingTime(DateTime timeToAufladung)
    {
        this.timeToLootboxAufladung = timeToAufladung;
        this.SetTime();
        
        // Stops and cancels any earlier repeat so two callbacks never write TimerText at once.
        this.countdown.StopRepeat();
        this.countdown.Cancel();
        this.countdown.StartAndRepeat(1, timeSpan =>
        {
            this.SetTime();

        });

        // A tutorial evaluation event is sent each time a running countdown is shown.
        IoC.Get<IEventSystem>().Notify(new TutorialClientEventPlayload(TutorialEvents.EvaluateTutorial));
    }

    /// <summary>
    /// Stops the repeat so no tick writes to Text components after the view is gone.
    /// </summary>
    public void OnDestroy()
    {
        this.countdown.StopRepeat();
        this.countdown.Cancel();
    }

    public void SetTimerOver()
    {
        this.countdown.StopRepeat();
        this.countdown.Cancel();
        this.TimerText.text = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_GEBAEUDE_LOOTBOXGEBAEUDE_STATUS_BEREIT_");
        
    }

    public void SetLootboxSlots(int currentLootboxCharges, int maxLootboxCharges)
    {
        // Loops from 1 so i can be compared directly with the charge count. For example, current 2
        // and maximum 3 turn slots 0 and 1 on and slot 2 off.
        for (int i = 1; i <= maxLootboxCharges; i++)
        {
            this.SlotImages[i - 1].SetActive(i <= currentLootboxCharges && currentLootboxCharges > 0);
        }
    }
    
    public void Aufwerten()
    {
        this.EventSystem.Notify(GratisLootboxEvents.AufwertenInteracted);
    }

    public void Abholen()
    {
        this.EventSystem.Notify(GratisLootboxEvents.AbholenInteracted);
    }
    
    #region Tooltip

    public void ShowTooltip()
    {
        this.TooltipClip.SetActive(true);
        this.Tooltip.SetActive(true);
    }

    public void HideTooltip()
    {
        this.TooltipClip.SetActive(false);
        this.Tooltip.SetActive(false);
    }

    public void SetTooltip(Lootbox lootbox, GebaeudeWrapper gebaeudeWrapper)
    {
        // Colors are refreshed after the config is initialized. Only components on the Tooltip
        // object itself are found, not those on its children.
        this.LootboxInfoConfig.Init(lootbox, gebaeudeWrapper.CurrentGebaeudeLevel);
        GenericRarityColorConfig[] colorConfigs =
            this.Tooltip.GetComponents<GenericRarityColorConfig>();
        foreach (var colorConfig in colorConfigs)
        {
            colorConfig.UpdateView();
        }
    }

    #endregion

    #region Helper

    private void SetTime()
    {
        // Reads the clock on every tick, so the display does not drift. At zero the timer stops
        // itself and shows 0 instead of a negative time.
        double seconds = (this.timeToLootboxAufladung - DateTime.Now).TotalSeconds;
        if (seconds <= 0)
        {
            this.countdown.StopRepeat();
            this.countdown.Cancel();
        }

        this.TimerText.text = (seconds > 0 ? seconds : 0).ToTimeLocaVar().GetValue();
    }

    #endregion
}
}
