/*
 * Sets up one sub-world entry on the world map. Its world and sub-world numbers come from its
 * place in the hierarchy, and its labels come from a GameInfo asset. Its look depends on how it
 * compares with the unlocked world and sub-world in DataManager: locked, current or completed.
 * First-time unlock and medal effects play once each, tracked by CPlayerPrefs keys, and a click
 * stores the selection and loads scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using zcode.AssetBundlePacker;

public class WorldItem : MonoBehaviour
{
    public MaskableGraphic itemName, itemNumber, itemNumberBack;
    public Image play, cookie;
    public Button button;
    public Sprite cookieUnactive;
    public Text processText;
    public Text subWorldName;
    public GameObject medal, playUnActive;
    public GameObject medalParticle, unlockParticle, playParticle;
    public Animator medalAnimator, unlockAnimation;
    public int world;
    public int subWorld;
    GameInfo info;
    void Start()
    {
        // The world number is the grandparent's position among its siblings, so the layout order
        // sets the mapping.
        world = transform.parent.parent.GetSiblingIndex();//读取子物体序号
        subWorld = transform.GetSiblingIndex();//读取子物体序号
        info = ResourcesManager.Load<GameInfo>("Assets/Resources/World_" + world + "/SubWorld_" + subWorld + "/gameinfo.asset");

        if (info != null)
        {
            itemName.GetComponent<Text>().text = info.levelName;
            processText.text = info.levelCount;
        }
        else
        {
            // Placeholder labels used when no asset exists at that path.
            itemName.GetComponent<Text>().text = "Temp";
            processText.text = "18";
        }

        // An item is locked when it is beyond the unlocked world, or in it but past the unlocked
        // sub-world. With unlocked 1 and 2, item (1,3) is locked, (1,2) is current and (0,5) is
        // completed.
        if (world > DataManager.Instance.LevelData.UnlockedWorld || (world == DataManager.Instance.LevelData.UnlockedWorld && subWorld > DataManager.Instance.LevelData.UnlockedSubWorld))
        {
            SetColorAlpha(itemName, 0.5f);
            SetColorAlpha(itemNumber, 0.5f);
            SetColorAlpha(itemNumberBack, 0.5f);
            // The click listener below is still added, but a non-interactable button ignores
            // clicks.
            button.interactable = false;
            play.gameObject.SetActive(false);
            playUnActive.gameObject.SetActive(true);

            medal.SetActive(false);
        }
        else
        {
            if (world == DataManager.Instance.LevelData.UnlockedWorld && subWorld == DataManager.Instance.LevelData.UnlockedSubWorld)
            {
                medal.SetActive(false);
                playUnActive.gameObject.SetActive(false);
                string key = string.Format("{0}_{1}_UnlockAni", world, subWorld);
                // The key is written as soon as the effect starts, so the unlock animation plays
                // only the first time this item shows as current.
                if (!CPlayerPrefs.HasKey(key))
                {
                    // The rate dialog is requested only on the first unlock of sub-world 1 in
                    // world 0, with DONT_SHOW_IF_OTHERS_SHOWING.
                    if(world==0 && subWorld == 1)
                    {
                        DialogController.instance.ShowDialog(DialogType.rate, DialogShow.DONT_SHOW_IF_OTHERS_SHOWING);
                        Debug.Log("Unity Show Rate");
                    }
                    StartCoroutine(ShowUnlockEffect());
                    CPlayerPrefs.SetBool(key, true);
                }
                else
                {
                    Debug.Log("Unity Has Show Rate");
                    play.gameObject.SetActive(true);
                    play.GetComponent<Animator>().enabled = true;
                }

            }
            else
            {
                // Completed items play the medal effect once, tracked by a separate WellDone key.
                string key = string.Format("{0}_{1}_WellDone", world, subWorld);
                if (!CPlayerPrefs.HasKey(key))
                {
                    StartCoroutine(ShowMedalEffect());
                    CPlayerPrefs.SetBool(key, true);
                }
                playUnActive.gameObject.SetActive(false);
                play.gameObject.SetActive(true);
            }
        }
        button.onClick.AddListener(OnButtonClick);
    }

    void SetColorAlpha(MaskableGraphic graphic, float alpha)
    {
        // Keeps the RGB channels and replaces only alpha; locked items use 0.5.
        graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alpha);
    }
    void OnButtonClick()
    {
        DataManager.Instance.LevelData.CurrentWorld = world;
        DataManager.Instance.LevelData.CurrentSubWorld = subWorld;
        CUtils.SubWorldItemName = itemName.GetComponent<Text>().text;
        // The world name falls back to empty when no GameInfo was loaded.
        CUtils.WorldName = info != null ? info.worldName : string.Empty;
        CUtils.LoadScene(2, true);
        Sound.instance.PlayButton(Sound.Button.Default);
    }
    IEnumerator ShowMedalEffect()
    {
        yield return new WaitForSeconds(0.2f);
        medalAnimator.enabled = true;
        medalAnimator.SetTrigger("Play");
        var effect = GameObject.Instantiate(medalParticle, medal.transform.position, Quaternion.identity);
        effect.transform.localScale = Vector3.one;
        Sound.instance.Play(Sound.Others.Getmedal, 1f);
    }

    IEnumerator ShowUnlockEffect()
    {
        // Shows the unlock animation for half a second with a particle burst at the play icon,
        // then swaps in the animated play icon.
        yield return new WaitForSeconds(0.2f);
        unlockAnimation.gameObject.SetActive(true);
        var effect = GameObject.Instantiate(unlockParticle, play.transform.position, Quaternion.identity);
        effect.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(0.5f);
        unlockAnimation.gameObject.SetActive(false);
        play.gameObject.SetActive(true);
        play.GetComponent<Animator>().enabled = true;
    }

    IEnumerator ShowPlayEffect()
    {
        yield return new WaitForSeconds(0.2f);
        // Parents the particle to the play icon and centres it there, so it follows the icon.
        var effect = GameObject.Instantiate(playParticle, play.transform.position, Quaternion.identity);
        effect.transform.SetParent(play.transform);
        effect.transform.localScale = Vector3.one;
        effect.transform.localPosition = Vector3.zero;
    }
}
