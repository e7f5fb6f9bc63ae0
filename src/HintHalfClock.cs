/*
 * Shows a countdown to the player's HintHalfTime, refreshed from Update every 30 frames. While
 * that time is still ahead, HintText shows 25 and the countdown is visible. Once it has passed,
 * HintText shows 50, the countdown is hidden and the stored time is cleared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HintHalfClock : MonoBehaviour
{
	public Text HintText;

	public Text HintTime;

	private int framecount = 1;

	private void Update()
	{
		if (framecount >= 30)
		{
			framecount = 0;
			SetHintTime();
		}
		framecount++;
	}

	public void SetHintTime()
	{
		TimeSpan ts = CheckHintHalf();
		HintTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
	}

	public TimeSpan CheckHintHalf()
	{
		DateTime now = DateTime.Now;
		DateTime DestTime = DataManager.Instance.PlayerData.HintHalfTime;
		TimeSpan timeSpan = DestTime.Subtract(now);
		if (timeSpan.TotalSeconds > 0.0)
		{
			HintText.text = 25.ToString();
			HintTime.enabled = true;
		}
		else
		{
			HintText.text = 50.ToString();
			HintTime.enabled = false;
			DataManager.Instance.PlayerData.ClearHintHalfTime();
		}
		return timeSpan;
	}
}
