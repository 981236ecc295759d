// Stand-in for Unity's UI, event system and event types (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): the components hold their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public UnityEvent onValueChanged = new UnityEvent();
        private float sliderValue = 1;

        public float value
        {
            get { return sliderValue; }
            set
            {
                // Fires on every set, even to the same value, with no clamping and no argument;
                // Unity's Slider clamps to its range, fires only on a change and passes the new
                // value.
                sliderValue = value;
                onValueChanged.Invoke();
            }
        }
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }

    /// <summary>
    /// Hits the active graphics under this canvas whose rect, position ± sizeDelta / 2 in screen
    /// pixels (the upper edges excluded), holds the pointer; the topmost (drawn last) comes first.
    /// </summary>
    public class GraphicRaycaster : MonoBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            List<RaycastResult> hits = new List<RaycastResult>();
            Collect(transform, eventData.position, hits);
            hits.Reverse();
            resultAppendList.AddRange(hits);
        }

        private static void Collect(Transform node, Vector2 point, List<RaycastResult> hits)
        {
            if (!node.gameObject.activeInHierarchy)
            {
                return;
            }
            Vector2 half = ((RectTransform)node).sizeDelta * 0.5f;
            Vector2 centre = node.position;
            // A Graphic is hit whatever its raycastTarget setting, unlike Unity, which skips
            // graphics with raycastTarget off.
            if (node.GetComponent<Graphic>() != null && point.x >= centre.x - half.x && point.x < centre.x + half.x && point.y >= centre.y - half.y && point.y < centre.y + half.y)
            {
                hits.Add(new RaycastResult { gameObject = node.gameObject });
            }
            for (int i = 0; i < node.childCount; i++)
            {
                Collect(node.GetChild(i), point, hits);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}
