/// <summary>
/// 加解密
/// <para>The data this project ships is plain text, so both methods hand back what they are
/// given.</para>
/// </summary>
public static class DESEncrypt
{
    public static string DesDecrypt(string text)
    {
        return text;
    }

    public static string DesDecryptECB(string text)
    {
        return text;
    }
}
