/*
 * Animates a strength change: it sets the popup text to the change, moves it, fades this object
 * out, and after a delay counts the display text one step at a time to the new value.
 */
using System.Collections;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

public class SpielerstaerkeDisplay : MonoBehaviour
{
    public Color PositiveColor;
    public Color NegativeColor;

    public Text DisplayText;
    public Text PopupText;

    public float AnimationDuration = 2f;
    public float AnimationDelay = 2f;

    public Vector3 TextMoveDir = Vector3.up;
    public float TextMoveSpeed = 0.4f;

    public void SetStaerke(int currentStrength, int newStrength)
    {
        // The second argument is used as the change, not as the final value.
        this.StartCoroutine(this.AnimateStrength(this.AnimationDuration, this.AnimationDelay, currentStrength, newStrength));
    }

    private IEnumerator AnimateStrength( float duration, float delay, int current, int change )
    {
        this.PopupText.text = change.ToString();

        iTween.MoveBy(this.PopupText.gameObject, this.TextMoveDir.normalized * this.TextMoveSpeed, duration / 2f);
        iTween.ColorTo(this.gameObject, iTween.Hash("to", new Color(0, 0, 0, 0), "delay", duration / 2f, "time", duration / 2f));

        yield return new WaitForSeconds( delay );

        var curVal = current;
        // With current 10, change -4 and duration 2, the loop shows 9, 8, 7 and 6 at 0.5-second
        // intervals. A change of 0 skips the loop.
        while(curVal != current + change)
        {
            curVal += (int) Mathf.Sign(change);
            this.DisplayText.text = curVal.ToString();
            yield return new WaitForSeconds(duration / Mathf.Abs(change));
        }
    }
}
