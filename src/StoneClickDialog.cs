/*
 * Shows the stone the player just tapped. Both its sprite and an index come from the daily select
 * controller, and that index selects a title and a description from two parallel arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoneClickDialog : Dialog
{
    public Image pic;
    public Text textTheme;
    public Text textThemedes;

    /// <summary>
    /// Read with theme_des at the same index. Names are upper-cased on display, so case here
    /// doesn't show, and repeated names mean two indices can show the same title.
    /// </summary>
    string[] theme = { "peace", "cleverness", "strength", "Humor", "abundance", "caution", "insight", "ambitious", "perseverance", "leadership", "alertness", "stamina", "trust", "independence", "efficiency", "creativity", "abundance", "cleansing", "mischievous ", "vision", "self-esteem", "harmony", "Solitude", "illusion", "Orca", "faith", "rebirth", "healing","protection", "survivor" };
    /// <summary>
    /// Entry i is the description for theme[i], so adding, removing or reordering entries in one
    /// array needs the same change in the other.
    /// </summary>
    string[] theme_des = {"Move gently into new areas.","Situations change - the magic is about to happen. ","Inner potentials are awakening.",
        "Trust all is happening according to plan.","Trust what you are becoming.","Don't be afraid to forget about your problems. ","Strive for your dreams and heightened senses.","Move toward your dreams.",
"Trust in yourself to find your path.",
"Take charge and be decisive.",
"Answers will be known within the lunar cycle.",
"Do not give up.",
"Prepare for the future, but don't get lost in the preparations.",
"New journeys are ahead.",
"Use creativity and skills in a new way.",
"Create something new.",
"Abundance awaits if you act with respect and honor.",
"New start.",
"Things are changing around you.",
"Be patient and observe.",
"Unique and sacred energy is being awakened.",
"Use the creative power of communication to achieve success.",
"Karma & Spiritual justice are at play.",
"Spiritual path is ahead.",
"Spiritual path is ahead.",
"Take advantage of small chances.",
"Face fears and don't resist change.",
"Thunderbird is the caller of rain.",
"Slow down and pace yourself.",
"Loving freedom and challenge."
    };

    void Start()
    {
      // The index is used without a range check, so it must lie within both arrays or the lookup
      // throws IndexOutOfRangeException.
      int id=  DailySelectController.instance.CurrentClickNum;

        pic.overrideSprite = DailySelectController.instance.CurrentClickSprite;
        textTheme.text = theme[id].ToUpper();
        textThemedes.text = theme_des[id];
    }
}
