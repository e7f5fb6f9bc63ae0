using System;
using UnityEngine;

/// <summary>
/// A list of goItemPrefab items under this object, one per data index; onInitializeItem fills an
/// item from its index. Every index keeps its own item, so none is reused for another index
/// (onItemChange).
/// </summary>
public class UIWarpContent : MonoBehaviour
{
    public GameObject goItemPrefab;

    public Action<GameObject, int> onInitializeItem;
    public Action<GameObject, int> onItemChange;

    public void Init(int dataCount)
    {
        for (int i = 0; i < dataCount; i++)
        {
            GameObject item = Instantiate(goItemPrefab, transform);
            onInitializeItem(item, i);
        }
    }
}
