/*
 * Writes rows into a scrolling text ticker. Every public method builds a localized string through
 * ISpielberichtLocaProvider and passes it with the minute to SpawnTextPrefab. SpawnTextPrefab
 * instantiates a row at the top of TextBox and colours rows bright and dark in turn.
 * ShowAtStartOfSpielzug is a coroutine that notifies StartSpielzugIsDisplayed only after WaitTime
 * seconds.
 */
using System.Collections;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste
{
    public class TextTicker : BaseView
    {
        public GameObject TextBlockPrefab;
        public Transform TextBox;

        public Color ColorBright = Color.white;

        public Color ColorDark = Color.grey;

        public float WaitTime = 1f;

        /// <summary>
        /// The counter starts at 1, so the first row is bright; odd counts are bright and even
        /// counts are dark. It is never reset, so the alternation carries on across every row this
        /// component spawns.
        /// </summary>
        private int index = 1;

        public void UpdateSpielzug(TextTickerPayload payload)
        {
            // Only goal events add a row; other event types are ignored.
            switch (payload.SpielzugEvent.SpielzugEventType)
            {
                case SpielzugEventType.Tor:
                    SpawnTextPrefab(payload.SpielzugEvent.Spielminute,
                        IoC.Get<ISpielberichtLocaProvider>().GetTorGefallen(payload.Fussballspieler, payload.HeimTore, payload.AuswaertsTore, payload.Clubname, payload.IsHeim));
                    break;
            }
        }

        public IEnumerator ShowAtStartOfSpielzug(int minute, string clubname, bool isHeim)
        {
            SpawnTextPrefab(minute, IoC.Get<ISpielberichtLocaProvider>().GetSpielzugBeginnt(clubname, isHeim));
            yield return new WaitForSeconds(WaitTime);
            // This is sent only after the wait, so listeners continue once the row has been on
            // screen for WaitTime seconds.
            EventSystem.Notify(new TextSpielberichtPayload(TextSpielberichtEvents.StartSpielzugIsDisplayed));
        }

        public void ShowAnstoss(int minute)
        {
            SpawnTextPrefab(minute, IoC.Get<ISpielberichtLocaProvider>().GetAnstoss());
        }

        public void ShowEndOfGame(int minute)
        {
            SpawnTextPrefab(minute, IoC.Get<ISpielberichtLocaProvider>().GetEndOfGame());
        }

        private void SpawnTextPrefab(int minute, string eventText)
        {
            var go = Instantiate(TextBlockPrefab);
            go.transform.SetParent(TextBox);
            // The newest row goes first, so it appears at the top of the box.
            go.transform.SetAsFirstSibling();
            // SetParent keeps world scale, so the local scale is reset to avoid inheriting a
            // distorted size from TextBox.
            go.transform.localScale = Vector3.one;
            go.GetComponent<TextTickerEvent>().SetText(minute + "'", eventText);
            go.GetComponent<UnityEngine.UI.Image>().color = (index % 2 != 0) ? ColorBright : ColorDark;
            index++;
        }
    }
}
