/*
 * Serializable asset holding a level's word, answers, valid words and answer layout as text, plus
 * a star tag.
 */
using UnityEngine;

[System.Serializable]
public class EditorGameLevel : ScriptableObject
{
    public string word;
    public string answers;
    public string validWords;
    public string answerLayout;
    public int StarTag;
}
