/*
 * Fills a circular image to show current progress toward target; setting current through its
 * property refreshes the fill.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ExtraProgress : MonoBehaviour
{
    public float target;
    public float _current;

    public float current
    {
        get { return _current; }
        set
        {
            // Writing _current directly skips the refresh.
            _current = value;
            UpdateUI();
        }
    }
    private RectTransform rt;

    public
    float maxWidth;

    [SerializeField]
    private Image circleImage;

    private Camera thisCamera;

    // Use this for initialization
    private void Awake()
    {
        rt = GetComponent<RectTransform>();
        maxWidth = rt.rect.width;
    }

    private void UpdateUI()
    {
        // The ratio is clamped, so 3 of 4 fills 0.75 and any value past target shows full.
        float fillAmount = Mathf.Clamp(current / target, 0f, 1f);
        if (circleImage)
        {
            circleImage.fillAmount = fillAmount;

        }
    }
 
}
