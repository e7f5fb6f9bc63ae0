using UnityEngine;

/// <summary>
/// A node of the level map (MapWorld). MapWorld fills it and calls Initialize, which picks the
/// solved, current or locked look; a tap on the node calls OnClick.
/// </summary>
public abstract class MapBaseLevel : MonoBehaviour
{
    public Sprite solvedSprite;
    public Sprite currentSprite;
    public Sprite lockedSprite;

    public virtual void Start()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public abstract void Initialize();

    public abstract void OnClick();
}
