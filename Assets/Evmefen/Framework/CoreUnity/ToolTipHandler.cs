/*
 * Shows a tooltip popup when the user long-presses a UI element that carries an IToolTip
 * component, and hides it on the next tap. Start registers two TouchKit gesture recognizers: the
 * long-press handler raycasts under the pointer and passes the chosen element to ShowPopup, and
 * the tap handler calls HidePopup. Popup.blocksRaycasts doubles as the "popup is open" flag that
 * both handlers check, so only one of them acts at a time. Fades run through iTween, which reports
 * each step to OnFade, and fadeValue keeps the last alpha so a new fade starts where an
 * interrupted one stopped.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.Settings;
using Evmefen.Prilaza.Platform.Sound;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Framework.CoreUnity
{
    public class ToolTipHandler : MonoBehaviour
    {
        private const float FadeInTime = 0.02f;
        private const float FadeOutTime = 0.5f;
        private const float LongPressTime = 0.3f;

        public CanvasGroup Popup;
        public Text HeadlineText;
        public Text PopupText;
        public Text FluffText;
        public Presentation.ToolTip.TooltipSizeLimit TooltipSizeLimit;

        /// <summary>
        /// Last alpha written by OnFade. It is used as the "from" value, so a fade reversed midway
        /// does not jump.
        /// </summary>
        private float fadeValue;
        private void Start()
        {
            RegisterLongTap();
            RegisterTap();
            fadeValue = 0.0f;
        }

        private void RegisterLongTap()
        {
            TKLongPressRecognizer longTap = new TKLongPressRecognizer();
            // The hold duration comes from ITapDurationSettings, not from a constant in this
            // class.
            longTap.minimumPressDuration = IoC.Get<ITapDurationSettings>().GetMinTapDurationForLongtap();

            longTap.gestureRecognizedEvent += (r) =>
            {
                // While the popup is open, further long presses are ignored; only a tap closes it.
                if( Popup.blocksRaycasts )
                {
                    return;
                }

                PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
                pointerEventData.position = Input.mousePosition;

                List<RaycastResult> raycastResults = new List<RaycastResult>();
                EventSystem.current.RaycastAll(pointerEventData, raycastResults);
                int sortingOrder = int.MinValue;
                // Results are walked while sortingOrder does not drop below the highest order
                // seen, and the first hit with an IToolTip wins. For orders 5, 5, 3 where only the
                // third carries a tooltip, the loop stops at 3 and nothing is shown.
                foreach( var raycastResult in raycastResults )
                {
                    if( raycastResult.sortingOrder >= sortingOrder )
                    {
                        sortingOrder = raycastResult.sortingOrder;

                        IToolTip text = raycastResult.gameObject.GetComponent<IToolTip>();
                        if( text == null )
                        {
                            continue;
                        }

                        ShowPopup(text);
                        break;

                    }
                    else
                    {
                        break;
                    }
                }
            };

            TouchKit.addGestureRecognizer(longTap);
        }

        private void RegisterTap()
        {
            TKTapRecognizer tap = new TKTapRecognizer();

            tap.gestureRecognizedEvent += (r) =>
            {
                // A tap with no popup open does nothing.
                if( !Popup.blocksRaycasts )
                {
                    return;
                }

                HidePopup();
            };

            TouchKit.addGestureRecognizer(tap);
        }

        /// <summary>
        /// iTween calls this by name through its "onupdate" hook, so renaming it stops every fade
        /// without a compile error.
        /// </summary>
        private void OnFade(float value)
        {
            Popup.alpha = value;
            fadeValue = value;
        }

        private void ShowPopup(IToolTip text)
        {
            // The callback runs before the checks below, so it fires even when the popup then
            // stays hidden.
            text.ExecuteCallback();

            HeadlineText.text = text.GetToolTipHeadline();
            PopupText.text = text.GetToolTipText();
            FluffText.text = text.GetToolTipFluffText();
            FluffText.color = SingletonMonoBehaviour<ColorProvider>.Instance.FluffText;

            // Nothing is shown for a disabled tooltip or when all three strings are empty,
            // although the text fields have already been overwritten.
            if (!text.IsEnabled || (string.IsNullOrEmpty(HeadlineText.text) && string.IsNullOrEmpty(PopupText.text) && string.IsNullOrEmpty(FluffText.text)))
            {
                return;
            }

            PlaySound();

            HideEmptyText(HeadlineText);
            HideEmptyText(PopupText);
            HideEmptyText(FluffText);

            // This runs on this component and fixes the size one frame later, while the fade is
            // already under way.
            StartCoroutine(TooltipSizeLimit.UpdateSize());
            // Cancels any running fade before starting the new one, so two tweens don't fight over
            // the alpha.
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject, iTween.Hash("from", fadeValue, "to", 1, "time", FadeInTime, "onupdate", "OnFade"));
            Popup.interactable = true;
            // Marks the popup as open for both gesture handlers.
            Popup.blocksRaycasts = true;

        }

        /// <summary>
        /// The same Text objects are reused for every tooltip, so each one must be switched back on
        /// when it has content again.
        /// </summary>
        private void HideEmptyText(Text text)
        {
            if(string.IsNullOrEmpty(text.text))
            {
                text.gameObject.SetActive(false);
            }
            else
            {
                text.gameObject.SetActive(true);
            }
        }

        private void HidePopup()
        {
            Popup.interactable = false;
            // The sound plays only when the popup was open. Clearing blocksRaycasts afterwards
            // re-arms the long press.
            if( Popup.blocksRaycasts )
            {
                PlaySound();
            }
            Popup.blocksRaycasts = false;
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject, iTween.Hash("from", fadeValue, "to", 0, "time", FadeOutTime, "onupdate", "OnFade"));
        }

        private void PlaySound()
        {
            // One sound event serves both opening and closing.
            IoC.Get<IPublishSubscribe>().Publish(AllgemeinSoundEvents.TooltipOeffnenUndSchliessen);
        }
    }
}
