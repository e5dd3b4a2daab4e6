// Stand-in for Unity's UI ScrollRect: its content and scroll position; drags are received but move nothing.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private RectTransform m_Viewport;

        private Vector2 position = new Vector2(0f, 1f);

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public bool horizontal { get; set; } = true;

        public bool vertical { get; set; } = true;

        public Vector2 normalizedPosition
        {
            get { return position; }
            // Setting the position here only stores it and raises onValueChanged at once, while
            // Unity's ScrollRect moves the content to match.
            set
            {
                if (position != value)
                {
                    position = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return position.x; }
            set { normalizedPosition = new Vector2(value, position.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return position.y; }
            set { normalizedPosition = new Vector2(position.x, value); }
        }

        internal override void PlaceholderMade()
        {
            if (m_Content == null)
            {
                var child = new GameObject("Content", gameObject.sceneData, true, true);
                child.transform.SetParent(transform, false);
                m_Content = (RectTransform)child.transform;
            }

            if (m_Viewport == null)
            {
                var child = new GameObject("Viewport", gameObject.sceneData, true, true);
                child.transform.SetParent(transform, false);
                m_Viewport = (RectTransform)child.transform;
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
