/*
 * Sets a text label to a world's name, read from the first sub-world's game info in the word
 * library, and holds the dialog and lucky-wheel config types.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
public class WorldName : MonoBehaviour {
    public int world;

    Text text;

    GameInfo info;
    void Start () {
        text = GetComponent<Text>();
        info = GameLib.Instance.GetWordLib().worldlist[world].subworldlist[0].gameinfo;
        text.text = info.worldName;
    }
}
public class LuckyDialog : Dialog
{
}
public class LuckyWheelData
{
    /// <summary>
    /// Eight comma-separated weights and eight prize counts, one of each per wheel slot.
    /// </summary>
    public LuckyWheelData()
    {
        probability = "35,9,9,10,9,10,9,9";
        award = "0,20,30,10,50,10,30,20";
    }

    [JsonProperty("probability")]
    public string probability { get; set; }

    [JsonProperty("award")]
    public string award { get; set; }
}
