/*
 * Builds and runs the sell tab of the transfer market. It groups each sell offer's candidate by
 * Mannschaftsteil and spawns one category block of cards for each group that has offers, then pads
 * each block with placeholders to whole rows of six. Selecting a candidate scrolls the list until
 * that card lines up with SnapTarget, then highlights the card, shows the one shared details view
 * on the opposite half and locks scrolling until the highlight ends. angeboteDict,
 * currentHighlightedView and canHighlight are shared by these steps. Init must run first, because
 * it creates the lists and the details view that the other methods use.
 */
namespace Evmefen.Prilaza.Presentation.Features.Transfermarkt
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt;
    using Evmefen.Prilaza.Presentation.MyTeamUi;
    using Evmefen.Framework.Platform.Extensions;
    using Evmefen.Framework.Presentation.Tabs;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.Extensions;
    using Evmefen.Shared.Tooling;
    using UnityEngine;
    using UnityEngine.UI;

    using static Evmefen.Shared.Enums.Fussballspielerposition;

    public class TransfermarktVerkaufenView : TabItemView
    {
        /// <summary>
        /// Scales the per-frame lerp factor in SnapScrollRect, so larger values reach the scroll
        /// target faster.
        /// </summary>
        public float ScrollSpeed = 1f;

        public GameObject KategoriePrefab;
        public GameObject CardPrefab;

        public Transform KategorieParent;

        public ScrollRect ScrollRect;

        public Transform RightSellDetailsParent;
        public Transform LeftSellDetailsParent;
        public GameObject SellDetailsPrefab;

        public Button OverlayButton;
        public GameObject Overlay;

        /// <summary>
        /// Reference point for scrolling: SnapScrollRect scrolls until the highlighted card sits at
        /// this object's height within the content.
        /// </summary>
        public Transform SnapTarget;

        public GameObject PlaceholderPrefab;

        /// <summary>
        /// Maps each candidate to its card and is rebuilt on every SetupAngebote, so it relies on
        /// the candidate type's equality and hashing; Dictionary.Add throws if two offers carry
        /// equal candidates.
        /// </summary>
        private Dictionary<FussballspielerCandidate, TransfermarktVerkaufenFussballspielerView> angeboteDict;

        private TransfermarktVerkaufenDetailsView detailsView;

        /// <summary>
        /// Null whenever nothing is highlighted; HideDetails resets it.
        /// </summary>
        private TransfermarktVerkaufenFussballspielerView currentHighlightedView;

        private List<Transform> spawnedCategorieList;

        private List<Transform> spawnedPlaceholderList;

        /// <summary>
        /// False while SnapScrollRect animates, so HighlightCandidate ignores requests during a
        /// scroll.
        /// </summary>
        private bool canHighlight;

        public override string AssetBundleName => "assets";

        public override string ButtonPrefabName => "TabButton";

        public override string ButtonLocaKey => "_TRANSFERMARKET_SCOUTINGOFFICE_SELLTAB_";

        public TransfermarktVerkaufenAngebote VerkaufenAngebote { get; set; }

        /// <summary>
        /// CurrentTeamSize and UpperKaderLimit are only passed on to the details view in
        /// SpawnDetails.
        /// </summary>
        public int CurrentTeamSize { get; set; }

        public int UpperKaderLimit { get; set; }

        /// <summary>
        ///     spawn all views and inject the viewdata
        /// </summary>
        public override void Init()
        {
            base.Init();

            // The lists must exist before SetupAngebote, because SpawnPrefabs and SpawnPlaceholder
            // add to them.
            this.spawnedCategorieList = new List<Transform>();
            this.spawnedPlaceholderList = new List<Transform>();

            this.SetupAngebote();

            // reset scroll rects postion
            this.ScrollRect.verticalNormalizedPosition = 1;

            // spawn details prefab
            var detailView = UnityEngine.Object.Instantiate(this.SellDetailsPrefab, this.RightSellDetailsParent);
            // Only one details view is created; SpawnDetails moves it between the left and right
            // parents instead of spawning new ones.
            this.detailsView = detailView.GetComponent<TransfermarktVerkaufenDetailsView>();
            this.detailsView.Init();

            this.canHighlight = true;
            this.OverlayButton.onClick.AddListener(this.OverlayButtonPressed);
        }

        /// <summary>
        ///     called when a changingVerkaufenAngebot has happened.
        ///     updates all views so that they will be assigned the new Values
        /// </summary>
        public override void UpdateView()
        {
            base.UpdateView();

            // Ending the highlight first clears currentHighlightedView and restores scrolling
            // before the highlighted card is destroyed with the old categories.
            this.EndHighlight();
            this.ClearAngebote();
            this.SetupAngebote();
        }

        /// <summary>
        ///     Update the view for a changed candidate.
        ///     will update the view with the given candidate,
        ///     without losing the highlight and other spawned elements.
        /// </summary>
        /// <param name="candidate">the candidate that was changed</param>
        public void UpdateView(FussballspielerCandidate candidate)
        {
            // If nothing is highlighted, or the highlighted card belongs to another candidate, the
            // whole list is rebuilt, which also ends any highlight. Only when the changed
            // candidate is the highlighted one is the list kept, so its highlight and details stay
            // visible.
            if (this.currentHighlightedView == null || !this.currentHighlightedView.Candidate.Equals(candidate))
            {
                this.UpdateView();
                return;
            }

            base.UpdateView();
        }

        /// <summary>
        ///     Highlight the candidate by scrolling to him and showing the details views.
        /// </summary>
        /// <param name="candidate">the candidate that should be highlighted</param>
        public void HighlightCandidate(FussballspielerCandidate candidate)
        {
            if (!this.canHighlight)
            {
                return;
            }

            // is the candidate already highlighted? -> end highlight
            if (this.currentHighlightedView != null && this.currentHighlightedView.Candidate.Equals(candidate))
            {
                this.EndHighlight();
                return;
            }

            // Candidates that have no card in the current list are ignored.
            if (!this.angeboteDict.ContainsKey(candidate))
            {
                return;
            }

            this.currentHighlightedView = this.angeboteDict[candidate];

            // The highlight itself is applied by OnScrollSnapFinished once the scroll animation
            // reaches its target.
            this.StartCoroutine(this.SnapScrollRect(this.OnScrollSnapFinished));
        }

        public void EndHighlight()
        {
            if (this.currentHighlightedView != null)
            {
                this.currentHighlightedView.EndHighlight();
            }

            this.HideDetails();
            this.Overlay.SetActive(false);
        }

        private void OverlayButtonPressed()
        {
            // Ending the highlight goes out through the event system as an EndHighlight event
            // instead of calling EndHighlight here.
            EventSystem.Notify(new TransfermarktEventPayload(TransfermarktEvents.EndHighlight));
        }

        private void SetupAngebote()
        {
            this.angeboteDict = new Dictionary<FussballspielerCandidate, TransfermarktVerkaufenFussballspielerView>();

            // Walks enum indices from the highest down to 0 and casts each to Mannschaftsteil, so
            // category blocks spawn in reverse order of the enum's values when those run 0, 1, 2
            // and so on.
            for (int i = Enum.GetNames(typeof(Mannschaftsteil)).Length - 1; i >= 0; i--)
            {
                this.SpawnPrefabs(this.VerkaufenAngebote, (Mannschaftsteil)i);
            }

            // Placeholders are added after all categories exist, because their count depends on
            // each category's child count.
            this.SpawnPlaceholder();

            this.gameObject.SetActive(true);
        }

        private void ClearAngebote()
        {
            // Only category blocks are destroyed here; their cards and placeholders go with them
            // as children, and the placeholder list is emptied in SpawnPlaceholder.
            foreach (var cat in this.spawnedCategorieList)
            {
                Destroy(cat.gameObject);
            }

            this.spawnedCategorieList.Clear();
        }

        private void SpawnPrefabs(TransfermarktVerkaufenAngebote angebote, Mannschaftsteil mannschaftsteil)
        {
            var angeboteList = new List<TransfermarktVerkaufenAngebot>();

            foreach (var angebot in angebote.GetAngebote())
            {
                if (angebot.Candidate.NormalizedPosition.GetMannschaftsteil() == mannschaftsteil)
                {
                    angeboteList.Add(angebot);
                }
            }

            // OrderBy on a bool puts false before true, so each key moves its position further
            // back. In Sturm any other position comes first, then RS, then LS, with MS last.
            // Mittelfeld runs other, DM, LM, RM, OM, and Abwehr runs other, TW, RI, LI. Ties and
            // other Mannschaftsteil values keep their offer order.
            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Sturm:
                    angeboteList = angeboteList
                        .OrderBy(x => x.Candidate.NormalizedPosition == MS)
                        .ThenBy(x => x.Candidate.NormalizedPosition == LS)
                        .ThenBy(x => x.Candidate.NormalizedPosition == RS)
                        .ToList();
                    break;
                case Mannschaftsteil.Mittelfeld:
                    angeboteList = angeboteList
                        .OrderBy(x => x.Candidate.NormalizedPosition == OM)
                        .ThenBy(x => x.Candidate.NormalizedPosition == RM)
                        .ThenBy(x => x.Candidate.NormalizedPosition == LM)
                        .ThenBy(x => x.Candidate.NormalizedPosition == DM)
                        .ToList();
                    break;
                case Mannschaftsteil.Abwehr:
                    angeboteList = angeboteList
                        .OrderBy(x => x.Candidate.NormalizedPosition == LI)
                        .ThenBy(x => x.Candidate.NormalizedPosition == RI)
                        .ThenBy(x => x.Candidate.NormalizedPosition == TW)
                        .ToList();
                    break;
            }

            // A Mannschaftsteil with no offers gets no category block at all.
            if (angeboteList.Count <= 0)
            {
                return;
            }

            var katPrefab = UnityEngine.Object.Instantiate(this.KategoriePrefab, this.KategorieParent);
            katPrefab.GetComponent<MyTeamUiKaderKategorie>().Init(mannschaftsteil);
            this.spawnedCategorieList.Add(katPrefab.transform);

            for (var i = 0; i < angeboteList.Count; i++)
            {
                GameObject card = Instantiate(this.CardPrefab, katPrefab.transform);

                var fussballspielerView = card.GetComponent<TransfermarktVerkaufenFussballspielerView>();
                fussballspielerView.Candidate = angeboteList[i].Candidate;
                fussballspielerView.Price = angeboteList[i].Price;
                // Cards fill rows of six, so positions 3 to 5 of each row count as the right half:
                // i = 7 gives 7 % 6 = 1 (left), and i = 10 gives 4 (right).
                fussballspielerView.IsOnRightSide = i % 6 > 2;
                fussballspielerView.Init();
                this.angeboteDict.Add(angeboteList[i].Candidate, fussballspielerView);
            }
        }

        private void SpawnDetails(FussballspielerCandidate candidate, bool spawnRight)
        {
            // reset rect transform so that its always scaled correctly
            this.detailsView.transform.SetParent(spawnRight ? this.RightSellDetailsParent : this.LeftSellDetailsParent);
            this.detailsView.transform.SetRectTransformToZero();

            // The price is looked up again from the offers by candidate, not taken from the card's
            // stored Price.
            this.detailsView.UpdateView(
                candidate,
                this.VerkaufenAngebote.GetPriceofCandidate(candidate),
                this.CurrentTeamSize,
                this.UpperKaderLimit);

            // Only the parent that now holds the details view is shown.
            this.LeftSellDetailsParent.gameObject.SetActive(!spawnRight);
            this.RightSellDetailsParent.gameObject.SetActive(spawnRight);
        }

        private void HideDetails()
        {
            // Restores the scrolling that OnScrollSnapFinished turned off.
            this.ScrollRect.vertical = true;
            this.detailsView.ResetView();
            this.currentHighlightedView = null;

            this.LeftSellDetailsParent.gameObject.SetActive(false);
            this.RightSellDetailsParent.gameObject.SetActive(false);
        }

        private IEnumerator SnapScrollRect(Action<FussballspielerCandidate> finsihedCallback)
        {
            // set canHightlight to false so that we cant start to highlight another candidate while
            // the scrollView is animating
            this.canHighlight = false;

            // The first child of the content serves as the frame for SnapTarget. Reparenting with
            // worldPositionStays true keeps its screen position while its local position becomes
            // relative to that child.
            var targetCategoryTrans = this.ScrollRect.content.GetChild(0);
            this.SnapTarget.SetParent(targetCategoryTrans, true);

            // Both heights are a local position plus the parent's offset, which puts the snap
            // point and the card in the same content-relative frame; the card is taken to sit
            // directly under its category block.
            var targetY = this.SnapTarget.localPosition.y + targetCategoryTrans.localPosition.y;
            var currentY = this.currentHighlightedView.transform.localPosition.y + this.currentHighlightedView.transform.parent.localPosition.y;

            // normalize the current position and convert the new position to normalized coordinates
            var startNormPos = this.ScrollRect.verticalNormalizedPosition;

            // calculate scroll area
            var maxScrollHeight = this.ScrollRect.content.rect.height - this.ScrollRect.viewport.rect.height;

            // Dividing by the scrollable range turns the pixel difference into a normalized one.
            // For example, content 2000 and viewport 800 give 1200, so an offset of 300 adds 0.25
            // and a start of 0.6 gives a target of 0.85, clamped to 0 to 1.
            var offset = currentY - targetY;
            var normOffset = offset / maxScrollHeight;
            var targetNormPos = Mathf.Clamp01(startNormPos + normOffset);

            // reset snapTarget position
            this.SnapTarget.SetParent(this.transform);

            // Each frame moves the fraction Time.deltaTime * ScrollSpeed of the remaining
            // distance, so the motion slows near the end; once within 0.005 the loop stops and the
            // exact target is set.
            while (!MathEvmefen.RoughlyEqual(this.ScrollRect.verticalNormalizedPosition, targetNormPos, 0.005f))
            {
                this.ScrollRect.verticalNormalizedPosition =
                    Mathf.Lerp(this.ScrollRect.verticalNormalizedPosition, targetNormPos, Time.deltaTime * this.ScrollSpeed);
                yield return null;
            }

            this.ScrollRect.verticalNormalizedPosition = targetNormPos;
            this.canHighlight = true;
            // The callback receives the candidate of the card that HighlightCandidate stored
            // before the coroutine started.
            finsihedCallback?.Invoke(this.currentHighlightedView.Candidate);

            yield return null;
        }

        private void SpawnPlaceholder()
        {
            // Placeholders from an earlier build are destroyed first, so rebuilding does not pile
            // them up.
            foreach (var placeholderTrans in this.spawnedPlaceholderList)
            {
                Destroy(placeholderTrans.gameObject);
            }

            this.spawnedPlaceholderList.Clear();

            foreach (var categorieTransform in this.spawnedCategorieList)
            {
                var numberOfCards = categorieTransform.childCount - 2; // remove header and placeholder child from list
                // Pads each block to whole rows of six: 4 cards give 5 - 3 = 2 placeholders, 6
                // cards give 0, and 7 cards give 5 - 0 = 5, making totals of 6, 6 and 12.
                var numberOfPlaceholder = 5 - (numberOfCards - 1) % 6;

                for (var i = 0; i < numberOfPlaceholder; i++)
                {
                    this.spawnedPlaceholderList.Add(Instantiate(this.PlaceholderPrefab, categorieTransform).transform);
                }
            }
        }

        /// <summary>
        ///     called when the scroll snap is finished.
        /// </summary>
        /// <param name="snapedCandidate">the candidate that is highlighted</param>
        private void OnScrollSnapFinished(FussballspielerCandidate snapedCandidate)
        {
            // Runs only after SnapScrollRect has finished, so the card is already in place when it
            // is highlighted and the overlay appears.
            this.currentHighlightedView.Highlight();
            this.Overlay.SetActive(true);

            // spawn the details element on the opposite side of the highlighted candidate
            this.SpawnDetails(snapedCandidate, !this.currentHighlightedView.IsOnRightSide);

            // deactivate scrolling (cant scroll and highlight at the same time)
            this.ScrollRect.vertical = false;
        }
    }
}
