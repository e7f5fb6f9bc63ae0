using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 词库：世界、子世界和关卡
/// <para>Read from data/wordlib0 (the levels) and data/Daily (one sub-world a day). worldCount and
/// worldName follow worldlist, so they cannot disagree with it.</para>
/// </summary>
public class WordLib : ScriptableObject
{
    public int wordVersion;
    public List<World> worldlist;

    public int worldCount
    {
        get { return worldlist.Count; }
    }

    /// <summary>
    /// One name a world, taken from its first sub-world.
    /// </summary>
    public string[] worldName
    {
        get
        {
            string[] names = new string[worldlist.Count];
            for (int i = 0; i < worldlist.Count; i++)
            {
                names[i] = worldlist[i].subworldlist[0].gameinfo.worldName;
            }
            return names;
        }
    }

    public int GetWorldCount()
    {
        return worldlist.Count;
    }

    public World GetWorldByIndex(int index)
    {
        return worldlist[index];
    }

    public int GetGameLevelCount(int worldIndex, int subWorldIndex)
    {
        return worldlist[worldIndex].subworldlist[subWorldIndex].gamelevellist.Count;
    }

    /// <summary>
    /// Null when the library has no such level (a downloaded library may be shorter).
    /// </summary>
    public GameLevel GetGameLevel(int worldIndex, int subWorldIndex, int levelIndex)
    {
        if (worldIndex >= worldlist.Count || subWorldIndex >= worldlist[worldIndex].subworldlist.Count
            || levelIndex >= worldlist[worldIndex].subworldlist[subWorldIndex].gamelevellist.Count)
        {
            return null;
        }
        return worldlist[worldIndex].subworldlist[subWorldIndex].gamelevellist[levelIndex];
    }
}
