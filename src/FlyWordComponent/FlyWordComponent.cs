// Namespace of the flying-letter effects; Cell imports it and takes nothing from it.
namespace FlyWordComponent
{
}
