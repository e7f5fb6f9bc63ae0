using System;
using System.Collections.Generic;

/// <summary>
/// 世界：五个子世界
/// </summary>
[Serializable]
public class World
{
    public int index;
    public List<SubWorld> subworldlist;

    public int GetSubWorldCount()
    {
        return subworldlist.Count;
    }

    public SubWorld GetSubWorldByIndex(int subWorldIndex)
    {
        return subworldlist[subWorldIndex];
    }

    /// <summary>
    /// All levels of the world, summed over its sub-worlds.
    /// </summary>
    public int GetLevelCount()
    {
        int count = 0;
        foreach (SubWorld subWorld in subworldlist)
        {
            count += subWorld.gamelevellist.Count;
        }
        return count;
    }
}
