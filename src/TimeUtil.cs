/*
 * Returns the current local time as year-month-day and 24-hour hour:minute:second text.
 */
using System;


public class TimeUtil {
	public static string getLocalTimeForString()
	{
		return DateTime.Now.ToString(@"yyyy-MM-dd HH:mm:ss");
	}
}
