/*
 * Fills a lootbox tooltip from a LootboxToolTipData object, then shows, hides and positions it
 * horizontally. Callers set Data first and then call Init. Init checks the Text references, writes
 * the header, the three card counts with their localized labels and the optional bonus lines,
 * wires every close button to Hide and finally shows the panel. SetPosition moves the panel to a
 * world x and keeps it inside its parent rect, while the tooltip handle goes to the unclamped x.
 * LootboxToolTipData is the plain data carrier that Init reads.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
    public class LootboxInfoConfigNew : MonoBehaviour
    {
        public Text HeaderText;
        
        public Text TotalAmountLabel;
        public Text TotalAmountText;
        public Text RareAmountLabel;
        public Text RareAmountText;
        public Text EpicAmountLabel;
        public Text EpicAmountText;

        public Text BonusLabel;
        public Text BonusText;

        public List<Button> CloseButtons;

        public GameObject ToolTipHandle;

        [Range(-1, 1)]
        public float TooltipOffsetRight = -0.02f;
        [Range(-1, 1)]
        public float TooltipOffsetLeft = -0.02f;

        public ILoca Loca => IoC.Get<ILoca>();

        public LootboxToolTipData Data { get; set; }

        /// <summary>
        /// Data must be assigned before this call. If any checked reference is missing, nothing is
        /// written and the panel stays as it was.
        /// </summary>
        public void Init()
        {
            if (!IsCorrectlySetup())
            {
                Debug.LogError($"References Missing in {gameObject.name}. Please fix it!", gameObject);
                
                return;
            }

            HeaderText.text = Data.HeaderString;

            // Counts go through IntLocaVar, so the localization layer formats them instead of
            // int.ToString.
            TotalAmountText.text = new IntLocaVar(Data.TotalAmount).GetValue();
            RareAmountText.text = new IntLocaVar(Data.RareAmount).GetValue();
            EpicAmountText.text = new IntLocaVar(Data.EpicAmount).GetValue();

            TotalAmountLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_LOOTBOXGEBAEUDE_KARTEN_");
            RareAmountLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_LOOTBOXGEBAEUDE_SELTEN_");
            EpicAmountLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_LOOTBOXGEBAEUDE_EPISCH_");

            // Effekte must be non-null here. An empty list hides both bonus texts instead of
            // showing an empty bonus row.
            bool hasBonus = Data.Effekte.Count > 0;
            
            BonusLabel.gameObject.SetActive(hasBonus);
            BonusText.gameObject.SetActive(hasBonus);

            if (hasBonus)
            {
                BonusLabel.text = Loca.Get("_INTERFACE_CONTENT_GEBAEUDE_AUFWERTUNG_LOOTBOXGEBAEUDE_BONUS_");
                BonusText.text = GetEffektLoca();
            }

            foreach (var closeButton in CloseButtons)
            {
                // Clearing first keeps repeated Init calls from stacking several Hide handlers on
                // the same button.
                closeButton.onClick.RemoveAllListeners();
                closeButton.onClick.AddListener(Hide);
            }

            Show();
        }

        public void Show()
        {
            gameObject.SetActive(true);
            ToolTipHandle.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            ToolTipHandle.SetActive(false);
        }

        /// <summary>
        /// The panel and its handle both get x = xValue. The panel is then clamped in its parent's
        /// local space but the handle is not, so near an edge the handle still points at xValue.
        /// </summary>
        public void SetPosition(float xValue)
        {
            var lootBoxTransform = transform.position;
            lootBoxTransform.x = xValue;
            transform.position = lootBoxTransform;

            var rectTransform = transform.GetComponent<RectTransform>();
            var parentRect = transform.parent.GetComponent<RectTransform>();
            var pos = rectTransform.localPosition;
            // These are the bounds of the allowed localPosition. A parent rect spanning x -500 to
            // 500 and an own rect spanning -100 to 100 give -400 to 400, so an x of 450 is clamped
            // to 400.
            var minPosition = parentRect.rect.min - rectTransform.rect.min;
            var maxPosition = parentRect.rect.max - rectTransform.rect.max;

            pos.x = Mathf.Clamp(rectTransform.localPosition.x, minPosition.x, maxPosition.x);
            rectTransform.localPosition = pos;

            var toolTipHandlePosition = ToolTipHandle.transform.position;
            toolTipHandlePosition.x = xValue;
            ToolTipHandle.transform.position = toolTipHandlePosition;
        }

        /// <summary>
        /// Returns true only when all nine Text references are assigned.
        /// </summary>
        private bool IsCorrectlySetup()
        {
            return TotalAmountText != null
                   && TotalAmountLabel != null
                   && RareAmountText != null 
                   && RareAmountLabel != null 
                   && EpicAmountText != null 
                   && EpicAmountLabel != null
                   && BonusLabel != null
                   && BonusText != null
                   && HeaderText != null;
        }

        /// <summary>
        /// Joins one localized line per effect, with "\n" between entries but not after the last.
        /// An effect type without a case adds an empty line, so one known effect followed by an
        /// unknown one gives the text plus a trailing newline.
        /// </summary>
        private string GetEffektLoca()
        {
            var loca = string.Empty;

            for (var i = 0; i < Data.Effekte.Count; i++)
            {
                switch (Data.Effekte[i].Type)
                {
                    case WeltpokelEffektTyp.Aufstieg:
                        loca += Loca.Get("_INTERFACE_WELTPOKAL_LOOTBOXEFFEKT_AUFSTIEG_");

                        break;
                    case WeltpokelEffektTyp.Klassenerhalt:
                        loca += Loca.Get("_INTERFACE_WELTPOKAL_LOOTBOXEFFEKT_KLASSENERHALT_");

                        break;
                    case WeltpokelEffektTyp.LigaFreischaltung:
                        loca += Loca.Get("_INTERFACE_WELTPOKAL_LOOTBOXEFFEKT_LIGAFREISCHALTUNG_");

                        break;
                    case WeltpokelEffektTyp.Meister:
                        loca += Loca.Get("_INTERFACE_WELTPOKAL_LOOTBOXEFFEKT_MEISTER_");
                        
                        break;
                    default:
                        loca += string.Empty;
                        
                        break;
                }

                if (i < Data.Effekte.Count - 1)
                {
                    loca += "\n";
                }
            }

            return loca;
        }
    }

    public class LootboxToolTipData
    {
        public int LootboxIndex { get; set; }
        
        public int TotalAmount { get; set; }
        
        public int RareAmount { get; set; }
        
        public int EpicAmount { get; set; }
        
        public string HeaderString { get; set; }
        
        public List<WeltpokalEffekt> Effekte { get; set; }
    }
}
