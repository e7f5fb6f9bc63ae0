/*
 * Two serializable classes made only of public fields: four strings and an int for a level, and
 * five strings for level and world info.
 */
using System;

[Serializable]
public class GameLevelNew
{
	public string word;

	public string answers;

	public string validWords;

	public string answerLayout;

	public int StarTag;
}
[Serializable]
public class GameInfoNew
{
	public string levelName;

	public string levelCount;

	public string worldName;

	public string mapColor;

	public string MapNum;
}
