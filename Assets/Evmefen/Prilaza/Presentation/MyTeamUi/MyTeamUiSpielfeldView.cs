/*
 * Lays out a football pitch in the UI and moves a zoomed view over it. SetSpielsystem places one
 * empty RectTransform anchor per Fussballspielerposition value from the formation's grid
 * coordinates, and FussballspielerAufstellen then binds eleven pooled player widgets, in formation
 * order, to those anchors and their strength data. Zooming in or moving between Tor, Abwehr,
 * Mittelfeld and Sturm sets a normalized scroll target and a speed, and Update eases the
 * ScrollRect toward that target each frame; EndDrag decides whether a released drag moves to the
 * next section. SetSpielsystem must run before FussballspielerAufstellen, and the player list must
 * be filled before Update, the zoom and move methods, or the player-editing methods iterate it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    /// <summary>
    /// Update and Awake also run in the editor, so the shader modifiers are pushed while the scene
    /// is edited, not only in play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class MyTeamUiSpielfeldView : MonoBehaviour
    {
        public Mannschaftsteil CurrentMannschaftsteil { get; private set; }

        public GameObject FussballSpielerPrefab;

        /// <summary>
        /// Copied every frame by Update into the _TopModifier and _BottomModifier floats of the
        /// pitch material.
        /// </summary>
        public float CurrentSpielfeldTopModifier;
        public float CurrentSpielfeldBottomModifier;

        public bool IsZoomedIn { get; private set; }

        public Image SpielfeldImage;
        public ScrollRect ScrollRect;
        public Animator Animator;

        public Transform DraggedFussballspielerParent;

        /// <summary>
        /// One anchor object per enum value, created once on the first SetSpielsystem and reused
        /// for every later formation.
        /// </summary>
        protected Dictionary<Fussballspielerposition, GameObject> targetPositions;
        protected Spielsystem currentSpielsystem;
        /// <summary>
        /// Grid that formation coordinates are expressed in: 19 columns by 27 rows, converted to
        /// 0..1 anchors in SetSpielsystem.
        /// </summary>
        protected const int SpielfeldSizeX = 19;
        protected const int SpielfeldSizeY = 27;

        /// <summary>
        /// Lerp rate factors; Update multiplies them by Time.deltaTime, so a higher value reaches
        /// the scroll target sooner.
        /// </summary>
        private const float ScrollSpeedTor = 10f;
        private const float ScrollSpeedAbwehr = 18f;
        private const float ScrollSpeedMittelfeld = 25f;
        private const float ScrollSpeedSturm = 38f;

        /// <summary>
        /// Normalized vertical scroll targets for each section, with 0 at the bottom (goal) and 1
        /// at the top (attack).
        /// </summary>
        private const float ScrollValueTor = 0f;
        private const float ScrollValueAbwehr = 0.15f;
        private const float ScrollValueMittelfeld = 0.575f;
        private const float ScrollValueSturm = 1f;

        /// <summary>
        /// A released drag must end more than this normalized distance from the current section's
        /// target to switch sections.
        /// </summary>
        private const float MinScrollDeltaToMove = 0.025f;

        private float scrollSpeed;
        private List<MyTeamUiSpielfeldFussballspieler> fussballspieler;

        private Material material;
        private bool isDragged;
        /// <summary>
        /// Set by MoveToMannschaftsteil and approached gradually in Update.
        /// </summary>
        private float currentScrollRectTarget;

        public void Awake()
        {
            // Caches the material of this object's Image so Update can set shader floats on it.
            material = GetComponent<Image>().material;
        }

        public void SetSpielsystem(Spielsystem spielsystem)
        {
            // A null formation is ignored and the previous one, with its anchors, stays in effect.
            if (spielsystem == null) return;

            if (targetPositions == null)
            {
                targetPositions = new Dictionary<Fussballspielerposition, GameObject>();
                // Creates anchors for every enum value, even ones the formation does not use;
                // those keep their default anchors.
                foreach (Fussballspielerposition position in Enum.GetValues(typeof(Fussballspielerposition)))
                {
                    GameObject targetObj = new GameObject();
                    targetObj.AddComponent<RectTransform>();
                    targetObj.name = "Position: " + position;
                    targetObj.transform.SetParent(transform, false);
                    targetPositions.Add(position, targetObj);
                }
            }

            // Half a cell, so a grid coordinate lands in the middle of its cell: X 9 gives 0.5/19
            // + 9/19 = 0.5, the centre line; Y 0 gives about 0.0185.
            float offsetX = 0.5f / 19;
            float offsetY = 0.5f / 27;
            foreach (KeyValuePair<Fussballspielerposition, GameObject> entry in targetPositions)
            {
                // Positions the formation does not contain are skipped, so their anchors keep
                // wherever an earlier formation put them.
                FussballspielerpositionGewichtung gewichtung = spielsystem.Gewichtung.FirstOrDefault(x => x.Position == entry.Key);
                if (gewichtung == null) continue;
            
                // Passes the normalized point through the virtual GetTargetPosition hook, which in
                // this class returns it unchanged.
                Vector2 position = GetTargetPosition(new Vector2(offsetX + gewichtung.SpielfeldCoordX / (float)SpielfeldSizeX, offsetY + gewichtung.SpielfeldCoordY / (float)SpielfeldSizeY));
                RectTransform rt = entry.Value.GetComponent<RectTransform>();
                // Equal min and max anchors collapse the rect to a point, and a zero
                // anchoredPosition puts the object exactly on it.
                rt.anchorMin = position;
                rt.anchorMax = position;
                rt.anchoredPosition = Vector2.zero;
            }

            currentSpielsystem = spielsystem;
        }

        public void FussballspielerAufstellen(MyTeamUiAufstellungModel aufstellungsModel, MyTeamUiSpielerstaerkeModel spielerStaerkeModel)
        {
            // Without a formation from SetSpielsystem there are no target positions to bind, so
            // nothing is placed.
            if (currentSpielsystem == null) return;

            if (fussballspieler == null)
            {
                fussballspieler = new List<MyTeamUiSpielfeldFussballspieler>();
                // Eleven widgets are created only once; the loop below indexes them in formation
                // order, so a formation must have at most eleven entries.
                for (int i = 0; i < 11; i++)
                {
                    GameObject go = Instantiate(FussballSpielerPrefab);
                    go.transform.SetParent(transform, false);
                    MyTeamUiSpielfeldFussballspieler spieler = go.GetComponent<MyTeamUiSpielfeldFussballspieler>();
                    fussballspieler.Add(spieler);
                }
            }

            int index = 0;
            foreach (FussballspielerpositionGewichtung position in currentSpielsystem.Gewichtung)
            {
                var pos = position.Position;

                // An unfilled position yields a null candidate, which leads to null strength data
                // being passed to Init.
                FussballspielerCandidate candidate = !aufstellungsModel.AufgestellteFussballspieler.ContainsKey(pos) ? null : aufstellungsModel.AufgestellteFussballspieler[pos];

                MyTeamUiSpielfeldFussballspieler spieler = fussballspieler[index];
                spieler.ShowMinimal();

                // Matches by entity Id; a candidate without an entry in the strength model also
                // ends up with null data.
                MyTeamUiSpielerstaerkeData data = candidate == null
                    ? null
                    : spielerStaerkeModel.SpielerstaerkeData.FirstOrDefault(x => x.CurrentCandidate.Entity.Id == candidate.Entity.Id);

                spieler.Init(data, pos, targetPositions[pos], aufstellungsModel.IsImportant(pos), DraggedFussballspielerParent);
                fussballspieler[index] = spieler;

                index++;
            }
        }

        protected virtual Vector2 GetTargetPosition(Vector2 position)
        {
            return position;
        }

        /// <summary>
        /// Moves first, which sets the scroll target, shows full cards and raises the event; the
        /// zoom animation and flag change only on the first call while zoomed out.
        /// </summary>
        public void ZoomToMannschaftsteil(Mannschaftsteil mannschaftsteil)
        {
            MoveToMannschaftsteil(mannschaftsteil);
            if (IsZoomedIn) return;

            Animator.SetTrigger("ZoomNear");
            IsZoomedIn = true;
            // Clears any drag flag so Update starts easing toward the new target right away.
            isDragged = false;
        }

        public void ZoomOut()
        {
            if (!IsZoomedIn) return;

            ToMinimalView();
            // Jumps the scroll back to the bottom at once; Update stops easing because IsZoomedIn
            // becomes false.
            ScrollRect.verticalNormalizedPosition = 0f;
            Animator.SetTrigger("ZoomOut");
            IsZoomedIn = false;
        }

        public void ToMinimalView()
        {
            foreach (MyTeamUiSpielfeldFussballspieler fs in fussballspieler) 
                fs.ShowMinimal();
        }

        public void MoveToMannschaftsteil(Mannschaftsteil mannschaftsteil)
        {
            foreach (MyTeamUiSpielfeldFussballspieler fs in fussballspieler)
            {
                // Cards outside the chosen section lose their drag controller, yet every card
                // switches to its full view.
                if (fs.CurrentPosition.GetMannschaftsteil() != mannschaftsteil) fs.DisableDragController();
                fs.ShowFull();
            }

            // Speed is read before ZoomToMannschaftsteil sets IsZoomedIn, so the first zoom uses
            // the section's own speed (for example 38 for Sturm) while later moves when already
            // zoomed in use 10.
            currentScrollRectTarget = GetScrollValue(mannschaftsteil);
            scrollSpeed = GetScrollSpeed(mannschaftsteil);

            CurrentMannschaftsteil = mannschaftsteil;
            IEventSystem eventSystem = IoC.Get<IEventSystem>();
            eventSystem.Notify(new MyTeamUiSpielfeldEventPayload
            {
                Event = MyTeamUiSpielfeldEvent.MannschaftsteilMoved,
                Mannschaftsteil = CurrentMannschaftsteil,
            });
        }

        /// <summary>
        /// Tor and Abwehr step up to the next section: Tor to Abwehr, Abwehr to Mittelfeld,
        /// Mittelfeld to Sturm.
        /// </summary>
        public void MoveUp()
        {
            var mannschaftsteil = Mannschaftsteil.Abwehr;
            switch (CurrentMannschaftsteil)
            {
                case Mannschaftsteil.Abwehr:
                    mannschaftsteil = Mannschaftsteil.Mittelfeld;
                    break;
                case Mannschaftsteil.Mittelfeld:
                    mannschaftsteil = Mannschaftsteil.Sturm;
                    break;
            }
            MoveToMannschaftsteil(mannschaftsteil);
        }

        /// <summary>
        /// Steps down: Mittelfeld to Abwehr and Abwehr to Tor; at Tor it returns without moving or
        /// raising the event.
        /// </summary>
        public void MoveDown()
        {
            var mannschaftsteil = Mannschaftsteil.Mittelfeld;
            switch (CurrentMannschaftsteil)
            {
                case Mannschaftsteil.Mittelfeld:
                    mannschaftsteil = Mannschaftsteil.Abwehr;
                    break;
                case Mannschaftsteil.Abwehr:
                    mannschaftsteil = Mannschaftsteil.Tor;
                    break;
                case Mannschaftsteil.Tor:
                    return;
            }
            MoveToMannschaftsteil(mannschaftsteil);
        }

        public void StartDrag()
        {
            // Drags only pause the easing while zoomed in, since Update does not scroll otherwise.
            if (!IsZoomedIn) return;
            isDragged = true;
        }

        public void EndDrag()
        {
            if (!IsZoomedIn) return;

            // Example: at Abwehr (0.15), releasing at 0.2 gives 0.05 > 0.025 and moves up to
            // Mittelfeld; releasing at 0.16 gives 0.01, so the section stays and Update eases back
            // to 0.15.
            float normalized = GetVerticalNormalizedPosition() - GetScrollValue(CurrentMannschaftsteil);
            if (Mathf.Abs(normalized) > MinScrollDeltaToMove)
            {
                if (normalized > 0) MoveUp();
                else MoveDown();
            }
            isDragged = false;
        }

        public void Update()
        {
            material.SetFloat("_TopModifier", CurrentSpielfeldTopModifier);
            material.SetFloat("_BottomModifier", CurrentSpielfeldBottomModifier);

            // Easing pauses while zoomed out, while the scroll rect is dragged, or while any
            // player card is selected. Mathf.Lerp clamps t, so at speed 10 and 60 fps each frame
            // covers about a sixth of the remaining distance, and any t of 1 or more jumps
            // straight to the target.
            bool canMove = IsZoomedIn && !isDragged && !fussballspieler.Any(x => x.DragController.IsSelected);
            if (canMove) ScrollRect.verticalNormalizedPosition = Mathf.Lerp(GetVerticalNormalizedPosition(), currentScrollRectTarget, Time.deltaTime * scrollSpeed);
        }

        public void SetFussballspieler(MyTeamUiSpielerstaerkeData data, Fussballspielerposition position)
        {
            // The widget to fill is found by its position.
            MyTeamUiSpielfeldFussballspieler fs = fussballspieler.FirstOrDefault(x => x.CurrentPosition == position);
            if (data != null)
            {
                //remove from old position
                MyTeamUiSpielfeldFussballspieler oldFs = fussballspieler.FirstOrDefault(x => x.CurrentCandidate == data.CurrentCandidate);
                // If the same candidate object already sits on another widget, that widget is
                // cleared first so the candidate is on the pitch only once, and the selection list
                // is asked to show again.
                if (oldFs != null)
                {
                    oldFs.ResetFussballspieler();
                    IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.ShowSpielerSelect);
                }
            }

            // The error is logged only after a possible reset of the old position, so that reset
            // still happens.
            if (fs == null)
            {
                Debug.LogError("Fussballspieler is null and could not be set");
                return;
            }
            fs.UpdateFussballspieler(data);
        }

        public void RemoveFussballspieler(FussballspielerCandidate spieler)
        {
            // Matches on candidate Id, and only the first matching widget is reset; if the player
            // is not on the pitch, no event is sent.
            MyTeamUiSpielfeldFussballspieler fs = fussballspieler.FirstOrDefault(x => x.CurrentCandidate != null && x.CurrentCandidate.Id == spieler.Id);
            if (fs != null)
            {
                fs.ResetFussballspieler();
                IoC.Get<IEventSystem>().Notify(MyTeamUiAufstellungEvents.ShowSpielerSelect);
            }
        }

        public void HandleDisabledState(IFussballspielerDisabled disabledEntity)
        {
            // Starts from white, and any card not disabled under a
            // FussballspielerDisabledAllExceptOne entity greys the pitch.
            SpielfeldImage.color = Color.white;
            foreach (MyTeamUiSpielfeldFussballspieler fs in fussballspieler)
            {
                fs.HandleDisabledState(disabledEntity);
                if (!disabledEntity.IsDisabled(fs.CurrentCandidate) && disabledEntity is FussballspielerDisabledAllExceptOne)
                    SpielfeldImage.color = Color.gray;
            }
        }

        public void UpdateFussballspieler(MyTeamUiSpielerstaerkeModel model)
        {
            // For each strength entry, every widget is checked. A card with the same entity Id
            // gets its model, status and strength refreshed. A card whose candidate is missing
            // from the whole model gets the enabled colour. An empty model changes nothing.
            foreach (MyTeamUiSpielerstaerkeData c in model.SpielerstaerkeData)
            {
                foreach (MyTeamUiSpielfeldFussballspieler fs in fussballspieler)
                {
                    if (fs.CurrentCandidate == null) continue;

                    if (fs.CurrentCandidate.Entity.Id == c.CurrentCandidate.Entity.Id)
                    {
                        fs.UpdateModel(c);
                        fs.MinimalCard.UpdateStatus(c.CurrentCandidate);
                        fs.MinimalCard.UpdateStaerke(c);
                        fs.FussballspielerCardView.UpdateStaerke(c);
                    }
                    else if (!model.SpielerstaerkeData.Any(x => x.CurrentCandidate.Entity.Id == fs.CurrentCandidate.Entity.Id))
                    {
                        fs.MinimalCard.SetEnabledColor();
                    }
                }
            }
        }

        public void ResetSpielfeldColor()
        {
            SpielfeldImage.color = Color.white;
        }

        private float GetVerticalNormalizedPosition()
        {
            // The ScrollRect can overshoot past 0 or 1 while elastic, so the value is clamped
            // before comparisons and interpolation.
            return Mathf.Clamp(ScrollRect.verticalNormalizedPosition, 0, 1);
        }

        private float GetScrollValue(Mannschaftsteil mannschaftsteil)
        {
            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Tor:
                    return ScrollValueTor;
                case Mannschaftsteil.Abwehr:
                    return ScrollValueAbwehr;
                case Mannschaftsteil.Mittelfeld:
                    return ScrollValueMittelfeld;
                case Mannschaftsteil.Sturm:
                    return ScrollValueSturm;
                // Unknown values fall back to the goal position.
                default:
                    return ScrollValueTor;
            }
        }

        private float GetScrollSpeed(Mannschaftsteil mannschaftsteil)
        {
            // Per-section speeds apply only while still zoomed out; once zoomed in, every move
            // uses the Tor speed.
            if (!IsZoomedIn)
            {
                switch (mannschaftsteil)
                {
                    case Mannschaftsteil.Tor:
                        return ScrollSpeedTor;
                    case Mannschaftsteil.Abwehr:
                        return ScrollSpeedAbwehr;
                    case Mannschaftsteil.Mittelfeld:
                        return ScrollSpeedMittelfeld;
                    case Mannschaftsteil.Sturm:
                        return ScrollSpeedSturm;
                }
            }

            return ScrollSpeedTor;
        }
    }
}
