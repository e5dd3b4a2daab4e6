/*
 * Shows the team strength window: per-category strength numbers with short and long category
 * names, a combined total, fly-up texts for changes, and a highlight behind the selected category.
 * The view keeps the last shown value for each category and for the total in private fields, so
 * each Display call shows the difference from the previous call as a signed fly-up. Awake caches
 * the fly-up views that Init iterates, so Init must come after Awake. Fly-ups only spawn once a
 * caller has set IsInitialized. The category button handlers move the highlight and notify the
 * shared event system.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiMannschaftstaerkeView : MonoBehaviour
    {
        public Text CombinedStrengthText;
        public Text MannschaftstaerkeTitle;

        public Text MannschaftsTeilStaerkeTor;
        public Text MannschaftsTeilStaerkeAbwehr;
        public Text MannschaftsTeilStaerkeMittelfeld;
        public Text MannschaftsTeilStaerkeSturm;

        public Text MannschaftsTeilNameTorShort;
        public Text MannschaftsTeilNameAbwehrShort;
        public Text MannschaftsTeilNameMittelfeldShort;
        public Text MannschaftsTeilNameSturmShort;

        public Text MannschaftsTeilNameTorLong;
        public Text MannschaftsTeilNameAbwehrLong;
        public Text MannschaftsTeilNameMittelfeldLong;
        public Text MannschaftsTeilNameSturmLong;

        public FlyUpView MannschaftsTeilFlyUpAbwehr;
        public FlyUpView MannschaftsTeilFlyUpTor;
        public FlyUpView MannschaftsTeilFlyUpSturm;
        public FlyUpView MannschaftsTeilFlyUpMittelfeld;
        public FlyUpView MannschaftsTeilFlyUpSpielsystem;
        public FlyUpView MannschaftsTeilFlyUpGesamt;

        public Image CategoryHighlight;

        public Transform TorCategoryParent;
        public Transform MittelfeldCategoryParent;
        public Transform AbwehrCategoryParent;
        public Transform SturmCategoryParent;

        /// <summary>
        /// Last strength shown per category and in total. All start at 0, so the first display of a
        /// value produces a delta equal to that value.
        /// </summary>
        private int currentStaerkeTor;
        private int currentStaerkeMittelfeld;
        private int currentStaerkeAbwehr;
        private int currentStaerkeSturm;
        private int currentStaerkeGesamt;

        /// <summary>
        /// Every FlyUpView under this object, found once in Awake; Init and ResetFlyupViews iterate
        /// it.
        /// </summary>
        private FlyUpView[] flyupViews;

        /// <summary>
        /// Set from outside. Until it is true, strength changes update the numbers without spawning
        /// fly-ups, which hides the deltas of the first fill from 0.
        /// </summary>
        public bool IsInitialized { get; set; }

        /// <summary>
        /// Resolved through IoC on each access rather than cached.
        /// </summary>
        private static IEventSystem EventSystem => IoC.Get<IEventSystem>();

        public void Awake()
        {
            // Passing true includes inactive children, so fly-ups on hidden panels are reset and
            // initialised too.
            flyupViews = gameObject.GetComponentsInChildren<FlyUpView>(true);
        }

        public void Init(string vereinsname)
        {
            // Requires Awake to have run, because flyupViews is null before that.
            foreach (var flyupView in flyupViews)
            {
                flyupView.Init(string.Empty);
            }

            // Each label is optional and skipped when it is not assigned.
            if (MannschaftstaerkeTitle != null)
            {
                MannschaftstaerkeTitle.text = IoC.Get<ILoca>().Get("_INTERFACE_UI_MEINTEAM_STAERKEFENSTER_HEADER_MANNSCHAFT_");
            }

            // Short names use the provider's default argument; long names pass true.
            var locaProvider = IoC.Get<IFussballspielerLocaProvider>();
            if (MannschaftsTeilNameAbwehrShort != null)
            {
                MannschaftsTeilNameAbwehrShort.text = locaProvider.GetMannschaftsteil(Mannschaftsteil.Abwehr);
            }
            if (MannschaftsTeilNameMittelfeldShort != null)
            {
                MannschaftsTeilNameMittelfeldShort.text = locaProvider.GetMannschaftsteil(Mannschaftsteil.Mittelfeld);
            }
            if (MannschaftsTeilNameSturmShort != null)
            {
                MannschaftsTeilNameSturmShort.text = locaProvider.GetMannschaftsteil(Mannschaftsteil.Sturm);
            }
            if (MannschaftsTeilNameTorShort != null)
            {
                MannschaftsTeilNameTorShort.text = locaProvider.GetMannschaftsteil(Mannschaftsteil.Tor);
            }

            if (MannschaftsTeilNameAbwehrLong != null)
            {
                MannschaftsTeilNameAbwehrLong.text = locaProvider.GetMannschaftsteil(Mannschaftsteil.Abwehr, true);
            }
            if (MannschaftsTeilNameMittelfeldLong != null)
            {
                MannschaftsTeilNameMittelfeldLong.text = locaProvider.GetMannschaftsteil(Mannschaftsteil.Mittelfeld, true);
            }
            if (MannschaftsTeilNameSturmLong != null)
            {
                MannschaftsTeilNameSturmLong.text = locaProvider.GetMannschaftsteil(Mannschaftsteil.Sturm, true);
            }
            if (MannschaftsTeilNameTorLong != null)
            {
                MannschaftsTeilNameTorLong.text = locaProvider.GetMannschaftsteil(Mannschaftsteil.Tor, true);
            }
        }

        /// <summary>
        /// ResetToStart is called on every cached fly-up whenever this object is enabled or
        /// disabled.
        /// </summary>
        public void OnEnable()
        {
            ResetFlyupViews();
        }

        public void OnDisable()
        {
            ResetFlyupViews();
        }

        /// <summary>
        /// Each category handler first moves the highlight to that category, then sends the
        /// matching MyTeamUiMannschaftsstaerkeEvents value.
        /// </summary>
        public void SturmCategoryInteracted()
        {
            SetMannschaftsteilHighlight(Mannschaftsteil.Sturm);
            EventSystem.Notify(MyTeamUiMannschaftsstaerkeEvents.SturmButtonInteracted);
        }

        public void MittelfeldCategoryInteracted()
        {
            SetMannschaftsteilHighlight(Mannschaftsteil.Mittelfeld);
            EventSystem.Notify(MyTeamUiMannschaftsstaerkeEvents.MittelfeldButtonInteracted);
        }

        public void AbwehrCategoryInteracted()
        {
            SetMannschaftsteilHighlight(Mannschaftsteil.Abwehr);
            EventSystem.Notify(MyTeamUiMannschaftsstaerkeEvents.AbwehrButtonInteracted);
        }

        public void TorCategoryInteracted()
        {
            SetMannschaftsteilHighlight(Mannschaftsteil.Tor);
            EventSystem.Notify(MyTeamUiMannschaftsstaerkeEvents.TorButtonInteracted);
        }

        /// <summary>
        /// Updates one category's number, colour and fly-up. Example: if Abwehr was last shown as
        /// 40 and data.TotalStaerke is 45, deltaStaerke is 5, the fly-up gets the signed text and
        /// delta colour for 5, and 45 is stored for the next call.
        /// </summary>
        public void DisplayStaerke(MyTeamUiMannschaftsstaerkeMannschaftsteilData data)
        {
            if (data == null)
            {
                Debug.LogError("data is null");
                return;
            }

            Text mannschaftsteilStaerke = null;
            FlyUpView mannschaftsteilFlyUpView = null;
            var deltaStaerke = 0;

            switch (data.Mannschaftsteil)
            {
                case Mannschaftsteil.Tor:
                    mannschaftsteilStaerke = MannschaftsTeilStaerkeTor;
                    mannschaftsteilFlyUpView = MannschaftsTeilFlyUpTor;
                    // The stored value is replaced before the null checks below, so a later call
                    // measures its delta from this value even if this call returns early.
                    deltaStaerke = data.TotalStaerke - currentStaerkeTor;
                    currentStaerkeTor = data.TotalStaerke;
                    break;
                case Mannschaftsteil.Abwehr:
                    mannschaftsteilStaerke = MannschaftsTeilStaerkeAbwehr;
                    mannschaftsteilFlyUpView = MannschaftsTeilFlyUpAbwehr;
                    deltaStaerke = data.TotalStaerke - currentStaerkeAbwehr;
                    currentStaerkeAbwehr = data.TotalStaerke;
                    break;
                case Mannschaftsteil.Mittelfeld:
                    mannschaftsteilStaerke = MannschaftsTeilStaerkeMittelfeld;
                    mannschaftsteilFlyUpView = MannschaftsTeilFlyUpMittelfeld;
                    deltaStaerke = data.TotalStaerke - currentStaerkeMittelfeld;
                    currentStaerkeMittelfeld = data.TotalStaerke;
                    break;
                case Mannschaftsteil.Sturm:
                    mannschaftsteilStaerke = MannschaftsTeilStaerkeSturm;
                    mannschaftsteilFlyUpView = MannschaftsTeilFlyUpSturm;
                    deltaStaerke = data.TotalStaerke - currentStaerkeSturm;
                    currentStaerkeSturm = data.TotalStaerke;
                    break;
            }

            // A category outside the four cases leaves both references null and ends up here.
            if (mannschaftsteilFlyUpView == null)
            {
                Debug.LogError("mannschaftsteilFlyUpView is null");
                return;
            }

            if (mannschaftsteilStaerke == null)
            {
                Debug.LogError("mannschaftsteilStaerke is null");
                return;
            }

            // The fly-up text is set even when the delta is 0; the fly-up is only spawned further
            // down.
            mannschaftsteilFlyUpView.Init(deltaStaerke.ToSignWithNumberLocaVar().GetValue());
            mannschaftsteilStaerke.text = data.TotalStaerke.ToIntLocaVar().GetValue();

            // Malus wins over bonus; with neither flag set, the number stays white.
            var mannschaftsteilStaerkeColor = Color.white;
            if (data.HasMalus)
            {
                mannschaftsteilStaerkeColor = SingletonMonoBehaviour<ColorProvider>.Instance.SpielerStaerkeRed;
            }
            else if (data.HasBonus)
            {
                mannschaftsteilStaerkeColor = SingletonMonoBehaviour<ColorProvider>.Instance.GreenCard;
            }

            mannschaftsteilFlyUpView.FlyUpText.color = SingletonMonoBehaviour<ColorProvider>.Instance.GetStaerkeDeltaColor(deltaStaerke);
            mannschaftsteilStaerke.color = mannschaftsteilStaerkeColor;

            // No fly-up is spawned for an unchanged value or before IsInitialized is set.
            if (deltaStaerke != 0 && IsInitialized)
            {
                mannschaftsteilFlyUpView.SpawnFlyUpText();
            }
        }

        /// <summary>
        /// Uses the same delta scheme as DisplayStaerke for the total, e.g. 100 then 96 gives -4.
        /// Here the fly-up is only initialised when it will spawn, and the text uses plain ToString
        /// instead of ToIntLocaVar. The total is stored even when either reference is missing, so
        /// the next delta is still based on it.
        /// </summary>
        public void DisplayCombinedStrength(int combinedStrength)
        {
            if (CombinedStrengthText != null && MannschaftsTeilFlyUpGesamt != null)
            {
                var deltaStaerke = combinedStrength - currentStaerkeGesamt;
                if (deltaStaerke != 0 && IsInitialized)
                {
                    MannschaftsTeilFlyUpGesamt.Init(deltaStaerke.ToSignWithNumberLocaVar().GetValue());
                    MannschaftsTeilFlyUpGesamt.FlyUpText.color = SingletonMonoBehaviour<ColorProvider>.Instance.GetStaerkeDeltaColor(deltaStaerke);
                    MannschaftsTeilFlyUpGesamt.SpawnFlyUpText();
                }
                CombinedStrengthText.text = combinedStrength.ToString();
            }

            currentStaerkeGesamt = combinedStrength;
        }

        /// <summary>
        /// Deactivates the highlight. It stays under the same parent, so a later PlaceHighlight
        /// simply moves and reactivates it.
        /// </summary>
        public void HideHighlight()
        {
            CategoryHighlight.transform.SetParent(CategoryHighlight.transform.parent);
            CategoryHighlight.gameObject.SetActive(false);
        }

        public void SetMannschaftsteilHighlight(Mannschaftsteil mannschaftsteil)
        {
            // An unmatched category leaves this null, and Unity's SetParent(null) moves the
            // highlight to the scene root.
            Transform parentTransform = null;

            switch (mannschaftsteil)
            {
                case Mannschaftsteil.Tor:
                    parentTransform = TorCategoryParent;
                    break;
                case Mannschaftsteil.Abwehr:
                    parentTransform = AbwehrCategoryParent;
                    break;
                case Mannschaftsteil.Mittelfeld:
                    parentTransform = MittelfeldCategoryParent;
                    break;
                case Mannschaftsteil.Sturm:
                    parentTransform = SturmCategoryParent;
                    break;
            }

            PlaceHighlight(parentTransform);
        }

        /// <summary>
        /// SetParent here keeps the world pose, so local position and scale are reset afterwards to
        /// centre the highlight at unit scale in its new parent. As the first sibling, it is drawn
        /// behind the category's other UI children.
        /// </summary>
        private void PlaceHighlight(Transform parenTransform)
        {
            CategoryHighlight.gameObject.SetActive(true);
            CategoryHighlight.transform.SetParent(parenTransform);
            CategoryHighlight.transform.SetAsFirstSibling();
            CategoryHighlight.rectTransform.localPosition = Vector2.zero;
            CategoryHighlight.rectTransform.localScale = Vector2.one;
        }

        private void ResetFlyupViews()
        {
            // Guards against a call before Awake has filled the array.
            if (flyupViews == null)
            {
                return;
            }

            foreach (var flyupView in flyupViews)
            {
                flyupView.ResetToStart();
            }
        }
    }
}
