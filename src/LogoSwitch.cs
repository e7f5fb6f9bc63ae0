using UnityEngine;
using UnityEngine.UI;
#if UNITY_IOS
using UnityEngine.iOS;
#endif
public class LogoSwitch : MonoBehaviour
{
    public Image logoImage;
    public Sprite androidSprite;
    public Sprite iosSprite;

    void Start()
    {
    }
}
