/*
 * Main Weltpokal view. Init wires CloseButton and SpielStartenButton, removing each listener
 * before adding it so repeated Init calls do not stack, and then runs UpdateView. UpdateView shows
 * at most one of the two hints, chosen by WeltpokalSaisonAbschliessenStatus, so the status must be
 * set before Init or UpdateView for the hints to match it. SpielStartenButton only sends
 * SpielStartenButtonPressed through the event system.
 */
using Evmefen.Framework.Presentation.Tabs;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalView : TabView
    {
        public Button CloseButton;
        public Button SpielStartenButton;
        public GameObject OpenMatchesHint;
        public GameObject ClaimableBelohnungenHint;

        public int CurrentStufeId { get; set; }

        public WeltpokalSaisonAbschliessenStatus WeltpokalSaisonAbschliessenStatus { get; set; }

        public override void Init()
        {
            base.Init();
            CloseButton.onClick.RemoveListener(Close);
            CloseButton.onClick.AddListener(Close);
            SpielStartenButton.onClick.RemoveListener(SpielStarten);
            SpielStartenButton.onClick.AddListener(SpielStarten);
            UpdateView();
        }

        public override void UpdateView()
        {
            base.UpdateView();
            OpenMatchesHint.SetActive(WeltpokalSaisonAbschliessenStatus == WeltpokalSaisonAbschliessenStatus.HasOpenMatches);
            ClaimableBelohnungenHint.SetActive(WeltpokalSaisonAbschliessenStatus == WeltpokalSaisonAbschliessenStatus.HasClaimableBelohnungen);
        }

        private void SpielStarten()
        {
            EventSystem.Notify(new WeltpokalEventPayload(WeltpokalEvents.SpielStartenButtonPressed));
        }
    }
}
