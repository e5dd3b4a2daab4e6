/*
 * Holds the minute label and event text of one ticker row; TextTicker fills both through SetText.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste
{
    public class TextTickerEvent : MonoBehaviour
    {
        public UnityEngine.UI.Text MinutenText;

        public UnityEngine.UI.Text EvenText;

        public void SetText(string minute, string eventText)
        {
            MinutenText.text = minute;
            EvenText.text = eventText;
        }
    }
}
