// Stand-in for Unity's UI: UnityEngine.UI (Graphic, Image, RawImage, Text, Selectable, Button, Toggle, Slider, LayoutElement) and UnityEngine's Canvas, CanvasGroup and RectTransformUtility. No drawing or layout: values are stored and events raised.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// The root of a UI; worldCamera is stored.
    /// </summary>
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    /// <summary>
    /// Group settings for a UI subtree, stored.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }

    /// <summary>
    /// Screen to UI point conversion (no layout here: the point relative to the rect's position).
    /// </summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI element that draws: colour and whether it takes pointer events.
    /// </summary>
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Shows a texture.
    /// </summary>
    public class RawImage : Graphic
    {
    }

    /// <summary>
    /// Legacy UI text.
    /// </summary>
    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// The colours of a selectable in each state.
    /// </summary>
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white,
                    highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f),
                    pressedColor = new Color(0.78431374f, 0.78431374f, 0.78431374f),
                    disabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5019608f),
                };
            }
        }
    }

    /// <summary>
    /// Keyboard navigation between selectables; only the mode is stored.
    /// </summary>
    [Serializable]
    public struct Navigation
    {
        /// <summary>Navigation kinds.</summary>
        public enum Mode
        {
            None = 0,
            Automatic = 3,
        }

        public Mode mode;
    }

    /// <summary>
    /// A UI element that can be interacted with.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        /// <summary>How state changes show.</summary>
        public enum Transition
        {
            ColorTint,
        }

        public bool interactable = true;
        public Transition transition = Transition.ColorTint;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };
        public Graphic targetGraphic;

        public bool IsInteractable()
        {
            return interactable;
        }
    }

    /// <summary>
    /// Raises onClick when clicked while active and interactable.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// The click event.
        /// </summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// An on/off switch; a click flips it.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        /// <summary>
        /// The value-changed event.
        /// </summary>
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>
    /// A value between minValue and maxValue.
    /// </summary>
    public class Slider : Selectable
    {
        /// <summary>
        /// The value-changed event.
        /// </summary>
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        [SerializeField] private float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                clamped = wholeNumbers ? MathF.Round(clamped) : clamped;
                if (m_Value != clamped)
                {
                    m_Value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    /// <summary>
    /// Layout sizes, stored.
    /// </summary>
    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth = -1f;
        public float preferredHeight = -1f;
    }
}
