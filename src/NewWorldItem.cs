using UnityEngine;

/// <summary>
/// The tile of one sub-world on a world page of the older world screen (WorldController): the
/// medal once it is completed, the play icon once it is unlocked, the highlight while it is current.
/// </summary>
public class NewWorldItem : MonoBehaviour
{
    public GameObject medal;
    public GameObject play;
    public GameObject locked;
    public Animator animator;

    public void CompleteSubWorld()
    {
        medal.SetActive(true);
        animator.SetTrigger("Complete");
        Sound.instance.Play(Sound.Others.Getmedal, 1f);
    }

    public void UnlockSubWorld()
    {
        locked.SetActive(false);
        play.SetActive(true);
        animator.SetTrigger("Unlock");
    }

    public void ResetCurrentSubworld()
    {
        play.SetActive(true);
        animator.SetTrigger("Current");
    }
}
