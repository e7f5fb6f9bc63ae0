/*
 * Starts the stopwatch and begins loading the Init scene as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Skip : MonoBehaviour
{
    void Start()
    {
        NETSubTimeUtils.StopWatchStart();
        SceneManager.LoadSceneAsync("Init");
        NETSubTimeUtils.StopWatchRecord("Skip start");
    }

}
