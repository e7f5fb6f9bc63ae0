/*
 * Fades a canvas group in from zero, adding 0.1 alpha on each physics step.
 */
using UnityEngine;

public class ShowCoins : MonoBehaviour
{
    public CanvasGroup canvas;
    void Start()
    {
        canvas.alpha = 0;
    }

    void Update()
    {
    }
    void FixedUpdate()
    {
        canvas.alpha += 0.1f;
    }
}
