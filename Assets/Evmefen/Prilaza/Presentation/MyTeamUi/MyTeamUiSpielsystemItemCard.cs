/*
 * Shows one formation as a selectable card with a highlight for the active choice. Init shows the
 * localized name, subscribes to aufstellung payloads under a key built from the formation name and
 * instance id, and turns on Bg if this card is current. It then lets every IItemConfig component
 * on the object render the formation. Selecting a different formation publishes
 * SpielsystemSelected through both the publish/subscribe hub and the event system, and each
 * subscribed card updates its highlight from that payload. OnDestroy removes the subscription with
 * the same key, so it relies on Init having set spielsystem.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiSpielsystemItemCard : MonoBehaviour
    {
        public Text ItemName;
        public Text Level;
        public Image Bg;

        private Spielsystem spielsystem;
        /// <summary>
        /// The formation currently selected, first from Init and later from each received payload.
        /// </summary>
        private Spielsystem currentSpielsystem;

        public void Init(Spielsystem currentSpielsystem, Spielsystem spielsystem)
        {
            this.spielsystem = spielsystem;
            this.currentSpielsystem = currentSpielsystem;

            ItemName.text = IoC.Get<ILoca>().Get(spielsystem.Name);

            // The instance id in the key keeps separate cards for the same formation from
            // replacing each other's subscription.
            IoC.Get<IPublishSubscribe>().Subscribe<MyTeamUiAufstellungEventPayload>(spielsystem.Name + " " + GetInstanceID(), HandleSpielsystemChanged);
            TrySelectCard();

            var comp = GetComponents<IItemConfig>();
            for (var i = 0; i < comp.Length; i++)
            {
                comp[i].UpdateView(spielsystem);
            }
        }

        public void OnSpielsystemSelected()
        {
            // Reference comparison: re-selecting the active formation sends nothing.
            if (currentSpielsystem == spielsystem) return;
            
            MyTeamUiAufstellungEventPayload payload = new MyTeamUiAufstellungEventPayload(
                MyTeamUiAufstellungEvents.SpielsystemSelected, spielsystem);
            IoC.Get<IPublishSubscribe>().Publish(payload);
            IoC.Get<Framework.Platform.EventSystem.IEventSystem>().Notify(payload);
        }
        
        public void OnDestroy()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<MyTeamUiAufstellungEventPayload>(spielsystem.Name + " " + GetInstanceID());
        }

        private void HandleSpielsystemChanged(MyTeamUiAufstellungEventPayload payload)
        {
            // Takes the formation from every received payload without checking its event kind.
            currentSpielsystem = payload.Spielsystem;
            // Only one of the two applies: the card is either the selected one or not.
            TryDeselectCard();
            TrySelectCard();
        }

        private void TryDeselectCard()
        {
            if (currentSpielsystem != spielsystem) Bg.gameObject.SetActive(false);
        }

        private void TrySelectCard()
        {
            if (currentSpielsystem == spielsystem) Bg.gameObject.SetActive(true);
        }
    }
}
