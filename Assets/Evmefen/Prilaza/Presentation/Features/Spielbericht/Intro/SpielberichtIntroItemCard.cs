/*
 * Fills one intro item card with a localised name, a short description and an icon, then starts
 * its PlayMaker animation and publishes a sound event. An item whose Id is 0 is treated as empty.
 * For that item, the card shows fixed placeholder text and the NoTaktikitemIcon instead of the
 * item's own name and icon. The item passed in must not be null.
 */
using Evmefen.Prilaza.Platform.Sound;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;
using IIocLoca = Evmefen.Prilaza.Presentation.Loca.IItemLocaProvider;
using ILoca = Evmefen.Prilaza.Platform.Loca.ILoca;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Intro
{
    public class SpielberichtIntroItemCard : MonoBehaviour
    {
        public Text ItemCategoryText;
        public Text ItemFluffText;
        public Image ItemIcon;
        public Image NoTaktikitemIcon;

        private PlayMakerFSM fsm;
        
        private bool isItemNull;

        public void Init(Item item)
        {
            var categoryName = IoC.Get<IIocLoca>().GetItemName(item);
            var intelDesc = IoC.Get<IIocLoca>().GetItemKurzBeschreibung(item);
            // This flag decides both the text source and which icon is visible, so it must be set
            // before SetText and SetIcon.
            this.isItemNull = item.Id == 0;

            this.transform.localScale = Vector3.one;
            // The card is parented with its world position kept, so its scale and rect are reset
            // here to sit exactly at its anchor.
            this.transform.SetRectTransformToZero();
            this.SetText(categoryName, intelDesc);
            this.SetIcon(item);
            
            this.fsm = gameObject.GetComponent<PlayMakerFSM>();
            this.fsm.enabled = false;

            IoC.Get<IPublishSubscribe>().Publish(new SpielberichtSoundEvent { AudioChannel = SpielberichtSoundChannel.ActionSounds2, SpielberichtSound = SpielberichtSounds.AufstellungMitWosh });
            
            this.Animate();
        }
        
        private void SetText(string categoryName, string fluffText)
        {
            if (this.isItemNull)
            {
                this.ItemCategoryText.text = IoC.Get<ILoca>().Get("_ITEM_NAME_LEERE_GEHEIMTAKTIK_");
                this.ItemFluffText.text = IoC.Get<ILoca>().Get("_ITEM_SHORT_LEERE_GEHEIMTAKTIK_");
            }
            else
            {
                this.ItemCategoryText.text = categoryName;
                this.ItemFluffText.text = fluffText;
            }
        }

        private void SetIcon(Item item)
        {
            // The icon setter is called only for real items. In every case exactly one of the two
            // icons is enabled.
            if (!isItemNull)
            {
                IoC.Get<IIconSetter>().SetIcon(item, this.ItemIcon);                
            }

            this.NoTaktikitemIcon.enabled = this.isItemNull;
            this.ItemIcon.enabled = !this.isItemNull;
        }

        private void Animate()
        {
            this.fsm.enabled = false;
            this.fsm.FsmVariables.FindFsmGameObject("Card").Value = this.gameObject;
            // The animation's parent is the first child of the card's root transform.
            this.fsm.FsmVariables.FindFsmGameObject("Parent").Value = this.transform.root.GetChild(0).gameObject;
            this.fsm.enabled = true;
        }
    }
}
