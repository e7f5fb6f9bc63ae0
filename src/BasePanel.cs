/*
 * Base panel that, on Start, sets each listed Text to the localized string for its key; a subclass
 * that overrides Start must call base to keep this.
 */
using UnityEngine;

public class BasePanel : MonoBehaviour
{
    public MultiLanguage[] multiLanguage;
    private MapSidebar Mapsidebar;
    public virtual void Start()
    {
        for (int i = 0; i < multiLanguage.Length; i++)
        {
            multiLanguage[i]._Text.text = Language.Get(multiLanguage[i].key);
        }
    }
    public virtual void SetNecessaryElement(MapSidebar mapsidebar)
    {
        this.Mapsidebar = mapsidebar;
    }

    protected virtual void OnDestroy()
    {
    }

}
