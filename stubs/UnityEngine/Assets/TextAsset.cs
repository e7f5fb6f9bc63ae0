// Stand-in for UnityEngine.TextAsset: the contents of a text or binary file (text is UTF-8, without a
// byte-order mark).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(byte[] bytes)
        {
            data = bytes;
        }

        public string text
        {
            get { return Decode(data); }
        }

        // UTF-8 text without a leading byte-order mark (also WWW.text).
        internal static string Decode(byte[] bytes)
        {
            string s = Encoding.UTF8.GetString(bytes);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
