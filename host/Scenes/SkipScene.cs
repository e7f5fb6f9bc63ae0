using UnityEngine;

/// <summary>The first scene: Skip starts the stopwatch and loads "Init".</summary>
public static class SkipScene
{
    public static void Build()
    {
        new GameObject("Skip").AddComponent<Skip>();
    }
}
