/*
 * Sale dialog for a level offer. OnBuyProduct plays the default button sound.
 */
using BaseFramework;
using UnityEngine;
using UnityEngine.UI;

public class LevelOnSaleDialog : Dialog {
    public int iapIndex;
    public Text textPrice;
    // Use this for initialization
    protected override void Start () {
        base.Start ();
    }
    private void OnDestroy () {
    }

    public void OnBuyProduct () {
        Sound.instance.PlayButton (Sound.Button.Default);
    }
    private void OnPurchaseSuccessful (EventInfo info) {
    }
}
