/*
 * Fills a league table with one instantiated row per entry and keeps a season countdown refreshed.
 * Init spawns the rows, passes the wrapper to LigaTabelleView and starts a repeating callback that
 * drives the view's UpdateTimer. UpdateView destroys the tracked rows and spawns fresh ones, and
 * Exit cancels the callback. Each row's colours and dividers come from its index relative to the
 * promotion and relegation counts in the league configuration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Framework.Platform;
using Evmefen.Shared;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
    public class LigaTabelleController : MonoBehaviour
    {
        public LigaTabelleView View;
        public GameObject EntryPrefab;
        public Transform EntryPrefabParent;

        /// <summary>
        /// Set only by Init, so calling Exit before Init finds it null and does nothing.
        /// </summary>
        private ICountdownCallback countdownCallback;

        /// <summary>
        /// Rows spawned by SpawnLigaEntries, kept so UpdateView can destroy them before respawning;
        /// an instance without a LigaTabelleEntryView component is not added here.
        /// </summary>
        private readonly List<LigaTabelleEntryView> tabelleEntries = new List<LigaTabelleEntryView>();

        public void UpdateView(LigaWrapper ligaWrapper, List<LigaTabelleEntryWrapper> ligaTabelleEntries) {
            for (int i = 0; i < tabelleEntries.Count; i++) {
                Destroy(tabelleEntries[i].gameObject);
            }
            tabelleEntries.Clear();

            SpawnLigaEntries(ligaWrapper, ligaTabelleEntries);
        }

        public void Init(LigaWrapper ligaWrapper, List<LigaTabelleEntryWrapper> ligaTabelleEntries)
        {
            SpawnLigaEntries(ligaWrapper, ligaTabelleEntries);
            View.Init(ligaWrapper);

            // Cancel comes first so that a schedule already running on the instance returned by
            // IoC is stopped before a new one with argument 1 starts.
            countdownCallback = IoC.Get<ICountdownCallback>();
            countdownCallback.Cancel();
            countdownCallback.StartAndRepeat(1, UpdateTimer);
        }

        public void Exit() {
            if (countdownCallback != null) {
                countdownCallback.Cancel();
            }
        }

        /// <summary>
        /// The passed span is ignored; each tick only asks the view to redraw the remaining season
        /// time.
        /// </summary>
        private void UpdateTimer(TimeSpan timeSpan) {
            View.UpdateTimer();
        }

        private void SpawnLigaEntries(LigaWrapper ligaWrapper, List<LigaTabelleEntryWrapper> ligaTabelleEntries) {
            if (ligaWrapper == null)
            {
				Debug.Log("Ligawrapper is null");
                return;
            }

            // Both guards return before any row is spawned, leaving the table empty.
            if (EntryPrefab == null || EntryPrefabParent == null)
            {
				Debug.Log("Entry prefab or parent is null");
                return;
            }

            int i = 0;
            foreach (LigaTabelleEntryWrapper tabelleEntry in ligaTabelleEntries) {
                // Even indices take the Dark colour variant and odd ones the Bright variant,
                // giving alternating shades within each zone.
                bool isEven = i % 2 == 0;
                bool hasUpperDivider = false;
                bool hasLowerDivider = false;

                GameObject entryObject = Instantiate(EntryPrefab);
                entryObject.transform.SetParent(EntryPrefabParent, false);
                LigaTabelleEntryView entryView = entryObject.GetComponent<LigaTabelleEntryView>();
                if (entryView != null)
                {
                    Color bgColorImage;
                    Color bgColorElements;
                    // Aufsteiger
                    if (i < ligaWrapper.Konfiguration.AnzahlAufsteigerTeams)
                    {
                        // Promotion is checked first, so it wins if the promotion and relegation
                        // counts overlap. With 10 entries, 2 promoted and 3 relegated, indices 0
                        // and 1 are promotion with a lower divider on 1, indices 7 to 9 are
                        // relegation with an upper divider on 7, and 2 to 6 use the Erhalt
                        // colours.
                        bgColorImage = !isEven ? SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleAufstiegsplatzBright : SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleAufstiegsplatzDark;
                        bgColorElements = !isEven ? SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleAufstiegsplatzBrightBgElement : SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleAufstiegsplatzDarkBgElement;
                        if (i == ligaWrapper.Konfiguration.AnzahlAufsteigerTeams - 1)
                        {
                            hasLowerDivider = true;
                        }
                    } // Absteiger
                    else if (i >= ligaTabelleEntries.Count - ligaWrapper.Konfiguration.AnzahlAbsteigerTeams)
                    {
                        // With zero relegated teams the threshold equals the entry count, so no
                        // index reaches it.
                        bgColorImage = !isEven ? SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleAbstiegsplatzBright : SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleAbstiegsplatzDark;
                        bgColorElements = !isEven ? SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleAbstiegsplatzBrightBgElement : SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleAbstiegsplatzDarkBgElement;
                        if (i == ligaTabelleEntries.Count - ligaWrapper.Konfiguration.AnzahlAbsteigerTeams)
                        {
                            hasUpperDivider = true;
                        }
                    } // Erhalt
                    else
                    {
                        bgColorImage = !isEven ? SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleErhaltplatzBright : SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleErhaltplatzDark;
                        bgColorElements = !isEven ? SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleErhaltplatzBrightBgElement : SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleErhaltplatzDarkBgElement;
                    }
                    // The shown position is the zero-based index plus one, so placings follow the
                    // order of the input list.
                    entryView.UpdateView(i+1, tabelleEntry, bgColorImage, bgColorElements, hasUpperDivider, hasLowerDivider);
                    tabelleEntries.Add(entryView);
                }
                else
                {
                    Debug.Log("Entry view is null");
                }
                i++;
            }
        }
    }
}
