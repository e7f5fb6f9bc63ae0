// The namespace DailyGiftButton imports and takes nothing from.
namespace Assets
{
}
