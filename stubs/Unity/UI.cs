// Stand-in for Unity's UI, events and TextMesh Pro: components that hold their values and draw nothing. A button
// keeps its onClick listeners, an event calls them in order, an EventSystem marks the UI as able to take input and
// sends a finger's drag to the drag handler, a ScrollRect moves its content with the finger.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }
        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }

        [NonSerialized] PointerEventData pointer;
        [NonSerialized] MonoBehaviour dragTarget;
        [NonSerialized] bool dragging;

        /// <summary>Sends the first finger's drag as Unity's input module does: begin on its first move, then a drag with
        /// the move's delta on each move, end on release. Unity raycasts for the handler under the finger; here the
        /// enabled, active drag handler in front (the last in scene order) takes it.</summary>
        void Update()
        {
            if (Input.touchCount == 0) return;
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                pointer = new PointerEventData { position = touch.position };
                dragTarget = UnityHost.SceneRoots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).LastOrDefault(m => m is IDragHandler && m.live);
                dragging = false;
            }
            else if (dragTarget == null) return;
            else if (touch.phase == TouchPhase.Moved)
            {
                pointer.delta = touch.position - pointer.position;
                pointer.position = touch.position;
                if (!dragging) Send<IBeginDragHandler>(h => h.OnBeginDrag(pointer));
                dragging = true;
                Send<IDragHandler>(h => h.OnDrag(pointer));
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (dragging) Send<IEndDragHandler>(h => h.OnEndDrag(pointer));
                dragTarget = null;
            }
        }

        void Send<T>(Action<T> send) { if (dragTarget is T handler && dragTarget.live) send(handler); }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler { void OnScroll(PointerEventData eventData); }
}

namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        [SerializeField] Material m_Material;
        /// <summary>The graphic's material, a default one when none is set.</summary>
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Outline : UIBehaviour
    {
        public Color effectColor = Color.black;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        float sliderValue;
        public float value { get { return sliderValue; } set { sliderValue = value; onValueChanged.Invoke(value); } }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        [NonSerialized] bool dragging;
        [NonSerialized] Vector2 prevPosition;

        public void OnBeginDrag(PointerEventData data) { dragging = live; }

        /// <summary>While enabled and dragged, moves the content with the finger along the axes the view allows.</summary>
        public void OnDrag(PointerEventData data)
        {
            if (!dragging || !live || content == null) return;
            content.anchoredPosition += new Vector2(horizontal ? data.delta.x : 0, vertical ? data.delta.y : 0);
        }

        public void OnEndDrag(PointerEventData data) { dragging = false; }
        public void OnScroll(PointerEventData data) { }

        /// <summary>As Unity's, raises onValueChanged with the normalized position in the frame the content moved.</summary>
        void LateUpdate()
        {
            if (content == null || content.anchoredPosition == prevPosition) return;
            prevPosition = content.anchoredPosition;
            Rect view = ((RectTransform)transform).rect, c = content.rect;
            onValueChanged.Invoke(new Vector2(Normalized(view.x, view.width, prevPosition.x + c.x, c.width), Normalized(view.y, view.height, prevPosition.y + c.y, c.height)));
        }

        static float Normalized(float viewMin, float viewSize, float contentMin, float contentSize) =>
            contentSize <= viewSize ? (viewMin > contentMin ? 1 : 0) : (viewMin - contentMin) / (contentSize - viewSize);
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_FontAsset : Object { }

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public bool autoFindFont = true;
        public TMP_FontAsset font;

        /// <summary>The width the text needs: here, a character is half the font size wide.</summary>
        public float minWidth => text.Length * 18f;

        public void SetFontAsset(TMP_FontAsset asset) { font = asset; }
        public void UpdateFontAsset() { }
        public void ForceMeshUpdate() { }
    }

    public class TMP_InputField : UnityEngine.EventSystems.UIBehaviour
    {
        public string text = "";
    }
}
