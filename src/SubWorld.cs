/*
 * Serializable pairing of one GameInfo with its list of GameLevel entries.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 子世界：一组关卡和它们共用的信息
/// </summary>
[Serializable]
public class SubWorld
{
    public GameInfo gameinfo;
    public List<GameLevel> gamelevellist;
}
