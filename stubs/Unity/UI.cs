// Stand-in for Unity's UI, events and TextMesh Pro: components that hold their values and draw nothing. A button
// keeps its onClick listeners, an event calls them in order, an EventSystem marks the UI as able to take input.
using System;
using System.Collections.Generic;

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
    }

    public class PointerEventData
    {
        public Vector2 position;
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

    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public void OnBeginDrag(PointerEventData data) { }
        public void OnDrag(PointerEventData data) { }
        public void OnEndDrag(PointerEventData data) { }
        public void OnScroll(PointerEventData data) { }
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
