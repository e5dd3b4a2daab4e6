// Stand-in for Unity's UI Selectable: interactable state and the state transition shown on pointer events.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled
        }

        [SerializeField]
        private bool m_Interactable = true;

        [SerializeField]
        private Graphic m_TargetGraphic;

        private bool pointerInside;
        private bool pointerDown;

        public Transition transition { get; set; } = Transition.ColorTint;

        public Image image
        {
            get { return m_TargetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable != value)
                {
                    m_Interactable = value;
                    UpdateState(false);
                }
            }
        }

        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            // This walk never stops at a group with ignoreParentGroups set, unlike Unity, which
            // stops there.
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.gameObject.FindComponent(typeof(CanvasGroup)) as CanvasGroup;
                if (group != null && group.enabled && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }

        internal override void PlaceholderMade()
        {
            if (m_TargetGraphic == null)
            {
                m_TargetGraphic = GetComponent<Image>();
            }
        }

        protected override void OnEnable()
        {
            UpdateState(true);
        }

        private void UpdateState(bool instant)
        {
            if (isActiveAndEnabled)
            {
                DoStateTransition(!IsInteractable() ? SelectionState.Disabled : pointerDown ? SelectionState.Pressed
                    : pointerInside ? SelectionState.Highlighted : SelectionState.Normal, instant);
            }
        }

        /// <summary>
        /// This is empty in the stub, so no tint, sprite swap or animation is ever shown, while
        /// Unity's Selectable applies the chosen transition to the target graphic.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            pointerDown = true;
            UpdateState(false);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            pointerDown = false;
            UpdateState(false);
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            pointerInside = true;
            UpdateState(false);
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            pointerInside = false;
            UpdateState(false);
        }
    }
}
