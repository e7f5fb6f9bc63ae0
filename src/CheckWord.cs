/*
 * Walks two word libraries level by level and posts each answer word to an HTTP endpoint, one form
 * per word. Start launches WaitForWord, which polls every 0.1 s until the asset bundle manager
 * reports ready, then loads the libraries and starts DoCheck on the first one. DoCheck chains into
 * DoCheck2 for the second library, and DoCheck2 ends by writing a final status string. The shared
 * num counter runs across both passes and is echoed into text after every post, so the label shows
 * a running total.
 */
using System.Collections;
using UnityEngine;
using zcode.AssetBundlePacker;
using UnityEngine.UI;
public class CheckWord : MonoBehaviour
{
    WordLib wordlib;
    WordLib wordlib1;
    WordLib Dailywordlib;
    public Text text;
    // The word-check server's host: this machine.
    public string wordCheckHost = "localhost";
    /// <summary>
    /// Count of non-empty answers posted so far; it is never reset, so the second pass continues
    /// from the first pass's total.
    /// </summary>
    private int num;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitForWord());
    }
    IEnumerator WaitForWord()
    {
        yield return null;
        bool loop=true;
        while (loop)
        {
            yield return new WaitForSeconds(0.1f);
            // The load is retried every 0.1 s until IsReady; setting loop to false ends the
            // polling after the first successful load, so DoCheck is started once.
            if (AssetBundleManager.Instance.IsReady)
            {
                wordlib = ResourcesManager.Load<WordLib>("Assets/Resources/data/wordlib0.asset");
                wordlib1 = ResourcesManager.Load<WordLib>("Assets/Resources/data/wordlib1.asset");
                Dailywordlib = ResourcesManager.Load<WordLib>("Assets/Resources/data/Daily.asset");
                loop = false;
                StartCoroutine(DoCheck(wordlib));
            }
        }
        
    }
    IEnumerator DoCheck(WordLib wordlib)
    {
        yield return null;
        // Covers at most 9 worlds × 5 subworlds × 18 levels = 810 slots, and levels outside those
        // bounds are never visited. Every slot waits at least 0.2 s even when it is empty, so a
        // pass takes about 810 × 0.2 + (9 + 45) × 0.2 = 172.8 s before the per-level delays.
        for (int i = 0; i < 9; i++)
        {
            yield return new WaitForSeconds(0.2f);
            for (int j = 0; j < 5; j++)
            {
                yield return new WaitForSeconds(0.2f);
                for (int k = 0; k < 18; k++)
                {
                    yield return new WaitForSeconds(0.2f);

                    // Skips slots this library doesn't have, so a world with only 3 subworlds just
                    // idles through j = 3 and 4.
                    if (wordlib.worldlist.Count > i && wordlib.worldlist[i].subworldlist.Count > j && wordlib.worldlist[i].subworldlist[j].gamelevellist.Count > k)
                    {
                        yield return new WaitForSeconds(0.02f);

                        var wordinfo = wordlib.worldlist[i].subworldlist[j].gamelevellist[k];
                        // The stored answers go through DesDecrypt and are split on '|'; empty
                        // pieces, such as those from a trailing or doubled separator, are skipped
                        // below.
                        var words = DESEncrypt.DesDecrypt(wordinfo.answers).Split('|');
                        for (int a = 0; a < words.Length; a++)
                        {
                            if (words[a] != null && words[a] != string.Empty)
                            {
                                num++;
                                text.text = num.ToString();
                                // Each post carries the word, the WordCheck result as the error
                                // flag, and the decrypted level word it belongs to.
                                PostWord(words[a], IronSourceAgent.WordCheck(words[a]), DESEncrypt.DesDecrypt(wordinfo.word));
                            }
                        }
                    }
                }
            }
        }
        // The second library starts only after every slot of the first has been walked.
        StartCoroutine(DoCheck2(wordlib1));
    }
    IEnumerator DoCheck2(WordLib wordlib)
    {
        yield return null;
        for (int i = 0; i < 9; i++)
        {
            yield return new WaitForSeconds(0.2f);
            for (int j = 0; j < 5; j++)
            {
                yield return new WaitForSeconds(0.2f);
                for (int k = 0; k < 18; k++)
                {
                    yield return new WaitForSeconds(0.2f);

                    if (wordlib.worldlist.Count > i && wordlib.worldlist[i].subworldlist.Count > j && wordlib.worldlist[i].subworldlist[j].gamelevellist.Count > k)
                    {
                        yield return new WaitForSeconds(0.02f);

                        var wordinfo = wordlib.worldlist[i].subworldlist[j].gamelevellist[k];
                        var words = DESEncrypt.DesDecrypt(wordinfo.answers).Split('|');
                        for (int a = 0; a < words.Length; a++)
                        {
                            if (words[a] != null && words[a] != string.Empty)
                            {
                                num++;
                                text.text = num.ToString();
                                PostWord(words[a], IronSourceAgent.WordCheck(words[a]), DESEncrypt.DesDecrypt(wordinfo.word));
                            }
                        }
                    }
                }
            }
        }
        text.text = "结束";
    }
    /// <summary>
    /// Sends word, error (as "True" or "False" from bool.ToString) and belongs as form fields;
    /// constructing WWW with a form starts a POST to the wordcheck path on wordCheckHost.
    /// </summary>
    private void PostWord(string word,bool error,string belongs)
    {
        WWWForm form = new WWWForm();
        form.AddField("word", word);
        form.AddField("error", error.ToString());
        form.AddField("belongs", belongs);
        WWW www = new WWW("http://" + wordCheckHost + "/word/thinkphp_5.0.11/public/index.php/test/Wordchecks/wordcheck", form);

    }
}
