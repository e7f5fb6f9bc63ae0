using UnityEngine;

/// <summary>
/// The coin balance in the corner, with the no-ads sale icon beside it. Coin flights aim at
/// coinTransform, or at ShopCoinTransform while the shop points it at its own display.
/// </summary>
public class AdsOnSaleIconCtrl : MonoBehaviour
{
    public static AdsOnSaleIconCtrl instance;

    public Transform coinTransform;
    public Transform ShopCoinTransform;
    public AnimationCurve CoinAnimCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    public Animator rubyAni;
    public GameObject saleIcon;

    void Awake()
    {
        instance = this;
        ShopCoinTransform = coinTransform;
    }

    /// <summary>
    /// Shakes the balance as coins arrive.
    /// </summary>
    public void TriggerRubyAni()
    {
        rubyAni.SetTrigger("Shake");
    }

    public void ShowSaleIcon()
    {
        saleIcon.SetActive(true);
    }
}
