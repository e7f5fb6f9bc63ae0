// The namespace the sale dialogs (LimitSaleDialog, NoAdsOnSaleDialog, LevelOnSaleDialog) import.
namespace BaseFramework
{
}
