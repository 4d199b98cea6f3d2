// Stand-in for TextMesh Pro (TMPro): text, input field and dropdown components as stored values that raise their events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Text alignment.
    /// </summary>
    public enum TextAlignmentOptions
    {
        TopLeft,
        Center,
    }

    /// <summary>
    /// A text element.
    /// </summary>
    public class TMP_Text : Graphic
    {
        public string text = "";
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;

        public float alpha
        {
            get { return color.a; }
            set { color.a = value; }
        }
    }

    /// <summary>
    /// UI text.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>
    /// A text input: setting text raises onValueChanged when it changes.
    /// </summary>
    public class TMP_InputField : Selectable
    {
        /// <summary>
        /// An event with the text.
        /// </summary>
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        /// <summary>
        /// The text-changed event.
        /// </summary>
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public SubmitEvent onSubmit = new SubmitEvent();
        public int characterLimit;
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                value = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
                if (m_Text != value)
                {
                    m_Text = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void ActivateInputField()
        {
        }

        public void DeactivateInputField()
        {
        }
    }

    /// <summary>
    /// A list of options; setting value raises onValueChanged when it changes.
    /// </summary>
    public class TMP_Dropdown : Selectable
    {
        /// <summary>
        /// One option.
        /// </summary>
        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        /// <summary>
        /// The value-changed event.
        /// </summary>
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        [SerializeField] private int m_Value;

        public int value
        {
            get { return m_Value; }
            set
            {
                if (value != m_Value && options.Count > 0)
                {
                    m_Value = Math.Clamp(value, 0, options.Count - 1);
                    onValueChanged.Invoke(m_Value);
                }
            }
        }

        public void SetValueWithoutNotify(int input)
        {
            if (options.Count > 0)
            {
                m_Value = Math.Clamp(input, 0, options.Count - 1);
            }
        }

        public void AddOptions(List<string> options)
        {
            this.options.AddRange(options.Select(o => new OptionData(o)));
        }

        public void ClearOptions()
        {
            options.Clear();
        }
    }
}
