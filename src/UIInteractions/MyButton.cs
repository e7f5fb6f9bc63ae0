using UnityEngine;
using UnityEngine.UI;

namespace UIInteractions
{
    /// <summary>
    /// Base of a button script: Start hooks the Button on the same object (if any) to OnButtonClick, which
    /// plays the button sound. Subclasses override OnButtonClick and call the base first.
    /// </summary>
    public class MyButton : MonoBehaviour
    {
        protected virtual void Start()
        {
            Button button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }
        }

        public virtual void OnButtonClick()
        {
            Sound.instance.PlayButton(Sound.Button.Default);
        }
    }
}
