/*
 * Fills one history row: game number, both team names, the score, a bold winner, an alternating
 * background colour, and a replay button. The button publishes a ReplayButtonPressed event with
 * the row's report id. EventSystem and Loca are resolved from IoC on every access instead of being
 * cached.
 */
using System;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalVerlaufGameView : MonoBehaviour
    {
        public Image Background;
        public Text GameNumber;
        public Text UserTeam;
        public Text OpponentTeam;
        public Text Result;
        public Shadow ResultShadow;
        public Outline ResultOutline;
        public Button ReplayButton;
        public FlyUpView FlyUpText;

        public Guid HistoryEntryId;

        public IEventSystem EventSystem
        {
            get { return IoC.Get<IEventSystem>(); }
        }

        public ILoca Loca
        {
            get { return IoC.Get<ILoca>(); }
        }

        public void Init(int number, string teamName, WeltpokalHistoryEntry entry)
        {
            // The replay button is hidden here. The listener attached below still fires once the
            // button is activated.
            ReplayButton.gameObject.SetActive(false);
            FlyUpText.Init("_INTERFACE_WELTPOKAL_GAMESLOT_NO_REPLAY_");

            var cp = ColorProvider.Instance;

            // number is zero-based, so 0 is shown as "1.".
            GameNumber.text = (number + 1) + ".";
            UserTeam.text = teamName;
            // A null or empty opponent name falls back to the localized standard club name.
            OpponentTeam.text = !string.IsNullOrEmpty(entry.GegenspielerName) ? entry.GegenspielerName : Loca.Get("_STANDARD_NAME_CLUB_");
            // Home goals come first and away goals second.
            Result.text = new XtoYLocaVar(entry.HeimTore, entry.AuswaertsTore, true).GetValue();

            Result.color = cp.SpielberichtNormalText;
            ResultShadow.effectColor = cp.SpielberichtNormalShadow;
            ResultOutline.effectColor = cp.SpielberichtNormalOutline;

            // A draw, or any other result, leaves both names in their current font style.
            switch (entry.GetErgebnis())
            {
                case WeltpokalErgebnis.Sieg:
                    UserTeam.fontStyle = FontStyle.Bold;
                    break;
                case WeltpokalErgebnis.Niederlage:
                    OpponentTeam.fontStyle = FontStyle.Bold;
                    break;
            }

            // Odd displayed numbers (1, 3, …) get the odd colour. A number of 0 is displayed as 1,
            // so it counts as odd.
            if ((number + 1) % 2 > 0)
                Background.color = cp.WeltpokalVerlaufOddColor;
            else
                Background.color = cp.WeltpokalVerlaufEvenColor;

            // Stored so that the replay click can send it later.
            HistoryEntryId = entry.SpielberichtId;

            ReplayButton.onClick.AddListener(ReplayButtonPressed);
        }

        public void ReplayButtonPressed()
        {
            // The Guid constructor sets ReplayButtonPressed and carries this row's report id.
            EventSystem.Notify(new WeltpokalEventPayload(HistoryEntryId));
        }
    }
}
