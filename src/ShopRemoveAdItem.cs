/*
 * Sets the badge of a remove-ads product: "best" wins over "popular", and the badge is hidden when
 * neither applies.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopRemoveAdItem : ShopBaseItem
{
    public Image imgBestPopular;
    public Sprite spriteBest;
    public Sprite spritePopular;

    protected override void Initialize()
    {
        base.Initialize();
        // Items without a badge image skip all badge logic.
        if (imgBestPopular == null)
            return;

        if (iapItem.isBestIap.Equals("1"))
        {
            imgBestPopular.sprite = spriteBest;
        }
        else if (iapItem.isPopularIap.Equals("1"))
        {
            imgBestPopular.sprite = spritePopular;
        }
        else
        {
            imgBestPopular.gameObject.SetActive(false);
        }
    }
}
