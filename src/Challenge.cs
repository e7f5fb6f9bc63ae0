/*
 * ScriptableObject asset holding one word string and one answers string.
 */
using UnityEngine;

[System.Serializable]
public class Challenge : ScriptableObject
{
    public string word;
    public string answers;
}
