/// <summary>
/// The canvases of the older one-scene version; MyCanvasController.baseCanvas is ordered by these
/// values.
/// </summary>
public enum MyCanvasType
{
    Home,
    MapWorld,
    Game,
    Daily
}
