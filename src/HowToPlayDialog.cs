/*
 * How-to-play dialog holding a page view. SetContent assigns the scroll view's content after a 0.1
 * second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HowToPlayDialog : Dialog {
    public GameObject navigation;

    [SerializeField]
    PageView pageView;
    int imageIndex;

    [SerializeField]
    ScrollRect scrollView;

    public RectTransform content;
    private IEnumerator SetContent () {
        yield return new WaitForSeconds (0.1f);
        scrollView.content = content;
    }
}
