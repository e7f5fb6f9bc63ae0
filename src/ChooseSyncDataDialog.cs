using UnityEngine.UI;

/// <summary>
/// Asks which progress to keep when the cloud and this device both hold one: the "onlineData" and
/// "localData" params DataSyncManager hands it, each shown by its level. ChooseLocal uploads this
/// device's progress over the cloud's, ChooseOnline applies the cloud's here; either way the choice
/// is made, and the dialogs queued after a Facebook login go on.
/// </summary>
public class ChooseSyncDataDialog : Dialog
{
    public Text onlineLevel;
    public Text localLevel;

    private SyncData onlineData;
    private SyncData localData;

    public override void RefreshData()
    {
        base.RefreshData();
        onlineData = (SyncData)dialogParams.getExtraObject("onlineData");
        localData = (SyncData)dialogParams.getExtraObject("localData");
        onlineLevel.text = string.Format("Level {0}", onlineData.AbsUnlockedLevel);
        localLevel.text = string.Format("Level {0}", localData.AbsUnlockedLevel);
    }

    public void ChooseLocal()
    {
        AppFacade.Instance.GetDataSyncManager().UploadLocal();
        Chosen();
    }

    public void ChooseOnline()
    {
        DataSyncManager sync = AppFacade.Instance.GetDataSyncManager();
        sync.ApplyOnlineSyncData(onlineData);
        sync.UserChooseOver = true;
        Chosen();
    }

    private void Chosen()
    {
        AppFacade.Instance.GetAsyncTaskManager().OnAsyncTaskDone("FbLoginDialogShowQueue");
        this.Close();
    }
}
