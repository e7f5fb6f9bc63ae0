/*
 * A singleton, created on first access, that owns one GameObject named "GameManager", kept across
 * scene loads, and a map from name to each manager component added to it. AddManager creates that
 * object on first use, adds the component and records it under the given name. The Get shortcuts
 * look up fixed names, so each returns null until its manager has been added under exactly that
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理器门面：各种Manager都挂在同一个常驻对象上，按名字保存
/// <para>AddManager returns the component it adds, so callers can chain its Init.</para>
/// </summary>
public class AppFacade
{
    private static AppFacade _instance;
    public static AppFacade Instance
    {
        get
        {
            // Created on first access, so every caller shares this one instance.
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    private GameObject managerObject;
    private Dictionary<string, Component> managers = new Dictionary<string, Component>();

    /// <summary>
    /// Adds T to the persistent manager object and keeps it under name. A second call with the
    /// same name returns the manager already added.
    /// </summary>
    public T AddManager<T>(string name) where T : Component
    {
        // A name already holding a live component returns it and adds nothing, whatever T was
        // asked for.
        T manager = GetManager<T>(name);
        if (manager != null)
        {
            return manager;
        }
        if (managerObject == null)
        {
            managerObject = new GameObject("GameManager");
            // Keeps the managers alive when a new scene loads.
            Object.DontDestroyOnLoad(managerObject);
        }
        T added = managerObject.AddComponent<T>();
        // Either a new name or one whose component was destroyed, which this entry replaces.
        managers[name] = added;
        return added;
    }

    public T GetManager<T>(string name) where T : Component
    {
        Component manager;
        // Unity's null check treats a destroyed component as null, so it is reported missing; the
        // cast throws InvalidCastException if the name holds another type.
        if (managers.TryGetValue(name, out manager) && manager != null)
        {
            return (T)manager;
        }
        return null;
    }

    /// <summary>
    /// Each key must match the name passed to AddManager; for example the download manager is
    /// stored as "DownloadManager".
    /// </summary>
    public DataManager GetDataManager() { return GetManager<DataManager>("DataManager"); }
    public DownLoadManager GetDownloadManager() { return GetManager<DownLoadManager>("DownloadManager"); }
    public ResourceManager GetResourceManager() { return GetManager<ResourceManager>("ResourceManager"); }
    public PurchaserManager GetPurchaserManager() { return GetManager<PurchaserManager>("PurchaserManager"); }
    public SceneLoadManager GetSceneLoadManager() { return GetManager<SceneLoadManager>("SceneLoadManager"); }
    public UpdateWordBankManager GetUpdateWordBankManager() { return GetManager<UpdateWordBankManager>("UpdateWordBankManager"); }
    public LanguageManager GetLanguageManager() { return GetManager<LanguageManager>("LanguageManager"); }
    public AdManager GetAdManager() { return GetManager<AdManager>("AdManager"); }
    public LocalNotificationManager GetLocalNotificationManager() { return GetManager<LocalNotificationManager>("LocalNotificationManager"); }
    public DataSyncManager GetDataSyncManager() { return GetManager<DataSyncManager>("DataSyncManager"); }
    public AsyncTaskManager GetAsyncTaskManager() { return GetManager<AsyncTaskManager>("AsyncTaskManager"); }
    public EventQuestManager GetEventQuestManager() { return GetManager<EventQuestManager>("EventQuestManager"); }
    public EmailGatherManager GetEmailGatherManager() { return GetManager<EmailGatherManager>("EmailGatherManager"); }
    public FaceBookManager GetFaceBookManager() { return GetManager<FaceBookManager>("FaceBookManager"); }
    public FireBaseManager GetFireBaseManager() { return GetManager<FireBaseManager>("FireBaseManager"); }
}
