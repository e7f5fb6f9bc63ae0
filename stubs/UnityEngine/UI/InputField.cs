// Stand-in for UnityEngine.UI.InputField: holds its text and its text component; setting text to a
// new value shows it in the text component and fires onValueChanged. Nothing types into it but the
// host, which then fires onEndEdit as the on-screen keyboard's close would.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        [SerializeField] private Text m_TextComponent;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                string typed = value ?? "";
                if (m_Text == typed)
                    return;
                m_Text = typed;
                if (m_TextComponent != null)
                    m_TextComponent.text = typed;
                m_OnValueChanged.Invoke(typed);
            }
        }

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } }

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } }
    }
}
