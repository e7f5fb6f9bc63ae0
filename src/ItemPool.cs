/*
 * Keeps two small pools of inactive objects, butterflies and pre-cells, both handled the same way.
 * Get takes the first stored object, or instantiates the prefab when the list is empty, and
 * returns it active. Return deactivates the object and stores it under this transform while fewer
 * than five are kept, and destroys it otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPool : MonoBehaviour
{
    public List<ButterFly> unUsedButterFlyList;
    public ButterFly butterFlyPrefab;
    public const int ButterflyListCount = 5;


    public List<PreCell> unUsedPreCellFlyList;
    public PreCell preCellPrefab;
    public const int PrecellListCount = 5;

    //Butterfly
    public ButterFly GetButterFly()
    {
        ButterFly butterfly = null;
        if (unUsedButterFlyList.Count > 0)
        {
            butterfly = unUsedButterFlyList[0];
            // A reused object stays parented under the pool until the caller reparents it. A fresh
            // instance has no parent.
            unUsedButterFlyList.Remove(butterfly);
        }
        else
        {
            butterfly = InitButterFly();
        }

        butterfly.gameObject.SetActive(true);
        return butterfly;
    }

    public void ReturnButterFly(ButterFly butterfly)
    {
        // The cap limits only how many are stored; Get can create any number.
        if (unUsedButterFlyList.Count < ButterflyListCount)
        {
            butterfly.gameObject.SetActive(false);
            unUsedButterFlyList.Add(butterfly);
            butterfly.transform.SetParent(transform);
        }
        else
        {
            Destroy(butterfly.gameObject);
        }
    }

    private ButterFly InitButterFly()
    {
        return Instantiate(butterFlyPrefab);
    }

    //Precell
    public PreCell GetPreCell()
    {
        PreCell precell = null;
        if (unUsedPreCellFlyList.Count > 0)
        {
            precell = unUsedPreCellFlyList[0];
            unUsedPreCellFlyList.Remove(precell);
        }
        else
        {
            precell = InitPreCell();
        }

        precell.gameObject.SetActive(true);
        return precell;
    }

    public void ReturnPreCell(PreCell precell)
    {
        if (unUsedPreCellFlyList.Count < PrecellListCount)
        {
            precell.gameObject.SetActive(false);
            unUsedPreCellFlyList.Add(precell);
            precell.transform.SetParent(transform);
        }
        else
        {
            Destroy(precell.gameObject);
        }
    }

    private PreCell InitPreCell()
    {
        return Instantiate(preCellPrefab);
    }
}
