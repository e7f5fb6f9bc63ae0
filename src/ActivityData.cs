/// <summary>
/// The data of an activity response (JsonActivityData.data).
/// </summary>
public class ActivityData
{
}
