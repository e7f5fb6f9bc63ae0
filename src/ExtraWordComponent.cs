using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 额外词组件：记录本关找到的额外词，推进额外词进度，达到目标时弹出奖励
/// <para>The icon shows once the first bonus word has been found; tapping it opens the bonus-word
/// dialog with this level's words.</para>
/// </summary>
public class ExtraWordComponent : MonoBehaviour
{
    public GameObject extraWordIcon;
    public ExtraProgress extraProgress;
    public Text progressText;
    public ExtraWordBox extraWordBox;
    public ExtraWordDialog extraWordDialogPrefab;

    public void Init()
    {
        // A missing or zero target starts at the first target of the config.
        if ((!CPlayerPrefs.HasKey("extra_target") || AppFacade.Instance.GetDataManager().PlayerData.ExtraTarget == 0)
            && AppFacade.Instance.GetDataManager().SourceData != null
            && AppFacade.Instance.GetDataManager().SourceData.extraWordData != null)
        {
            AppFacade.Instance.GetDataManager().PlayerData.ExtraTarget = AppFacade.Instance.GetDataManager().SourceData.extraWordData.FirstTargetCount;
        }
        UpdateProgress();
    }

    public void ShowExtraWord(bool show)
    {
        extraWordIcon.SetActive(show);
    }

    /// <summary>
    /// True for a bonus word already found in this level. A new one is recorded, counts toward the
    /// target, and pays the reward when the target is reached.
    /// </summary>
    public bool CheckIfWordHasFind(string word)
    {
        LevelData levelData = AppFacade.Instance.GetDataManager().LevelData;
        PlayerData playerData = AppFacade.Instance.GetDataManager().PlayerData;
        foreach (string found in playerData.GetExtraWords(levelData.CurrentWorld, levelData.CurrentSubWorld, levelData.CurrentLevel))
        {
            if (found == word)
            {
                return true;
            }
        }

        playerData.AddExtraWord(levelData.CurrentWorld, levelData.CurrentSubWorld, levelData.CurrentLevel, word);
        playerData.ExtraProgress += 1;
        if (!CPlayerPrefs.GetBool("Unlock_ExtraWord", false))
        {
            CPlayerPrefs.SetBool("Unlock_ExtraWord", true);
            ShowExtraWord(true);
        }
        if (playerData.ExtraTarget > 0 && playerData.ExtraProgress >= playerData.ExtraTarget)
        {
            extraWordBox.GetExtraWordReward();
        }
        UpdateProgress();
        return false;
    }

    /// <summary>
    /// The icon's button: lists this level's bonus words.
    /// </summary>
    public void ExtraWordClick()
    {
        Sound.instance.PlayButton();
        Instantiate(extraWordDialogPrefab, LevelMaster.instance.PriorUIGroup).Show();
    }

    private void UpdateProgress()
    {
        int target = AppFacade.Instance.GetDataManager().PlayerData.ExtraTarget;
        int progress = AppFacade.Instance.GetDataManager().PlayerData.ExtraProgress;
        // The target goes first, since setting current redraws with it.
        extraProgress.target = target;
        extraProgress.current = progress;
        progressText.text = progress + "/" + target;
    }
}
