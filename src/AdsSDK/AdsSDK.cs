// The ad SDK's namespace: RewardedButton imports it and takes nothing from it; the ads are reached
// through AdManager.
namespace AdsSDK
{
}
