/*
 * Pooled by ItemPool; records the Cell it is attached to.
 */
using UnityEngine;

public class PreCell : MonoBehaviour
{

    [HideInInspector]
    public Cell AttachedCell;
}
