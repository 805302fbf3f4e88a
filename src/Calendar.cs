using System;
using System.Globalization;

public class Calendar
{
    private readonly DateTime m_start;

    public Calendar(DateTime start)
    {
        m_start = start;
    }

    /// <summary>
    /// The date the given number of days after the career's start.
    /// </summary>
    public string GetDateString(int day, string format)
    {
        return m_start.AddDays(day).ToString(format, CultureInfo.InvariantCulture);
    }
}
