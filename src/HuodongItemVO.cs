/*
 * Holds one activity config with its pipe-separated time windows and works out whether the
 * activity is running, upcoming or over for the day. The check uses CurrentDateTime and DayOfWeek,
 * so both must be set before checking or sorting. CompareTo uses the check to sort running
 * activities first, then by start second, then by ID.
 */
using System;

public class HuodongItemVO : System.IComparable<HuodongItemVO>
{
	public class HuodongCheckResult
	{
		public bool IsIn;
		public string TimeDate = string.Empty;
		public bool IsFinishedToDay = true;
		public int LeftSecond = 2147483647;
	}

	public int index;
	public int DayOfWeek;
	public ConfigActivityInfo info;
	public string[] dates;
	private DateTime m_CurrentDataTime;

	public HuodongItemVO(ConfigActivityInfo info)
	{
		this.info = info;
		// Each entry is parsed later as "HH:MM-HH:MM".
		dates = info.Date.Split(new char[] { '|' });
	}

	public DateTime CurrentDateTime
	{
		get
		{
			return m_CurrentDataTime;
		}
		set
		{
			m_CurrentDataTime = value;
		}
	}

	public string GetName()
	{
		return info.Name;
	}

	public HuodongCheckResult GetHuodongCheckResult()
	{
		// When the weekday differs, now becomes -1, so the first window counts as upcoming and is
		// returned as not started.
		int now = (int)CurrentDateTime.TimeOfDay.TotalSeconds;
		if ((int)CurrentDateTime.DayOfWeek != DayOfWeek)
		{
			now = -1;
		}
		HuodongCheckResult returnResult = new HuodongCheckResult();
		returnResult.TimeDate = dates[0];
		foreach (string each in dates)
		{
			string[] timeCell = each.Split(new char[] { '-' });
			string[] split = timeCell[0].Split(new char[] { ':' });
			string[] end = timeCell[1].Split(new char[] { ':' });
			int sHour = int.Parse(split[0]);
			int sMin = int.Parse(split[1]);
			int eHour = int.Parse(end[0]);
			int eMin = int.Parse(end[1]);
			int start = sHour * 60 * 60 + sMin * 60;
			int endTime = eHour * 60 * 60 + eMin * 60;
			// LeftSecond keeps the start second of the window just read, not a countdown; 12:30
			// gives 45000.
			returnResult.LeftSecond = start;
			// Windows that ended before now are skipped; if all are, the result stays finished
			// today, with TimeDate set to the first window.
			if (endTime < now)
			{
				continue;
			}
			if (start > now)
			{
				returnResult.IsIn = false;
				returnResult.TimeDate = each;
				returnResult.IsFinishedToDay = false;
				return returnResult;
			}
			if (start < now && now < endTime)
			{
				returnResult.IsIn = true;
				returnResult.TimeDate = each;
				returnResult.IsFinishedToDay = false;
				return returnResult;
			}
		}
		return returnResult;
	}

	public int CompareTo(HuodongItemVO other)
	{
		HuodongCheckResult mine = GetHuodongCheckResult();
		HuodongCheckResult otherResult = other.GetHuodongCheckResult();
		// Finished activities get int.MaxValue so they sort after any activity with a real start
		// time.
		if (mine.IsFinishedToDay)
		{
			mine.LeftSecond = int.MaxValue;
		}
		if (otherResult.IsFinishedToDay)
		{
			otherResult.LeftSecond = int.MaxValue;
		}
		int re = mine.LeftSecond - otherResult.LeftSecond;
		// Running sorts before not running; within either group the earlier start comes first,
		// with ID breaking ties.
		if (mine.IsIn)
		{
			if (otherResult.IsIn)
			{
				if (re == 0)
				{
					return info.ID - other.info.ID;
				}
				return re;
			}
			return -1;
		}
		if (!otherResult.IsIn)
		{
			if (re == 0)
			{
				return info.ID - other.info.ID;
			}
			return re;
		}
		return 1;
	}

	public void GoPanel()
	{
		// IDs 4 and 10 or above do nothing; ID 8 goes to the faction event instead of a window.
		if (info.ID == 1)
		{
			PlayZone.GlobalPlayZone.ShowActivityWindow(false, 401);
		}
		else if (info.ID == 2)
		{
			PlayZone.GlobalPlayZone.ShowActivityWindow(false, 402);
		}
		else if (info.ID == 3)
		{
			PlayZone.GlobalPlayZone.ShowActivityWindow(false, 900);
		}
		else if (info.ID == 5)
		{
			PlayZone.GlobalPlayZone.ShowActivityWindow(false, 404);
		}
		else if (info.ID == 6)
		{
			PlayZone.GlobalPlayZone.ShowActivityWindow(false, 405);
		}
		else if (info.ID == 7)
		{
			PlayZone.GlobalPlayZone.ShowActivityWindow(false, 406);
		}
		else if (info.ID == 9)
		{
			PlayZone.GlobalPlayZone.ShowActivityWindow(false, 403);
		}
		else if (info.ID == 8)
        {
            PlayZone.GlobalPlayZone.ProcessFactionEvent( OpenFamilyNewPartType.CityWar );
		}
	}
}
