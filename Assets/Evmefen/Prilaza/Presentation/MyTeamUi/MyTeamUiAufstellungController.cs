/*
 * Drives the lineup screen: the pitch, the four mode buttons and two horizontal selection strips,
 * one for formations and one for players. Calls move between three modes through
 * SwitchVisibleButtons (overview, changing formation, substituting players). Entering a mode fills
 * a strip and shows that mode's finish button, and ShowOverview hides both strips again. Player
 * cards in the strip are drag sources: starting a drag hides the strip, and any drop, whether it
 * succeeds or fails, posts ShowSpielerSelect through the event system. Spielfeld does the layout
 * and zooming. Each player card view receives the context stored by SetDisabledContext, or null if
 * that was never called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Generic.HorizontalItemSelect;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiAufstellungController : MonoBehaviour
    {
        public MyTeamUiAufstellungView View;
        public MyTeamUiSpielfeldView Spielfeld;

        public GameObject SpielsystemAendernButton;
        public GameObject SpielsystemAendernFinishButton;
        public GameObject SpielerWechselnButton;
        public GameObject SpielerWechselnFinishButton;

        public HorizontalItemSelectView ItemSelectView;
        public HorizontalItemSelectView SpielerSelectView;

        public Sprite TypeIconTor;
        public Sprite TypeIconAbwehr;
        public Sprite TypeIconMittelfeld;
        public Sprite TypeIconSturm;

        /// <summary>
        /// Handed to every player card view when the strip is built. It is separate from the
        /// disabledConfig argument, which only decides whether a card can be dragged.
        /// </summary>
        private IFussballspielerDisabled disabledContext;

        /// <summary>
        /// Applies the formation before placing players and their strengths. Unlike
        /// ResetAufstellung, it does not move the pitch to a team section afterwards.
        /// </summary>
        public void UpdateSpielsystemAndAufstellung(MyTeamUiAufstellungModel model, MyTeamUiSpielerstaerkeModel staerkenModel)
        {
            Spielfeld.SetSpielsystem(model.Spielsystem);
            Spielfeld.FussballspielerAufstellen(model, staerkenModel);
        }

        /// <summary>
        /// True jumps straight to the minimal pitch and false zooms out. Either way, the overview
        /// buttons come back, both strips are hidden and the pitch colour is reset, so any mode can
        /// return here.
        /// </summary>
        public void ShowOverview(bool showMinimalInstant)
        {
            if (showMinimalInstant)
            {
                Spielfeld.ToMinimalView();
            }
            else
            {
                Spielfeld.ZoomOut();
            }

            SwitchVisibleButtons(MyTeamUiState.Aufstellung);
            ItemSelectView.Hide();
            SpielerSelectView.Hide();
            Spielfeld.ResetSpielfeldColor();
        }

        /// <summary>
        /// Each state shows only its own group: Aufstellung shows the two start buttons, and each
        /// edit state shows only its finish button. Any other state hides all four.
        /// </summary>
        public void SwitchVisibleButtons(MyTeamUiState state)
        {
            SpielsystemAendernButton.SetActive(state == MyTeamUiState.Aufstellung);
            SpielerWechselnButton.SetActive(state == MyTeamUiState.Aufstellung);

            SpielsystemAendernFinishButton.SetActive(state == MyTeamUiState.AufstellungSetSpielsystem);
            SpielerWechselnFinishButton.SetActive(state == MyTeamUiState.AufstellungSpielerwechsel);
        }

        public void OnSpielsystemAendern(Spielsystem curSpielsystem, IList<ItemInventarStack<Spielsystem>> allSpielsysteme)
        {
            // A single tab whose item count is the number of formations: five entries give [5].
            // The item index passed to the callback then indexes allSpielsysteme directly.
            var tabContents = new List<int>(new int[] { allSpielsysteme.Count });
            ItemSelectView.Show(tabContents, true, null, (tabId, id, go) =>
            {
                var card = allSpielsysteme[id].SpezificItem;
                var mytem = go.GetComponent<MyTeamUiSpielsystemItemCard>();
                // Each card gets the current formation along with its own.
                mytem.Init(curSpielsystem, card);
            }, false);

            SwitchVisibleButtons(MyTeamUiState.AufstellungSetSpielsystem);
        }

        public void OnSpielerWechseln(Mannschaftsteil mannschaftsteil, Dictionary<Mannschaftsteil, List<FussballspielerCandidate>> fussballspieler, IList<AufstellungsEntry> aufstellung, IFussballspielerDisabled disabledConfig)
        {
            // The strip is built only when the pitch is not yet zoomed in. Switching sections
            // while zoomed just re-zooms and does not rebuild the strip.
            if (!Spielfeld.IsZoomedIn)
            {
                ShowFussballspielerSelectView(fussballspieler, aufstellung, disabledConfig);
            }
            Spielfeld.ZoomToMannschaftsteil(mannschaftsteil);

            SwitchVisibleButtons(MyTeamUiState.AufstellungSpielerwechsel);
        }

        /// <summary>
        /// Zooms out and restores the overview buttons, but unlike ShowOverview it leaves the
        /// strips' visibility and the pitch colour alone.
        /// </summary>
        public void OnSpielerSelected(long fussballspieler)
        {
            Spielfeld.ZoomOut();
            SwitchVisibleButtons(MyTeamUiState.Aufstellung);
        }

        /// <summary>
        /// Builds one tab per team section from the candidates that are not yet in the lineup, each
        /// section sorted by OrderFussballspielers. The callbacks capture tabs and
        /// notPositionedFussballspieler, so a tabId resolves to a section and an item index
        /// resolves to a candidate.
        /// </summary>
        public void ShowFussballspielerSelectView(Dictionary<Mannschaftsteil, List<FussballspielerCandidate>> fussballspieler, IList<AufstellungsEntry> aufstellung, IFussballspielerDisabled disabledConfig)
        {
            var tabs = new List<Mannschaftsteil>();
            var tabsContent = new List<int>();

            var notPositionedFussballspieler = new Dictionary<Mannschaftsteil, List<FussballspielerCandidate>>();
            foreach (var pair in fussballspieler)
            {
                // Keeps the candidates whose Id matches no lineup entry. For example, Abwehr ids
                // [7, 9, 12] with 9 in the lineup become [7, 12]. The whole lineup is scanned for
                // every candidate.
                var selection = pair.Value.Where(x => aufstellung.All(entry => entry.FussballspielerId != x.Id)).ToList();
                selection = OrderFussballspielers(pair.Key, selection);
                notPositionedFussballspieler.Add(pair.Key, selection);
            }

            // Filled in one pass so that index i of tabs and index i of tabsContent name the same
            // section. Tab order follows the dictionary's enumeration order.
            foreach (var pair in notPositionedFussballspieler)
            {
                tabs.Add(pair.Key);
                tabsContent.Add(pair.Value.Count);
            }

            SpielerSelectView.Show(tabsContent, false, (tabId, tab) =>
            {
                tab.Text.text = IoC.Get<IFussballspielerLocaProvider>().GetMannschaftsteil(tabs[tabId], false);
                // Sections other than these four keep whatever icon the tab already had.
                switch (tabs[tabId])
                {
                  case Mannschaftsteil.Tor:
                      tab.Icon.sprite = TypeIconTor;
                      break;
                  case Mannschaftsteil.Abwehr:
                      tab.Icon.sprite = TypeIconAbwehr;
                      break;
                  case Mannschaftsteil.Mittelfeld:
                      tab.Icon.sprite = TypeIconMittelfeld;
                      break;
                  case Mannschaftsteil.Sturm:
                      tab.Icon.sprite = TypeIconSturm;
                      break;

                }
            }, (tabId, id, go) =>
            {
                var spielerCandidate = notPositionedFussballspieler[tabs[tabId]][id];
                var dragController = go.GetComponent<DragController>();
                // Whether a card can be dragged comes from the disabledConfig argument, while the
                // card view itself receives the stored disabledContext field.
                dragController.IsDisabled = disabledConfig.IsDisabled(spielerCandidate);
                var view = go.GetComponent<FlyUpView>();

                view.Init(IoC.Get<ILoca>().Get("_INTERFACE_FLYOUT_NOT_SELECTABLE_TRAINING_"));
                // Trying to drag a disabled card spawns fly-up text carrying the localized message
                // set just above.
                dragController.OnDragDisabled = () =>
                {
                    view.SpawnFlyUpText();
                };

                // The strip hides when a drag starts. Both drop outcomes below post the same
                // event, so the strip is requested again whether or not the drop landed.
                dragController.OnStartDrag = () =>
                {
                    SpielerSelectView.Hide();
                };

                dragController.OnDropFail = () =>
                {
                    IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.ShowSpielerSelect);
                };

                dragController.OnDropSuccessful = (GameObject target) =>
                {
                    IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.ShowSpielerSelect);
                };

                go.GetComponentInChildren<FussballspielerCardView>().Init(spielerCandidate, disabledContext);
            }, true);
        }

        /// <summary>
        /// OrderBy on a bool puts false before true, and the sort is stable, so the listed
        /// positions end up last in reverse order. Abwehr [LI, RA, RI] becomes [RA, RI, LI], and
        /// any other positions come first in their original order. Mittelfeld ends RM, ZM, DM, LM,
        /// OM, and Sturm ends RS, HS, MS, LS, SS. Tor and any other section are returned unchanged.
        /// </summary>
        private static List<FussballspielerCandidate> OrderFussballspielers(Mannschaftsteil mannschaftsteil, List<FussballspielerCandidate> selection)
        {
            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Abwehr:
                    selection = selection.OrderBy(x => x.Entity.Position == Fussballspielerposition.LI)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.RI)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.LA)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.RA)
                        .ToList();
                    break;

                case Mannschaftsteil.Mittelfeld:
                    selection = selection.OrderBy(x => x.Entity.Position == Fussballspielerposition.OM)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.LM)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.DM)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.ZM)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.RM)
                        .ToList();
                    break;

                case Mannschaftsteil.Sturm:
                    selection = selection.OrderBy(x => x.Entity.Position == Fussballspielerposition.SS)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.LS)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.MS)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.HS)
                        .ThenBy(x => x.Entity.Position == Fussballspielerposition.RS)
                        .ToList();
                    break;
            }
            return selection;
        }

        /// <summary>
        /// Only affects strips built after this call; card views that already exist keep the
        /// context they were given.
        /// </summary>
        public void SetDisabledContext(IFussballspielerDisabled disabledContext)
        {
            this.disabledContext = disabledContext;
        }

        public void SetFussballspieler(MyTeamUiSpielerstaerkeData model, Fussballspielerposition position)
        {
            Spielfeld.SetFussballspieler(model, position);
        }

        public void HandleDisabledState(IFussballspielerDisabled disabledEntity)
        {
            Spielfeld.HandleDisabledState(disabledEntity);
        }

        public void UpdateFussballspieler(MyTeamUiSpielerstaerkeModel model)
        {
            Spielfeld.UpdateFussballspieler(model);
        }

        /// <summary>
        /// Deactivates the parent object, so the whole containing panel disappears, not just this
        /// component's object.
        /// </summary>
        public void Hide()
        {
            transform.parent.gameObject.SetActive(false);
        }


        /// <summary>
        /// Rebuilds formation and players like UpdateSpielsystemAndAufstellung, then moves the
        /// pitch back to the section it was already on.
        /// </summary>
        public void ResetAufstellung(MyTeamUiAufstellungModel model, MyTeamUiSpielerstaerkeModel staerkenModel)
        {
            Spielfeld.SetSpielsystem(model.Spielsystem);
            Spielfeld.FussballspielerAufstellen(model, staerkenModel);
            Spielfeld.MoveToMannschaftsteil(Spielfeld.CurrentMannschaftsteil);
        }
    }
}
