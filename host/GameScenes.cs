using UnityStandIn;

/// <summary>
/// The scenes of the build, in build order. Each builder in Scenes/ makes that scene's objects and
/// the prefabs they instantiate.
/// </summary>
public static class GameScenes
{
    public const string First = "Skip";

    public static void Register()
    {
        Scenes.Register("Skip", SkipScene.Build);
        Scenes.Register("Init", InitScene.Build);
        Scenes.Register("Login", LoginScene.Build);
        Scenes.Register("Map", MapScene.Build);
        Scenes.Register("PlayScene", PlaySceneScene.Build);
        Scenes.Register("DailyGameScene", DailyGameSceneScene.Build);
    }
}
