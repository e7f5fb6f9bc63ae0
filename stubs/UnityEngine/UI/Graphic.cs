// Stand-ins for UnityEngine.UI.Graphic and MaskableGraphic: the base of the UI's visible parts; they
// hold a colour, a material and raycastTarget. CrossFadeAlpha/CrossFadeColor take effect at once (the
// alpha is kept separately, as Unity keeps it on the CanvasRenderer). Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasRenderer : Component
    {
        private float alpha = 1f;
        private Color color = Color.white;

        public float GetAlpha() { return alpha; }
        public void SetAlpha(float value) { alpha = value; }
        public Color GetColor() { return color; }
        public void SetColor(Color value) { color = value; }
        public bool cull { get; set; }
        public void Clear() { }
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        private float crossFadeAlpha = 1f;

        private static Material sharedDefaultMaterial;

        // One shared default material, as in Unity.
        public static Material defaultGraphicMaterial
        {
            get
            {
                if (sharedDefaultMaterial == null)
                    sharedDefaultMaterial = new Material { name = "Default UI Material" };
                return sharedDefaultMaterial;
            }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial; }
        }

        public virtual Material materialForRendering
        {
            get { return material; }
        }

        public virtual Texture mainTexture
        {
            get { return null; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        public int depth
        {
            get { return transform.GetSiblingIndex(); }
        }

        // The alpha last asked for with CrossFadeAlpha (1 until then).
        public float CrossFadedAlpha
        {
            get { return crossFadeAlpha; }
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            crossFadeAlpha = alpha;
            canvasRenderer.SetAlpha(alpha);
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            canvasRenderer.SetColor(targetColor);
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            canvasRenderer.SetColor(targetColor);
        }

        public virtual void SetNativeSize() { }
        public virtual void SetAllDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void Rebuild(CanvasUpdate update) { }

        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            return isActiveAndEnabled && m_RaycastTarget;
        }
    }

    public enum CanvasUpdate
    {
        Prelayout = 0,
        Layout = 1,
        PostLayout = 2,
        PreRender = 3,
        LatePreRender = 4,
        MaxUpdateValue = 5
    }

    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;

        public bool maskable
        {
            get { return m_Maskable; }
            set { m_Maskable = value; }
        }

        public virtual void RecalculateMasking() { }
        public virtual void RecalculateClipping() { }
    }
}
