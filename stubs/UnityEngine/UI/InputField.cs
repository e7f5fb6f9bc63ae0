// Stand-in for UnityEngine.UI.InputField: holds its text (nothing types into it here) and its text
// component.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private Text m_TextComponent;

        public string text
        {
            get { return m_Text; }
        }

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
    }
}
