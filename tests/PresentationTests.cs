namespace Prilaza.Tests
{
    using System.Collections.Generic;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Presentation.MyTeamUi;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;
    using Xunit;

    public class PresentationTests
    {
        private class SlotListener : IListener, IListenerEventPayload<TaktikSlotEventsPayload>
        {
            public readonly List<TaktikSlotEventsPayload> Events = new List<TaktikSlotEventsPayload>();

            public bool AutoDeregister => false;

            public bool IsHandled(TaktikSlotEventsPayload eventPayload)
            {
                Events.Add(eventPayload);
                return true;
            }
        }

        [Fact]
        public void TaktikController_ShowsTheModelsSlots_ATappedSlotReportsItsStateAndADropIsTakenOnlyByAnOpenSlot()
        {
            EngineLoop.Reset();
            IoC.Clear();
            var eventSystem = new StackEventSystem();
            IoC.Add<IEventSystem>(() => eventSystem, IoCLifespan.Singleton);
            var listener = new SlotListener();
            eventSystem.Register(listener);

            var controller = Resources.Load<GameObject>("Prefabs/OffensivTaktik").GetComponent<TaktikController>();
            controller.Init(new TaktikModel
            {
                IsOffensiv = true,
                Slots = new List<TaktikSlotWrapper> { new TaktikSlotWrapper { SlotId = 0 }, new TaktikSlotWrapper { SlotId = 1, IsLocked = true } },
                Items = new List<TaktikItemWrapper>(),
            });

            var slots = controller.SlotParent.GetComponentsInChildren<TaktikSlotView>();
            Assert.Equal(new[] { TaktikSlotViewState.Free, TaktikSlotViewState.Locked }, new[] { slots[0].State, slots[1].State });
            slots[0].Tapped();
            slots[1].Tapped();
            Assert.Equal(new[] { TaktikSlotEvents.FreeTapped, TaktikSlotEvents.LockedTapped }, listener.Events.ConvertAll(x => x.Event));
            Assert.Equal(new[] { 0, 1 }, listener.Events.ConvertAll(x => x.SlotId));
            Assert.True(listener.Events.TrueForAll(x => x.IsOffensiv));

            var card = Resources.Load<GameObject>("Prefabs/TaktikCard").GetComponent<TaktikCardView>().gameObject;
            Assert.False(slots[1].DropController.DropEvent(card));
            Assert.True(slots[0].DropController.DropEvent(card));
            Assert.Equal(TaktikSlotEvents.SetTaktikItem, listener.Events[2].Event);
        }
    }
}
