/*
 * Asset holding one layout JSON string per level, indexed by level number.
 */
using UnityEngine;

[System.Serializable]
public class LevelButtonInfo : ScriptableObject
{
	public string[] allLayout;
}
