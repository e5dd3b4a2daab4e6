/*
 * Turns calls without arguments, such as Unity animation events, into notifications on the event
 * system. Each public notifying method sends a single FussballspielerAufstiegEvents value, which
 * lets a clip drive UI steps such as allowing taps, shaking, frische pulses, the club-level bar,
 * ability gains, stat increments and closing. Listeners decide what each step does. StartEmit and
 * StopEmit instead play or stop an optional particle system directly.
 */
namespace Evmefen.Prilaza.Presentation.Features.FussballspielerAufstieg
{
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Shared.InversionOfControl;

    using UnityEngine;

#pragma warning disable SA1649 // File name must match first type name
    public class FussballspielerAufstiegAnimationEvents : MonoBehaviour
#pragma warning restore SA1649 // File name must match first type name
    {
        public ParticleSystem ParticleSystem;

        /// <summary>
        /// The event system is resolved from IoC on every access rather than cached, so a changed
        /// registration takes effect on the next call.
        /// </summary>
        private IEventSystem EventSystem
        {
            get { return IoC.Get<IEventSystem>(); }
        }

        public void SetAllowTap()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.SetAllowTap);
        }

        public void StartShake()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.StartUiShakeAnim);
        }

        public void StartFrischePulse()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.StartFrischePulseAnim);
        }

        public void StartClublevelBarAnim()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.StartClublevelBarAnim);
        }

        public void StartFrischeGainAnim()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.StartFrischePulseAnim);
        }

        public void StartFaehigkeitGainAnim()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.StartFaehigkeitGainAnim);
        }

        public void GainEmptyFaehigkeitSlot()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.GainEmptyFaehigkeitSlot);
        }

        public void CloseScreen()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.Close);
        }

        /// <summary>
        /// Sends IncrementSpielerstaerke; the listeners work out the new strength, not this method.
        /// </summary>
        public void SetNewStaerke()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.IncrementSpielerstaerke);
        }

        public void IncrementFrische()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.IncrementFrische);
        }

        public void SetNewMaxFrische()
        {
            this.EventSystem.Notify(FussballspielerAufstiegEvents.SetNewMaxFrische);
        }

        public void StartEmit()
        {
            // The particle system is optional; without one, starting or stopping emission does
            // nothing.
            if (this.ParticleSystem == null)
            {
                return;
            }

            this.ParticleSystem.Play();
        }

        public void StopEmit()
        {
            if (this.ParticleSystem == null)
            {
                return;
            }

            this.ParticleSystem.Stop();
        }
    }
}
