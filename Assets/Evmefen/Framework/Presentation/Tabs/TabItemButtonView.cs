/*
 * Button for one tab. Init places it in an equal-width slot across its parent, sets its localized
 * label and wires its click to publish a TabEventPayload. SetActive switches the overlay and text
 * colours and records whether this tab is the active one, which the click handler uses to ignore
 * presses on the current tab.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation;
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Framework.Presentation.Tabs
{
    public class TabItemButtonView : MonoBehaviour
    {
        public Vector2 ButtonOffset = Vector2.zero;

        public Button Button;
        public Text ButtonText;
        public Image OverlayImage;

        private Outline buttonTextOutline;
        private bool isActive;

        public void Init(string locaKey, TabItemData tabItemdata)
        {
            SetupButton(tabItemdata);
            SetupLoca(locaKey);

            // Each call adds one more listener, so a second Init would make one click send two
            // notifications.
            Button.onClick.AddListener(() =>
                                       {
                TabButtonCallback(tabItemdata);
            });
        }

        public void SetupButton(TabItemData tabItemData)
        {
            RectTransform tabBackground = this.transform.parent.GetComponent<RectTransform>();

            // Slots split the parent width evenly. With TabCount 4, TabIndex 1 and width 800,
            // tabWidth is 200 and the anchors span x from 0.25 to 0.5, with both vertical anchors
            // at 0. A TabCount of 0 makes the anchors non-finite.
            float tabWidth = tabBackground.rect.width / tabItemData.TabCount;
            RectTransform rectTransform = Button.GetComponent<RectTransform>(); 

            rectTransform.anchorMin = new Vector2(tabWidth * tabItemData.TabIndex / tabBackground.rect.width, 0f);
            rectTransform.anchorMax = new Vector2((tabWidth * tabItemData.TabIndex + tabWidth) / tabBackground.rect.width, 0f);
            rectTransform.offsetMin = new Vector2(ButtonOffset.x, rectTransform.offsetMin.y);
            // The y component of ButtonOffset serves as the right-hand horizontal offset, and the
            // vertical offsets are kept.
            rectTransform.offsetMax = new Vector2(ButtonOffset.y, rectTransform.offsetMax.y);

            // Moves the Button to the front of its siblings, so later siblings draw on top of it.
            rectTransform.SetAsFirstSibling();
        }

        public void SetActive(bool isActive)
        {
            this.isActive = isActive;
            this.OverlayImage.gameObject.SetActive(isActive);
            ColorProvider colorProvider = SingletonMonoBehaviour<ColorProvider>.Instance;

            this.ButtonText.color = !isActive ? colorProvider.TabInactiveText : colorProvider.TabActiveText;

            // The Outline is looked up on every call and is optional.
            buttonTextOutline = ButtonText.GetComponent<Outline>();
            if( buttonTextOutline != null )
            {
                buttonTextOutline.effectColor = !isActive ? colorProvider.TabInactiveTextOutline : colorProvider.TabActiveTextOutline;
            }
        }

        private void SetupLoca(string buttonLocaKey)
        {
            ILoca loca = IoC.Get<ILoca>();
            ButtonText.text = loca.Get(buttonLocaKey);
        }

        private void TabButtonCallback(TabItemData tabItemData)
        {
            // The active state changes only through SetActive, not here.
            if(isActive)
            {
                return;
            }

            IoC.Get<IEventSystem>().Notify<TabEventPayload>(new TabEventPayload(TabEvents.TabButtonPressed, tabItemData.TabIndex));
        }
    }
}
