/*
 * Tab header driven by a Toggle on the same object. It recolours its child Text and Outline to
 * match the toggle state and, when the toggle turns on, publishes a TabHeaderItemViewEvent
 * carrying its TabNumber. The event class defined below is that payload.
 */
using Evmefen.Prilaza.Presentation;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Framework.Presentation
{
    public class TabHeaderItemView : MonoBehaviour
    {
        public int TabNumber;

        private Text text;
        private Outline outline;

        private Toggle toggle;
        private bool previousToggleState;

        private void Awake()
        {
            toggle = gameObject.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnTabed);
            // Stored so OnTabed can skip callbacks that report an unchanged value.
            previousToggleState = toggle.isOn;

            text = GetComponentInChildren<Text>();
            outline = GetComponentInChildren<Outline>();
            // Applies the initial colours. This requires a Text and an Outline among the children,
            // since SetVisual does not check for null.
            SetVisual(toggle.isOn);
        }

        private void OnTabed(bool isOn)
        {
            if(previousToggleState == isOn)
            {
                return;
            }
            previousToggleState = isOn;

            SetVisual(isOn);

            // Only switching on is announced; switching off sends nothing.
            if( isOn )
            {
                IoC.Get<IEventSystem>().Notify<TabHeaderItemViewEvent>(new TabHeaderItemViewEvent(TabNumber));
            }
        }

        private void SetVisual(bool isOn)
        {
            if( isOn )
            {
                text.color = SingletonMonoBehaviour<ColorProvider>.Instance.TabActiveText;
                outline.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.TabActiveTextOutline;
            }
            else
            {
                text.color = SingletonMonoBehaviour<ColorProvider>.Instance.TabInactiveText;
                outline.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.TabInactiveTextOutline;
            }
        }
    }

    public class TabHeaderItemViewEvent
    {
        public TabHeaderItemViewEvent(int tabNumber)
        {
            this.TabNumber = tabNumber;
        }

        public int TabNumber { get; private set; }
    }
}
