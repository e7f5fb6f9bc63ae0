/*
 * Extension methods that change a single component of a Graphic's color or of a Transform's
 * position or scale. Color and Vector3 are structs, so each method copies the property, edits the
 * one field and assigns the whole value back; writing graphic.color.a directly would not compile.
 * SetX and SetY work in world space, while SetLocalX and the scale setters work in the parent's
 * local space.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 组件的便捷扩展
/// </summary>
public static class CExtension
{
    /// <summary>
    /// 只改颜色的透明度
    /// </summary>
    public static void SetColorAlpha(this Graphic graphic, float alpha)
    {
        Color color = graphic.color;
        color.a = alpha;
        graphic.color = color;
    }

    public static void SetLocalX(this Transform transform, float x)
    {
        Vector3 position = transform.localPosition;
        position.x = x;
        transform.localPosition = position;
    }

    public static void SetX(this Transform transform, float x)
    {
        Vector3 position = transform.position;
        position.x = x;
        transform.position = position;
    }

    public static void SetY(this Transform transform, float y)
    {
        Vector3 position = transform.position;
        position.y = y;
        transform.position = position;
    }

    public static void SetLocalScaleX(this Transform transform, float x)
    {
        Vector3 scale = transform.localScale;
        scale.x = x;
        transform.localScale = scale;
    }

    public static void SetLocalScaleY(this Transform transform, float y)
    {
        Vector3 scale = transform.localScale;
        scale.y = y;
        transform.localScale = scale;
    }

    public static void SetText(this Text text, string value)
    {
        text.text = value;
    }
}
