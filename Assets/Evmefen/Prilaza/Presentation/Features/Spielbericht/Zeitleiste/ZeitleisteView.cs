/*
 * Drives the match timeline. Init resets the two fill bars and scrollbars, the team names and the
 * score. A caller steps UpdateMinute as a coroutine once per minute. It advances the regular-time
 * bar by 1/90 for minutes 1 to 90 and the stoppage-time bar by 1/Nachspielzeit after that, then
 * notifies MinuteDisplayed. UpdateSpielzugEvent updates the score and places a
 * ZeitleisteSpielzugEvent marker at the current handle in the correct team row, then notifies
 * SpielzugCreated. CanSkip shortens each minute's wait to one frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Game.Spielbericht;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste
{
    public class ZeitleisteView : MonoBehaviour
    {
        public IEventSystem EventSystem => IoC.Get<IEventSystem>();

        public TextspielberichtTeamLogosHandler HeimLogosHandler;
        public TextspielberichtTeamLogosHandler AuswaertsLogosHandler;

        public Image BgImage;

        public Scrollbar ScrollbarRegulaereSpielzeit;
        public Scrollbar ScrollbarNachspielzeit;

        public RectTransform ScrollbarHandleRegulaereSpielzeit;
        public RectTransform ScrollbarHandleNachspielzeit;

        public Image ResizeRegulaerespielzeit;
        public Image ResizeNachspielzeit;

        public GameObject SpielzugEventPrefab;
        public Transform SpielzugEventsHeim;
        public Transform SpielzugEventsAuswaerts;

        public List<UnityEngine.UI.Text> TextHeimTeamName;

        public List<UnityEngine.UI.Text> TextAuswaertsTeamName;

        public UnityEngine.UI.Text TextToreHeim;
        public UnityEngine.UI.Text TextToreAuswaerts;

        private int heimTore;
        private int auswaertsTore;

        private int currentMinute;

        /// <summary>
        /// Set to 90 in Init; minutes up to this value use the regular bar, and later minutes use
        /// the stoppage bar.
        /// </summary>
        private int regulaereSpielzeit;

        /// <summary>
        /// This is the fraction of a bar per minute: 1/90 ≈ 0.0111 for regular time. For stoppage
        /// time it is 1/Nachspielzeit, so 4 minutes gives 0.25 per minute.
        /// </summary>
        private float singleMinuteWidthRegulaer;
        private float singleMinuteWidthNachspiel;

        public float WaitTimeBeforeIncreasingZeitleiste = 0.01f;

        private Evmefen.Shared.Entities.Spielbericht spielbericht;

        /// <summary>
        /// When true, UpdateMinute waits one frame instead of WaitTimeBeforeIncreasingZeitleiste.
        /// </summary>
        private bool canSkip;

        /// <summary>
        /// Must run before UpdateMinute and UpdateSpielzugEvent, which rely on the stored report,
        /// the per-minute widths and the reset counters.
        /// </summary>
        public void Init(Evmefen.Shared.Entities.Spielbericht spielbericht)
        {
            currentMinute = 0;
            regulaereSpielzeit = 90;

            this.spielbericht = spielbericht;

            // The stoppage handle stays hidden until minute 90 swaps the two handles.
            ScrollbarHandleNachspielzeit.gameObject.SetActive(false);

            singleMinuteWidthRegulaer = 1f / regulaereSpielzeit;
            // A Nachspielzeit of 0 gives positive infinity here, because float division does not
            // throw. The value is only used for minutes past 90.
            singleMinuteWidthNachspiel = 1f / this.spielbericht.Nachspielzeit;

            ResizeRegulaerespielzeit.fillAmount = 0f;
            ResizeNachspielzeit.fillAmount = 0f;

            ScrollbarRegulaereSpielzeit.value = 0f;
            ScrollbarNachspielzeit.value = 0f;

            // A null or empty team name falls back to the localized default club name.
            var teamAuswaertsName = !string.IsNullOrEmpty(this.spielbericht.AuswaertsTeamName) ? this.spielbericht.AuswaertsTeamName : IoC.Get<ILoca>().Get("_STANDARD_NAME_CLUB_");
            var teamHeimName = !string.IsNullOrEmpty(this.spielbericht.HeimTeamName) ? this.spielbericht.HeimTeamName : IoC.Get<ILoca>().Get("_STANDARD_NAME_CLUB_");

            foreach (var text in TextAuswaertsTeamName)
            {
                text.text = teamAuswaertsName;
            }

            foreach (var text in TextHeimTeamName)
            {
                text.text = teamHeimName;
            }

            auswaertsTore = 0;
            heimTore = 0;

            TextToreAuswaerts.text = auswaertsTore.ToString();
            TextToreHeim.text = heimTore.ToString();
        }

        public void CanSkip(bool isSkipable)
        {
            canSkip = isSkipable;
        }

        public IEnumerator UpdateMinute()
        {
            // The counter is raised before the wait, so the first call handles minute 1.
            currentMinute++;

            if (canSkip)
            {
                yield return null;
            }

            else
            {
                yield return new WaitForSeconds(WaitTimeBeforeIncreasingZeitleiste);
            }


            // For example, minute 90 adds the 90th step, which fills the regular bar, and swaps
            // the visible handle. Minute 91 is the first to advance the stoppage bar.
            if (currentMinute <= regulaereSpielzeit)
            {
                ResizeRegulaerespielzeit.fillAmount += singleMinuteWidthRegulaer;
                ScrollbarRegulaereSpielzeit.value += singleMinuteWidthRegulaer;

                if (currentMinute == regulaereSpielzeit)
                {
                    ScrollbarHandleRegulaereSpielzeit.gameObject.SetActive(false);
                    ScrollbarHandleNachspielzeit.gameObject.SetActive(true);
                }
            }
            else
            {
                ResizeNachspielzeit.fillAmount += singleMinuteWidthNachspiel;
                ScrollbarNachspielzeit.value += singleMinuteWidthNachspiel;
            }

            EventSystem.Notify(new TextSpielberichtPayload(TextSpielberichtEvents.MinuteDisplayed));
        }

        public void UpdateSpielzugEvent(SpielzugEvent ev)
        {
            // This is the first phase that carries any card. It is used only to tell defender
            // cards from attacker cards.
            var kartenPhase = ev.Phases.FirstOrDefault(x => x.Karte != KartenTyp.KeineKarte);

            if (ev.Spielzug == Shared.Enums.Spielzug.HeimSpielzug)
            {
                if (ev.SpielzugEventType == SpielzugEventType.Tor)
                {
                    // The label gets the new total before the counter catches up; the result is
                    // the same as incrementing first.
                    SetTore(TextToreHeim, heimTore+1);
                    heimTore++;
                }

                // A defender's card during a home move belongs to the away side, so its marker
                // goes into the away row.
                if (IsVerteidigerKarte(ev, kartenPhase))
                {
                    CreateSpielzugEvent(ev, SpielzugEventsAuswaerts);
                }
                else
                {
                    CreateSpielzugEvent(ev, SpielzugEventsHeim);
                }
            }
            else if (ev.Spielzug == Shared.Enums.Spielzug.AuswaertsSpielzug)
            {
                if (ev.SpielzugEventType == SpielzugEventType.Tor)
                {
                    SetTore(TextToreAuswaerts, auswaertsTore+1);
                    auswaertsTore++;
                }

                if (IsVerteidigerKarte(ev, kartenPhase))
                {
                    CreateSpielzugEvent(ev, SpielzugEventsHeim);
                }
                else
                {
                    CreateSpielzugEvent(ev, SpielzugEventsAuswaerts);
                }
            }

            EventSystem.Notify(new TextSpielberichtPayload(TextSpielberichtEvents.SpielzugCreated));
        }

        /// <summary>
        /// Returns false for goals, and for card events where no phase carries a card.
        /// </summary>
        private static bool IsVerteidigerKarte(SpielzugEvent ev, SpielzugPhaseResult kartenPhase)
        {
            return ev.SpielzugEventType == SpielzugEventType.Karte && kartenPhase != null && (kartenPhase.Karte == KartenTyp.VerteidigerGelbeKarte || kartenPhase.Karte == KartenTyp.VerteidigerRoteKarte);
        }

        /// <summary>
        /// True once the minute reaches 90 plus the stoppage time; with 3 stoppage minutes that is
        /// from minute 93.
        /// </summary>
        private bool HasSpielEnded()
        {
            return currentMinute >= (regulaereSpielzeit + spielbericht.Nachspielzeit);
        }

        private void CreateSpielzugEvent(SpielzugEvent ev, Transform parent)
        {
            var spielzugEventView = Instantiate(SpielzugEventPrefab);
            // Init may call Destroy on the marker, but Unity defers the destruction to the end of
            // the frame, so the positioning below still runs on it.
            spielzugEventView.GetComponent<ZeitleisteSpielzugEvent>().Init(ev);

            if (currentMinute <= regulaereSpielzeit)
            {
                // Parenting to the handle of the active bar and zeroing localPosition puts the
                // marker where the current minute is drawn.
                spielzugEventView.transform.SetParent(ScrollbarHandleRegulaereSpielzeit);
            }
            else
            {
                spielzugEventView.transform.SetParent(ScrollbarHandleNachspielzeit);
            }

            var rect = spielzugEventView.GetComponent<RectTransform>();

            rect.localPosition = Vector3.zero;
            // Reparenting keeps the world position, so x stays at the minute's spot. Only y is
            // then zeroed to sit on the team row.
            spielzugEventView.transform.SetParent(parent);
            spielzugEventView.transform.localScale = Vector3.one;
            rect.localPosition = new Vector3(rect.localPosition.x, 0f);
            // A zero sizeDelta makes the marker's size follow its anchors within the row.
            rect.sizeDelta = Vector2.zero;
        }

        /// <summary>
        /// Minutes up to 90 print as they are, and later minutes print as stoppage time: 45 gives
        /// "45" and 93 gives "90 +3".
        /// </summary>
        private void SetMinuten(UnityEngine.UI.Text text, int minute, bool nachspielzeit)
        {
            if (minute <= regulaereSpielzeit)
            {
                text.text = minute.ToString();
            }
            else
            {
                text.text = string.Format("{0} +{1}", regulaereSpielzeit, minute- regulaereSpielzeit);
            }        
        }

        private void SetTore(UnityEngine.UI.Text textTore, int tore)
        {
            textTore.text = tore.ToString();
        }
    }
}
