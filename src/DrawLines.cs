/*
 * Draws a line through screen points with the assigned LineRenderer, converting each point to
 * world space with the main camera; DestroyLine hides it by setting the point count to zero.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 旧版引导连线：沿引导字母的屏幕位置画线
/// </summary>
public class DrawLines : MonoBehaviour
{
    public LineRenderer lineRenderer;

    public void Draw(List<Vector2> points)
    {
        lineRenderer.positionCount = points.Count;
        for (int i = 0; i < points.Count; i++)
        {
            lineRenderer.SetPosition(i, Camera.main.ScreenToWorldPoint(points[i]));
        }
    }

    public void DestroyLine()
    {
        lineRenderer.positionCount = 0;
    }
}
