/*
 * Animates the fame bar toward the next club level. SetFame sets the fill and the "X of Y" text at
 * once, while UpdateFame and the fades run iTween value tweens. These tweens call private methods
 * by name and, on completion, raise ClublevelupEvents so a listener can chain the next step.
 * currentFameClublevel holds the last target and is the start of the next tween.
 */
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.InversionOfControl;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class FameBalkenLevelView : MonoBehaviour
    {
        public Text NextClublevelFameText;
        public Image FameImage;
        public Animator Animator;
        public GameObject CurrentLevel;
        private int currentFameClublevel;
        private int nextClublevelFame;
        public IEventSystem EventSystem => IoC.Get<IEventSystem>();



        public void SetFame(int currentFame, int nextClublevelFame)
        {
            this.nextClublevelFame = nextClublevelFame;
            currentFameClublevel = currentFame;
            // Fill is the ratio of current to needed fame, so 30 of 120 gives 0.25.
            FameImage.fillAmount = (float) currentFame/ (float)this.nextClublevelFame;
            NextClublevelFameText.text = new XofYLocaVar(currentFame, nextClublevelFame, true).GetValue();
        }

        public void UpdateFame(int currentFame)
        {
            // iTween calls "OnUpdateFameValue" and "OnCompleteFame" by their string names, so
            // renaming those methods stops the updates and the FameUpdated event. The tween runs
            // for 0.5 seconds.
            iTween.ValueTo(gameObject, iTween.Hash("from", currentFameClublevel, "to", currentFame, "time", 0.5f, "onupdate", "OnUpdateFameValue", "oncomplete", "OnCompleteFame"));
            // Stored right away, not on completion, so the next tween starts from this target even
            // if this one is still running.
            currentFameClublevel = currentFame;
        }

        public void HideCurrentLevel()
        {
            CurrentLevel.SetActive(false);
        }

        public void ShowCurrentLevel()
        {
            CurrentLevel.SetActive(true);
        }

        public void FadeOutFame()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.3f, "onupdate", "OnUpdateFadeFame", "oncomplete", "OnCompleteFadeOutFame"));
        }

        public void FillUpFameComplete()
        {
            // Tweens the bar to the full threshold, for example from 90 to 120 when 120 fame is
            // needed.
            UpdateFame(nextClublevelFame);
        }

        public void FadeInFame()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onupdate", "OnUpdateFadeFame", "oncomplete", "OnCompleteFadeInFame"));
        }

        /// <summary>
        /// Must be run with StartCoroutine. The event fires 0.5 seconds after the animator trigger,
        /// whether or not the animation itself has ended.
        /// </summary>
        public IEnumerator ScaleAndGlowClublevel()
        {
            Animator.SetTrigger("ScalingAndGlow");
            yield return new WaitForSeconds(0.5f);
            EventSystem.Notify(ClublevelupEvents.ClublevelScalingAndGlowCompleted);
        }

        private void OnUpdateFameValue(float value)
        {
            // The tween yields floats, and rounding keeps the text on whole numbers, so 47.6 shows
            // as 48.
            OnUpdateFame(Mathf.RoundToInt(value));
        }

        private void OnUpdateFame(int currentFame)
        {
            FameImage.fillAmount = (float)currentFame / (float)nextClublevelFame;
            NextClublevelFameText.text = new XofYLocaVar(currentFame, nextClublevelFame, true).GetValue();
        }

        private void OnCompleteFame()
        {
            IoC.Get<IEventSystem>().Notify(ClublevelupEvents.FameUpdated);
        }

        private void OnUpdateFadeFame(float alpha)
        {
            // The fade changes only alpha and keeps the image and text colours.
            FameImage.color = FameImage.color.SetAlpha(alpha);
            NextClublevelFameText.color = NextClublevelFameText.color.SetAlpha(alpha);
        }
        
        
        private void OnCompleteFadeOutFame()
        {
            EventSystem.Notify(ClublevelupEvents.FadeOutFameCompleted);
        }

        private void OnCompleteFadeInFame()
        {
            EventSystem.Notify(ClublevelupEvents.FadeInFameCompleted);
        }


    }
}
