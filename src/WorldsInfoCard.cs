/*
 * A card for one world in the worlds list. Initialize stores the world and takes a snapshot of the
 * unlocked world, sub-world and level. GetCurrentProgress turns that snapshot into a count of lit
 * levels, which drives the progress bar and percent text. It then hides the connector lines at the
 * two ends of the list, sets the world name and starts a coroutine that adds friend avatars.
 * LoadBackGround loads the world's icon texture by its one-based index.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class WorldsInfoCard : MonoBehaviour
{

    public World worldInfo;
    public Image levelProgrcessBar;
    public GameObject fbFriendObj;
    public Text worldNameText;
    public Text progressText;
    public Transform fbContent;
    public RawImage rawImage;
    public GameObject lineUp;
    public GameObject lineDown;
    private int unlockWorld;
    private int unlockSubWorld;
    private int unlockSubLevel;

    public void Initialize(World info)
    {
        worldInfo = info;
        unlockWorld = AppFacade.Instance.GetDataManager().LevelData.UnlockedWorld;
        unlockSubWorld = AppFacade.Instance.GetDataManager().LevelData.UnlockedSubWorld;
        unlockSubLevel = AppFacade.Instance.GetDataManager().LevelData.UnlockedLevel;
        GetCurrentProgress();
        LoadBackGround();

    }


    //设置进度
    private void GetCurrentProgress()
    {
        int total = worldInfo.GetLevelCount();
        int lightened = 0;
        if (worldInfo.index == 0 && unlockWorld == 0)
        {
            // Counts 18 levels per sub-world. In sub-world 0, level 4 gives 5 lit. Later
            // sub-worlds use subWorld*18 + level - 5, so sub-world 1, level 2 gives 15.
            lightened = ((unlockSubWorld == 0) ? (unlockSubLevel + 1) : (unlockSubWorld * 18 + unlockSubLevel - 5));
        }
        else if (worldInfo.index < unlockWorld)
        {
            // Worlds before the unlocked one are complete.
            lightened = total;
        }
        else if (worldInfo.index == unlockWorld)
        {
            // For example, sub-world 2, level 4 gives 2*18 + 4 + 1 = 41 lit levels.
            lightened = (unlockSubWorld * 18 + unlockSubLevel+1);
        }
        else
        {
            lightened = 0;
        }
        // Only an exact match fills the bar at once. Partial progress animates and zero shows no
        // text.
        if (lightened == total)
        {
            levelProgrcessBar.color = CUtils.ConvertColor(worldInfo.GetSubWorldByIndex(0).gameinfo.mapColor);
            levelProgrcessBar.fillAmount = 1;
            progressText.text = "100%";
        }
        else if (lightened > 0)
        {
            levelProgrcessBar.color = CUtils.ConvertColor(worldInfo.GetSubWorldByIndex(0).gameinfo.mapColor);
            Sound.instance.Play(Sound.Others.ProgressIncrease);
            // Fills after a 1 s delay over 1 s, and the text follows each tween update as a
            // truncated percent. For 41 of 90 levels it ends at 45%.
            levelProgrcessBar.DOFillAmount((float)lightened / total, 1).SetDelay(1).OnUpdate(() =>
            {
                progressText.text = string.Format("{0}%", (int)(levelProgrcessBar.fillAmount * 100));
            });
        }
        else
        {
            progressText.text = string.Empty;
        }

        // The first world hides lineDown and the last world hides lineUp.
        if (worldInfo.index == 0)
        {
            lineDown.SetActive(false);
        }
        WordLib wordInfo = AppFacade.Instance.GetDataManager().WordData.WordInfo;
        if (worldInfo.index == wordInfo.GetWorldCount() - 1)
        {
            lineUp.SetActive(false);
        }

        worldNameText.text = worldInfo.GetSubWorldByIndex(0).gameinfo.worldName;
        StartCoroutine(GetSubFriendInfo());
    }

    private IEnumerator GetSubFriendInfo()
    {
        // Avatars are built only once the friend download has finished, or once the friend list
        // holds more entries than the fake friends plus one.
        if (AppFacade.Instance.GetDataManager().FireBaseData.FireBaseFriendDownLoadFinished || AppFacade.Instance.GetDataManager().FireBaseData.listFriend.Count > (AppFacade.Instance.GetDataManager().FireBaseData.FakeFriends.Count + 1))
        {
            List<FBFriendItem> friendlist = FaceBookManager.GetFriendsByWorld(worldInfo.index);
            for (int i = 0; i < friendlist.Count; i++)
            {
                GameObject pic = Instantiate(fbFriendObj);
                // Yielding a plain object waits one frame, so avatars are instantiated one per
                // frame.
                yield return pic;
                pic.transform.SetParent(fbContent,false);
                pic.GetComponent<ButtonFbFriend>().Initialized(friendlist[i],120,120);
            }
        }
    }
    private void LoadBackGround()
    {
        StringBuilder sb = new StringBuilder();
        // World index 2 gives "icon_3_1". The second number is always 1, and a null texture leaves
        // the raw image unchanged.
        sb.AppendFormat("icon_{0}_{1}", worldInfo.index + 1, (0) + 1);
        Texture tex = AppFacade.Instance.GetResourceManager().LoadLocalAsset<Texture2D>("icons/" + sb.ToString(), sb.ToString());
        if (tex != null)
        {
            rawImage.texture = tex;
        }

    }

    void OnDestroy()
    {

    }


}
