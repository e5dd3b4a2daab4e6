/*
 * Plays a fly-up text animation. Each Init resets the animator to its idle state and hides it,
 * then sets the text and, optionally, the icon. SpawnFlyUpText then activates the object and fires
 * the start trigger, so each showing runs Init first and SpawnFlyUpText second.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic
{
    public class FlyUpView : MonoBehaviour
    {
        public Animator FlyUpAnimator;
        public Text FlyUpText;
        public Image FlyUpIcon;

        public void Init(string flyupText)
        {
            ResetToStart();
            FlyUpText.text = flyupText;
        }

        public void Init(string flyupText, Sprite icon)
        {
            ResetToStart();
            FlyUpText.text = flyupText;
            FlyUpIcon.sprite = icon;
        }

        public void ResetToStart()
        {
            //wenn animator nicht initialisiert wird, crasht es
            if (FlyUpAnimator.isInitialized)
            {
                FlyUpAnimator.SetTrigger("Idle");
            }
            // Deactivating after the Idle trigger keeps the view hidden until SpawnFlyUpText turns
            // it on again.
            FlyUpAnimator.gameObject.SetActive(false);
        }

        public void SpawnFlyUpText()
        {
            FlyUpAnimator.gameObject.SetActive(true);
            FlyUpAnimator.SetTrigger("StartAnim");
        }
    }
}
