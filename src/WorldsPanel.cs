/*
 * Builds the worlds list one card per frame. Each World from the word data gets its list index
 * written into it, then a card is instantiated, parented and initialized with it. Every card
 * becomes the first sibling, so the last world ends up first. A null world, card or card component
 * stops the build.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldsPanel : BasePanel
{

    public Transform ContenTransform;
    public GameObject infocard_worlds;

    public override void Start()
    {
        base.Start();
        StartCoroutine(Build());
    }

    void OnDestroy()
    {


    }

    IEnumerator Build()
    {

        WordLib worldInfo = AppFacade.Instance.GetDataManager().WordData.WordInfo;
        // Stops at once when no word data is loaded.
        if (!worldInfo)
        {
            yield break;
        }
        for (int i = 0; i < worldInfo.GetWorldCount(); i++)
        {
            World info = worldInfo.GetWorldByIndex(i);
            if (info == null)
            {
                yield break;
            }
            // WorldsInfoCard reads this index for progress, end lines, friends and its icon.
            info.index = i;

            GameObject item = Instantiate(infocard_worlds);
            if (item == null)
            {
                yield break;
            }
            yield return item;
            item.transform.SetParent(ContenTransform, false);
            // Each new card goes before the earlier ones, so the order is reversed.
            item.transform.SetAsFirstSibling();
            WorldsInfoCard worldsInfoCard = item.GetComponent<WorldsInfoCard>();
            if (worldsInfoCard == null)
            {
                yield break;
            }
            worldsInfoCard.Initialize(info);

        }
    }
}
