// Stand-ins for UnityEngine.Texture and Texture2D: sizes and the image bytes they were given. LoadImage
// keeps the bytes and reads the size of a PNG or JPEG; nothing is decoded or drawn.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14,
        ETC_RGB4 = 34,
        ETC2_RGBA8 = 47
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }

    public class Texture : Object
    {
        [SerializeField] protected int m_Width = 2;
        [SerializeField] protected int m_Height = 2;

        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        private byte[] imageBytes;
        private Color[] pixels;

        public Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            format = TextureFormat.RGBA32;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
            this.format = format;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height)
        {
            this.format = format;
        }

        public TextureFormat format { get; private set; }

        // The bytes last given to LoadImage/LoadRawTextureData (null if none).
        public byte[] bytes
        {
            get { return imageBytes; }
        }

        public bool LoadImage(byte[] data)
        {
            return LoadImage(data, false);
        }

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0)
                return false;
            imageBytes = data;
            int w, h;
            if (TryReadSize(data, out w, out h))
            {
                m_Width = w;
                m_Height = h;
            }
            return true;
        }

        public void LoadRawTextureData(byte[] data)
        {
            imageBytes = data;
        }

        public byte[] EncodeToPNG()
        {
            return imageBytes ?? new byte[0];
        }

        public byte[] EncodeToJPG()
        {
            return imageBytes ?? new byte[0];
        }

        public byte[] EncodeToJPG(int quality)
        {
            return EncodeToJPG();
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        public bool Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            pixels = null;
            return true;
        }

        public Color GetPixel(int x, int y)
        {
            if (pixels == null || x < 0 || y < 0 || x >= m_Width || y >= m_Height)
                return Color.clear;
            return pixels[y * m_Width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
                return;
            if (pixels == null)
                pixels = new Color[m_Width * m_Height];
            pixels[y * m_Width + x] = color;
        }

        public Color[] GetPixels()
        {
            return pixels == null ? new Color[m_Width * m_Height] : (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            pixels = colors == null ? null : (Color[])colors.Clone();
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        private static bool TryReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            // PNG: signature, then the IHDR chunk with big-endian width and height.
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            // JPEG: walk the segments to a start-of-frame marker.
            if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                        return false;
                    byte marker = d[i + 1];
                    int length = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        public static Texture2D whiteTexture
        {
            get { return new Texture2D(4, 4); }
        }

        public static Texture2D blackTexture
        {
            get { return new Texture2D(4, 4); }
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
        }

        public static RenderTexture active { get; set; }
    }
}
