/*
 * Stores guide progress as a string of '0' and '1' flags under one key, one character per guide
 * index. Invite completion is stored as a separate bool per index.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Prefs
{
    //第几个引导
    public static bool hasPassGuide(int index)
    {
        string passGuide = CPlayerPrefs.GetString("PassGuideTag", "00000000");
        // An index beyond the stored flags counts as not passed.
        if (index > passGuide.Length - 1)
        {
            for (int i = 0; i < (index - (passGuide.Length - 1)); i++)
            {
                passGuide += "0";
            }

            return false;
        }
        if (passGuide[index] == '1')
            return true;
        else
        {
            return false;
        }
    }

    public static void setPassGuide(int index)
    {
        string passGuide = CPlayerPrefs.GetString("PassGuideTag", "00000000");
        // Swapping a single character keeps the length the same; with the default eight flags,
        // index 2 turns "00000000" into "00100000". An index at or past the string's length makes
        // Remove throw.
        passGuide = passGuide.Remove(index, 1);
        passGuide = passGuide.Insert(index, "1");
        CPlayerPrefs.SetString("PassGuideTag", passGuide);
    }

    public static void SetInviteComplete(int index)
    {
        string key = string.Format("InviteComplete_{0}", index);
        CPlayerPrefs.SetBool(key, true);
    }

    public static bool GetInviteComplete(int index)
    {
        string key = string.Format("InviteComplete_{0}", index);
        return CPlayerPrefs.GetBool(key, false);
    }
}
