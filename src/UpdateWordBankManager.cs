/*
 * Checks whether the config names a newer word library for this build and language and, if so,
 * runs an Updater component on this object until it reports done. CheckWordBankNeedUpdate is the
 * entry point: WordLibCanUpdate parses the language's config string, and LaunchUpdater polls the
 * Updater and logs the outcome. isWordLibLoading stops another update from starting while one
 * runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zcode.AssetBundlePacker;

/// <summary>
/// 词库更新管理
/// <para>The server config lists, per language, the word library version each build should have
/// ("build:version;build:version"). When it names a version above the installed bundles for this
/// build, the new library is downloaded from the build's and language's folder.</para>
/// </summary>
public class UpdateWordBankManager : MonoBehaviour
{
    private const string URL = "http://content.example/WordQuiz/";

    private bool isWordLibLoading;

    public void CheckWordBankNeedUpdate()
    {
        // The flag clears only at the end of LaunchUpdater, so a check made during a download is
        // dropped rather than queued.
        if (isWordLibLoading)
            return;
        string buildId = IronSourceAgent.GetBuildId();
        if (WordLibCanUpdate(buildId))
        {
            StartCoroutine(LaunchUpdater(buildId));
        }
    }

    private bool WordLibCanUpdate(string buildId)
    {
        IronSourceData data = AppFacade.Instance.GetDataManager().SourceData;
        if (data == null || data.FileInit == null)
            return false;
        string config;
        // Any language code other than DE and FR uses the English config.
        switch (Language.settings.defaultLangCode)
        {
            case "DE":
                config = data.FileInit.DEWordLibConfig;
                break;
            case "FR":
                config = data.FileInit.FRWordLibConfig;
                break;
            default:
                config = data.FileInit.ENWordLibConfig;
                break;
        }
        if (string.IsNullOrEmpty(config))
            return false;
        foreach (string entry in config.Split(';'))
        {
            string[] subs = entry.Split(':');
            int version;
            // Example: config "7:3;8:5" with build id "8" and installed version 4 returns true on
            // the second entry; entries without exactly one colon, or with a version that does not
            // parse, are skipped.
            if (subs.Length == 2 && subs[0] == buildId && int.TryParse(subs[1], out version) && version > AssetBundleManager.Instance.Version)
            {
                return true;
            }
        }
        return false;
    }

    private IEnumerator LaunchUpdater(string buildId)
    {
        isWordLibLoading = true;
        // Reuses an Updater left from an earlier run instead of adding another component.
        Updater updater = gameObject.GetComponent<Updater>();
        if (updater == null)
            updater = gameObject.AddComponent<Updater>();
        updater.StartUpdate(new List<string>() { URL + buildId + "/" + Language.settings.defaultLangCode.Trim() + "/" });
        // Polls every 0.05 seconds, then logs success or failure from IsFailed.
        while (!updater.IsDone)
        {
            yield return new WaitForSeconds(0.05f);
        }
        GameAnalytics.fabridLogEvent(updater.IsFailed ? "UserDownLoadCiKuFailed" : "UserDownLoadCiKuSuccessful");
        isWordLibLoading = false;
    }
}
