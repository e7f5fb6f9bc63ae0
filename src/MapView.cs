/// <summary>
/// The map scene's side buttons: HandleShouldHide slides them out while the daily panel covers the
/// map and back in afterwards. The same screen as the older MapController.
/// </summary>
public class MapView : MapController
{
}
