/// <summary>
/// Namespace of the flying-letter effects; Cell imports it and takes nothing from it.
/// </summary>
namespace FlyWordComponent
{
}
