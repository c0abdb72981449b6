/*
 * Shows a number as a row of digit items that roll from a current value to a target value. setData
 * disposes any earlier digits and right-aligns both numbers to the longer length. It then creates
 * one ChangeSigleNumber per position, 26 units apart, notes the first position whose digits
 * differ, and registers onTimerCount with the frame timer. Each tick starts the digits from that
 * position onward rolling to their target digit, each one once. dispose removes the timer callback
 * and disposes the digits.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeNumbers :DisplayObject
{
	private List<ChangeSigleNumber> list;
	private List<int> curList;
	private List<int> targetList;
	private List<bool> marks;

	private float startTime;

	private bool isUp;
	private int changeStart;

	public int panelDepth;

	public ChangeNumbers(GameObject go)
		: base(go)
	{
		buildShowItem();
	}

	protected override void buildShowItem()
	{
		base.buildShowItem();
		list = new List<ChangeSigleNumber>();
		marks = new List<bool>();
		curList = new List<int>();
		targetList = new List<int>();
	}

	private void clear()
	{
		while (list.Count > 0)
		{
			list[0].dispose();
			list.RemoveAt(0);
		}

		marks.Clear();
		curList.Clear();
		targetList.Clear();

		// -1 means no differing digit was found, and onTimerCount then starts every position,
		// since every index is at least -1.
		changeStart = -1;
	}

	public void setData(long curNum, long targetNum)
	{
		clear();

		string curNumStr = curNum.ToString();
		string targetNumStr = targetNum.ToString();

		int max = curNumStr.Length > targetNumStr.Length ? curNumStr.Length : targetNumStr.Length;

		int i = 0;
		isUp = targetNum > curNum;

		for (i = 0; i < max; i++)
		{
			ChangeSigleNumber item = new ChangeSigleNumber(content);
			item.setLocation(26 * i, 0);

			int curNumber = 0;
			int targetNumber = 0;

			// Right-aligns the digits: for 95 to 1200, max is 4 and position 0 gets index -2, so
			// it is hidden and counts as 0, while position 2 reads the 9.
			int index = curNumStr.Length - max + i;
			if (index >= 0)
			{
				curNumber = int.Parse(curNumStr.Substring(index, 1));
				item.setNum(curNumber);
				curList.Add(curNumber);
			}
			else
			{
				item.setEnable(false);
				curList.Add(0);
			}

			index = targetNumStr.Length - max + i;
			if (index >= 0)
			{
				targetNumber = int.Parse(targetNumStr.Substring(index, 1));
				targetList.Add(targetNumber);
			}
			else
			{
				targetList.Add(0);
			}

			if (changeStart == -1 && curNumber != targetNumber)
			{
				changeStart = i;
			}

			marks.Add(false);

			list.Add(item);
		}

		startTime = Time.realtimeSinceStartup;
		FrameTimerManager.getInstance().add("onEnterFrame", 0.01f, onTimerCount, -1, null, 10);
	}

	public int getWidth()
	{
		return 26 * list.Count;
	}

	private void onTimerCount(float f)
	{
		float cur = Time.realtimeSinceStartup - startTime;

		for (int i = 0; i < list.Count; i++)
		{
			// The rightmost digit starts first: with 4 digits, position 3 starts after 0.2 s and
			// position 0 after 0.5 s.
			float temp = 0.1f + (list.Count - i) * 0.1f;

			if (!marks[i] && i >= changeStart && cur > temp)
			{
				marks[i] = true;
				list[i].setPanelDepth(panelDepth);
				list[i].setEnable(true);
				list[i].setRunDetail(isUp, 1, targetList[i]);
			}
		}
	}

	public override void dispose()
	{
		base.dispose();
		FrameTimerManager.getInstance().removeCallback(onTimerCount);
		clear();
	}
}
