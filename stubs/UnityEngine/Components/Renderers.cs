// Stand-ins for Unity's renderers: Renderer (materials, sorting layer), SpriteRenderer (sprite,
// colour), LineRenderer (widths; positions are dropped) and TextMesh (text, colour). Nothing is drawn;
// they hold what they are given.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        [SerializeField] private string m_SortingLayerName = "Default";

        /// <summary>
        /// This returns the stored first material itself, making a blank one only when none is set;
        /// Unity instead gives this renderer its own copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0)
                    m_Materials = new[] { new Material() };
                return m_Materials[0];
            }
        }

        public Material[] materials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] private float m_StartWidth = 1f;
        [SerializeField] private float m_EndWidth = 1f;

        public int positionCount { get; set; }

        public void SetPosition(int index, Vector3 position)
        {
        }

        public void SetPositions(Vector3[] positions)
        {
        }

        public float startWidth { get { return m_StartWidth; } set { m_StartWidth = value; } }
        public float endWidth { get { return m_EndWidth; } set { m_EndWidth = value; } }
    }

    public sealed class TextMesh : Component
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private Color m_Color = Color.white;

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
