/*
 * Fills the level-up screen with the previous and new club level texts and the title. It also adds
 * one icon item per building that the next unlock brings.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Features.Main.Ui;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main
{
    public class ClublevelUpView : BaseView
    {
        public Text CurrentClublevel;
        public Text NextClublevel;
        public Text Title;
        public GameObject NextGebaudePrefab;
        public Transform NextGebaeudeLayout;

        public void Show(int currentClublevel)
        {
            base.Show();
            // The shown current level is one below the value passed in, so 5 gives "4" then "5".
            CurrentClublevel.text = (currentClublevel - 1).ToString();
            NextClublevel.text = (currentClublevel).ToString();
            Title.text = IoC.Get<ILoca>().Get("_INTERFACE_TITLE_LEVEL_UP_ANIMATION_");
            PreventTransition = true;
        }

        public void ShowNextBuildings(NextGebaeudeUnlockEntity nextGebaeudeUnlockEntity)
        {
            foreach (var gebaeude in nextGebaeudeUnlockEntity.Gebaeude)
            {
               // Items are added without removing earlier ones, so calling this twice lists the
               // buildings twice. Passing false leaves placement to the layout parent.
               var gameObject = Instantiate(NextGebaudePrefab, NextGebaeudeLayout, false);
               gameObject.GetComponent<NextGebaeudeView>().AddGebaeudeInstance(gebaeude);
            }
        }
    }
}
