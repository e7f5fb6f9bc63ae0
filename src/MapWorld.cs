using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level map: one MapNormalLevel node per level of the word library, world by world and
/// sub-world by sub-world, going up the map in a zigzag. The view is moved to the current node.
/// Nodes unlocked since the last visit play their unlock animation one after another, and the visit
/// is remembered in LevelData.UnlockedMapLevel.
/// </summary>
public class MapWorld : MonoBehaviour
{
    public static MapWorld main;

    public MapNormalLevel levelPrefab;
    /// <summary>
    /// Holds the nodes; it is moved so the current node sits at the centre, and hidden with the map.
    /// </summary>
    public Transform levelContent;
    public float levelSpacing = 1.5f;
    public float[] positionX = new float[] { 0, -1.2f, 0, 1.2f };
    public float unlockInterval = 0.3f;

    void Awake()
    {
        main = this;
    }

    void Start()
    {
        LevelData levelData = AppFacade.Instance.GetDataManager().LevelData;
        WordLib wordInfo = AppFacade.Instance.GetDataManager().WordData.WordInfo;
        // Both unlock values count from 1, like CurrentAbsUnlockLevel; the nodes count from 0.
        int unlockedLevel = levelData.CurrentAbsUnlockLevel - 1;
        int unlockedMapLevel = levelData.UnlockedMapLevel - 1;
        List<MapNormalLevel> newlyUnlocked = new List<MapNormalLevel>();

        int absLevel = 0;
        for (int w = 0; w < wordInfo.GetWorldCount(); w++)
        {
            int subWorldCount = wordInfo.GetWorldByIndex(w).GetSubWorldCount();
            for (int s = 0; s < subWorldCount; s++)
            {
                int levelCount = Bravivio.Utils.GetNumLevels(w, s);
                for (int l = 0; l < levelCount; l++)
                {
                    MapNormalLevel node = Instantiate(levelPrefab, levelContent);
                    // Named by the number it shows, e.g. "Level3" for the third level.
                    node.name = "Level" + (absLevel + 1);
                    node.transform.localPosition = new Vector3(positionX[absLevel % positionX.Length], absLevel * levelSpacing, 0);
                    node.world = w;
                    node.subWorld = s;
                    node.level = l;
                    node.absLevel = absLevel;
                    node.unlockedLevel = unlockedLevel;
                    node.unlockedMapLevel = unlockedMapLevel;
                    node.Initialize();
                    // With nothing unlocked since the last visit the range holds only the current
                    // node, which then does not replay its animation.
                    if (unlockedMapLevel < unlockedLevel && node.IsUnlockedMapLevel())
                    {
                        newlyUnlocked.Add(node);
                    }
                    absLevel++;
                }
            }
        }

        if (newlyUnlocked.Count > 0)
        {
            StartCoroutine(PlayUnlockedAnimations(newlyUnlocked));
        }
        // Stored at once, so leaving the map during the animations does not replay them.
        levelData.UnlockedMapLevel = levelData.CurrentAbsUnlockLevel;
    }

    IEnumerator PlayUnlockedAnimations(List<MapNormalLevel> nodes)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            yield return new WaitForSeconds(unlockInterval);
            // While the daily panel hides the map, the animations wait until it shows again.
            while (!levelContent.gameObject.activeSelf)
            {
                yield return null;
            }
            nodes[i].PlayUnlockedAnimation();
        }
    }

    /// <summary>
    /// Called by the current node from Initialize: the map moves so that node is in view.
    /// </summary>
    public void SetCurrentLevel(MapNormalLevel level)
    {
        levelContent.localPosition = new Vector3(levelContent.localPosition.x, -level.transform.localPosition.y, levelContent.localPosition.z);
    }

    /// <summary>
    /// Hides the nodes while the daily panel covers the map.
    /// </summary>
    public void ShowOrHidenMap(bool show)
    {
        levelContent.gameObject.SetActive(show);
    }
}
