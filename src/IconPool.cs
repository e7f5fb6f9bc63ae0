/*
 * Holds icon sprites behind a static instance set in Awake; the last one to wake wins.
 */
using UnityEngine;


public class IconPool : MonoBehaviour
{
    public static IconPool instance;

    public Sprite[] IconList;

    private void Awake()
    {
        instance = this;
    }
}
