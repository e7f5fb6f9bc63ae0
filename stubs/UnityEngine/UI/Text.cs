// Stand-in for UnityEngine.UI.Text: holds its text and font size; nothing is laid out.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] private int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

        public override string ToString()
        {
            return name + " (UnityEngine.UI.Text) \"" + m_Text + "\"";
        }
    }
}
