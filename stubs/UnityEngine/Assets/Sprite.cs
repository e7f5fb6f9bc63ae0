// Stand-in for UnityEngine.Sprite: the region (rect) of the texture it was made from; nothing is drawn.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        [SerializeField] private Rect m_Rect = new Rect(0f, 0f, 2f, 2f);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Rect = rect;
            if (texture != null)
                s.name = texture.name;
            return s;
        }

        public Rect rect { get { return m_Rect; } }
    }
}
