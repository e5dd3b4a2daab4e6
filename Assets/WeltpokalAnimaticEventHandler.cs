/*
 * Receives named animation events on this object and forwards each one to the matching callback of
 * the assigned WeltpokalStufeView, which must be set for the events to work.
 */
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using UnityEngine;

public class WeltpokalAnimaticEventHandler : MonoBehaviour
{
    public Evmefen.Prilaza.Presentation.Features.Weltpokal.WeltpokalStufeView WeltpokalStufeView;

    public void AnimaticEventBarPulse()
    {
        this.WeltpokalStufeView.SetBarProgressFromAnimation();
    }

    public void AnimaticEventPunktePulse()
    {
        this.WeltpokalStufeView.PunktePulseStartCallbackFromAnimation();
    }

    public void AnimaticEventBarPulseFinished()
    {
        this.WeltpokalStufeView.BarPulseFinishedCallback();
    }
}
