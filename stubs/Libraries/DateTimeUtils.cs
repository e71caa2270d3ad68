/*
 * Stand-in for the Com.Evrivo.Lib.DateTimeUtils library, which no registry serves: the date range
 * and the month-name extension that Planning and MonthInput call.
 */
using System.Globalization;

namespace Com.Evrivo.Lib.DateTimeUtils.Models
{
  public class DateTimeRange
  {
    private readonly DateTime _end;

    public DateTimeRange(DateTime start, DateTime end)
    {
      Start = start;
      _end = end;
    }

    public DateTime Start { get; }

    public bool IsInRange(DateTime date) => date >= Start && date <= _end;
  }
}

namespace Com.Evrivo.Lib.DateTimeUtils.Extensions
{
  public static class IntExtensions
  {
    public static string GetNameMonth(this int month)
    {
      return CultureInfo.GetCultureInfo("fr-FR").DateTimeFormat.GetMonthName(month);
    }
  }
}
