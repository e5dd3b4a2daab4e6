/*
 * Shows a league reward screen: one of three result panels, the new league level and place, and a
 * button that asks to collect the lootbox award.
 */
using Evmefen.Prilaza.Presentation.Features.Settings;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.LigaBelohnung
{
    public class LigaBelohnungView : BaseView
    {
        public GameObject Aufstieg;
        public GameObject Abstieg;
        public GameObject Klassenerhalt;
        public Text LigaLevel;
        public Text Platz;
        public Button BelohnungButton;

        public void Init(BelohnungsTyp typ, int newLigaLevel, int currentPlatz, int minLigaLevel)
        {
            Aufstieg.SetActive(typ == BelohnungsTyp.LigaAufstieg);
            // A relegation to a level at or below minLigaLevel is shown as staying up: with
            // minLigaLevel 1, LigaAbstieg to level 1 shows Klassenerhalt and to level 2 shows
            // Abstieg.
            Abstieg.SetActive(typ == BelohnungsTyp.LigaAbstieg && newLigaLevel > minLigaLevel);
            Klassenerhalt.SetActive(typ == BelohnungsTyp.LigaKlassenerhalt || (typ == BelohnungsTyp.LigaAbstieg && newLigaLevel <= minLigaLevel));

            LigaLevel.text = newLigaLevel.ToString();
            Platz.text = currentPlatz.ToString();

            // Clearing first keeps one notification per click across repeated Init calls.
            BelohnungButton.onClick.RemoveAllListeners();
            BelohnungButton.onClick.AddListener(() => EventSystem.Notify(LigaBelohnungEvents.CollectLootBoxAward));
        }
    }
}
