/*
 * Shows the hover panel of one Baustelle building: its name, a per-second countdown of the
 * remaining build time, a finish button with its cost, and icons for in progress versus done. Init
 * subscribes to repository updates under this object's instance ID, and every update is filtered
 * by GebaeudeInstanceId, which must therefore be set before Init. The panel starts at scale zero;
 * BaustelleUiController scales it in, sets the cost and enables the button. When the wrapper no
 * longer reports a Baustelle, the view destroys its own GameObject.
 */
#region

using System.Collections;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;
using strings = Evmefen.Prilaza.Presentation.Loca;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class BaustelleBuildingStateHoverView : BaseBuildingStateHoverView
    {
        public Transform BaustellenIcon;
        public Transform BaustellenIconFinished;

        public Text TimeleftText;

        public Button FertigstellenButton;
        public Text Cost;

        public Text NameText;
        private double timeLeft;

        private Coroutine timeTickerCoroutine;
        public GameObject PanelParent;

        public string UniqueId { get; private set; }

        public void Init(GebaeudeWrapper wrapper)
        {
            IoC.Get<IPublishSubscribe>().Subscribe<GebaeudeRepositoryEventsPayload>(
                GetInstanceID().ToString(),
                UpdateView);
            FertigstellenButton.onClick.RemoveAllListeners();
            FertigstellenButton.onClick.AddListener(Fertigstellen);
            // Stays disabled until BaustelleUiController enables it on Show.
            FertigstellenButton.interactable = false;
            NameText.text = IoC.Get<ILoca>().Get(wrapper.Entity.Name);
            UpdateView(wrapper);
            PanelParent.transform.localScale = Vector3.zero;

            UniqueId = wrapper.UniqueId;
        }

        public void Show(int cost)
        {
            Cost.text = cost.ToString();
        }

        public void SetButtonInteractableState(bool interactable)
        {
            FertigstellenButton.interactable = interactable;
        }

        public void Fertigstellen()
        {
            EventSystem.Notify(BaustellenEvents.FertigstellenInteracted);
        }

        public override void OnDestroy()
        {
            StopCoroutine(TimerTick());
            IoC.Get<IPublishSubscribe>().Unsubscribe<GebaeudeRepositoryEventsPayload>(GetInstanceID().ToString());

            base.OnDestroy();
        }

        public void UpdateTime(GebaeudeWrapper wrapper)
        {
            timeLeft = wrapper.GetRemainingBauzeit().TotalSeconds;

            // Stopping the old ticker keeps a single countdown running when updates arrive
            // repeatedly.
            if (timeTickerCoroutine != null)
            {
                StopCoroutine(timeTickerCoroutine);
            }

            // Unity cannot start coroutines on an inactive object, so an inactive view leaves the
            // new time unshown until the next update.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            timeTickerCoroutine = StartCoroutine(TimerTick());
        }

        public void UpdateView(GebaeudeRepositoryEventsPayload payload)
        {
            UpdateView(payload.Wrapper);
        }

        public void UpdateView(GebaeudeWrapper wrapper)
        {
            if (GebaeudeInstanceId != wrapper.GebaeudeInstanceId)
            {
                return;
            }
            UpdateIcons(wrapper);
            UpdateTime(wrapper);
        }

        private void UpdateIcons(GebaeudeWrapper wrapper)
        {
            // Destroy takes effect at the end of the frame, so the icon and time code below still
            // runs once.
            if (!wrapper.GetCurrentGebaeudeInstance().IsBaustelle)
            {
                Destroy(gameObject);
            }
            var isActive = wrapper.GetRemainingBauzeit().TotalSeconds > 0;

            BaustellenIcon.gameObject.SetActive(isActive);
            BaustellenIconFinished.gameObject.SetActive(!isActive);

            if (!isActive)
            {
                // A finished build collapses the panel, hiding the finish button and cost.
                PanelParent.transform.localScale = Vector3.zero;
            }
        }

        private IEnumerator TimerTick()
        {
            while (timeLeft > 0)
            {
                // Decrements before writing, so 5 seconds left shows 4, 3, 2, 1, 0 in one-second
                // steps; fractional seconds stay in the value.
                timeLeft--;
                TimeleftText.text = timeLeft.ToTimeLocaVar().GetValue();

                yield return new WaitForSeconds(1f);
            }
        }
    }
}
