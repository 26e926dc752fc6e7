using System;
using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
  /// <summary>
  /// Represents a weekly coverage schedule. Converts to and from its entity representation so it can be
  /// stored and read back easily.
  /// </summary>
  public class Coverage
  {
    private readonly Dictionary<CoverageDay, CoverageDetail> Details = new Dictionary<CoverageDay, CoverageDetail>();

    /// <summary>
    /// Converts coverage entities stored in an entity dictionary into a coverage version.
    /// </summary>
    /// <param name="dictionary">Entity dictionary representation.</param>
    /// <returns>Converted entity.</returns>
    public static Coverage FromEntityDictionary(Dictionary<CoverageDay, eCoverageDetail> dictionary)
    {
      if (dictionary == null) {
        throw new ArgumentNullException(nameof(dictionary));
      }
      var retVal = new Coverage();
      foreach (var day in dictionary.Keys) {
        // StartTime and EndTime must both have values here; their dates are dropped again when Set
        // keeps only the time of day.
        retVal.Set(day, dictionary[day].StartTime.Value, dictionary[day].EndTime.Value);
      }
      return retVal;
    }

    /// <summary>
    /// Parses a string into coverage, throwing an exception on format mismatch.
    /// </summary>
    /// <param name="str">String to attempt to parse.</param>
    /// <returns>Parsed object.</returns>
    public static Coverage Parse(string str)
    {
      if (TryParse(str, out var coverage)) {
        return coverage;
      }
      throw new ArgumentException($"Cannot parse `{str}' as valid Coverage.");
    }

    /// <summary>
    /// Attempts to parse a coverage from a string.
    /// </summary>
    /// <param name="str">String to parse.</param>
    /// <param name="coverage">Parse result (may be incomplete on failure).</param>
    /// <returns>true on success.</returns>
    public static bool TryParse(string str, out Coverage coverage)
    {
      // Null, empty or whitespace text parses as an empty schedule with no covered days, and
      // counts as success.
      if (string.IsNullOrWhiteSpace(str)) {
        coverage = new Coverage();
        return true;
      }

      coverage = new Coverage();
      CoverageDay parsedDay;
      TimeSpan parsedStart, parsedEnd;
      // Items may be separated by ';', '|' or ',', and only '|' is written by ToString, so parsing
      // accepts more than it produces.
      foreach (var item in str.Split(';', '|', ',')) {
        // Splitting into at most two parts keeps the colons of the times in the second field, e.g.
        // "Monday:09:00-17:00" gives "Monday" and "09:00-17:00".
        var fields = item.Split(new[]{':'}, 2);
        if (fields.Length != 2) {
          return false;
        }
        var times = fields[1].Split(new[]{'-'}, 2);
        if (times.Length != 2) {
          return false;
        }
        // Enum.TryParse also accepts numeric text, so a day may be given by its number.
        if (!Enum.TryParse(fields[0], out parsedDay)) {
          return false;
        }
        if (!TimeSpan.TryParse(times[0], out parsedStart)) {
          return false;
        }
        if (!TimeSpan.TryParse(times[1], out parsedEnd)) {
          return false;
        }
        // Out-of-range times surface as ArgumentException from CoverageDetail and are turned into
        // a false result.
        try {
          coverage.Set(parsedDay, parsedStart, parsedEnd);
        } catch (ArgumentException) {
          // Days set before the failing item stay in the partial coverage that is handed back.
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Initialises a new instance of the <see cref="Coverage"/> class.
    /// </summary>
    public Coverage()
    {
    }

    /// <summary>
    /// Sets the given day to run from start to end.
    /// </summary>
    /// <param name="day">Day to set.</param>
    /// <param name="start">Start time.</param>
    /// <param name="end">End time.</param>
    public void Set(CoverageDay day, DateTime start, DateTime end)
    {
      // Only the time of day is kept; the date parts of start and end are discarded, so 3 May
      // 09:30 gives 09:30.
      Set(day, start - start.Date, end - end.Date);
    }

    /// <summary>
    /// Sets all-day coverage on the given day.
    /// </summary>
    /// <param name="day">Day to set.</param>
    public void SetAllDay(CoverageDay day)
    {
      Set(day, TimeSpan.Zero, TimeSpan.Zero);
    }

    /// <summary>
    /// Sets the given day to run from start to end.
    /// </summary>
    /// <param name="day">Day to set.</param>
    /// <param name="start">Start time.</param>
    /// <param name="end">End time.</param>
    public void Set(CoverageDay day, TimeSpan start, TimeSpan end)
    {
      // Setting a day that is already covered replaces its times.
      Details[day] = new CoverageDetail(start, end);
    }

    /// <summary>
    /// Removes the given day from coverage.
    /// </summary>
    /// <param name="day">Day to remove.</param>
    public void Unset(CoverageDay day)
    {
      Details.Remove(day);
    }

    /// <summary>
    /// Gets or sets the coverage start and end for the given CoverageDay (null when not covered).
    /// </summary>
    /// <param name="day">Day to obtain.</param>
    public (TimeSpan, TimeSpan)? this[CoverageDay day]
    {
      get {
        if (Details.TryGetValue(day, out var detail)) {
          return (detail.Start, detail.End);
        }
        return null;
      }
      set {
        // Assigning null removes the day rather than storing an empty entry.
        if (value == null) {
          Unset(day);
          return;
        }
        Set(day, value.Value.Item1, value.Value.Item2);
      }
    }

    /// <summary>
    /// Converts this coverage to a dictionary version that can be stored in the entity set, using the 
    /// correct entity class.
    /// </summary>
    /// <returns>Entity representation, as a key-value dictionary.</returns>
    public Dictionary<CoverageDay, eCoverageDetail> ToEntityDictionary()
    {
      // Times are stored as offsets from a fixed date, so 09:30 is stored as 1 Jan 1972 09:30 and
      // read back as 09:30.
      var epoch = new DateTime(1972, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
      var retVal = new Dictionary<CoverageDay, eCoverageDetail>();
      foreach (var key in Details.Keys) {
        var detail = Details[key];
        retVal[key] = new eCoverageDetail {
          Day = key.ToString(),
          StartTime = epoch + detail.Start,
          EndTime = epoch + detail.End
        };
      }
      return retVal;
    }

    /// <summary>
    /// Describes the coverage in human-readable form.
    /// </summary>
    /// <param name="brevity">Brief mode? 0=no, 1=shorter day names.</param>
    /// <returns>Human-readable description lines.</returns>
    public IEnumerable<string> GetHumanDescription(int brevity = 0)
    {
      return CoverageTools.GetHumanDescription(ToEntityDictionary(), brevity);
    }

    /// <summary>
    /// Formats the coverage.
    /// </summary>
    /// <returns>Formatted string.</returns>
    public override string ToString()
    {
      var list = new List<string>();
      foreach (var key in Details.Keys) {
        var detail = Details[key];
        // The hh format shows hours only up to 23, which matches the allowed range, and seconds
        // are dropped, so 09:30:45 is written as 09:30.
        list.Add($"{key}:{detail.Start:hh\\:mm}-{detail.End:hh\\:mm}");
      }
      return string.Join("|", list);
    }

    private class CoverageDetail
    {
      public CoverageDetail(TimeSpan start, TimeSpan end)
      {
        if (start < TimeSpan.Zero || start >= TimeSpan.FromHours(24)) {
          // Times must fall in [00:00, 24:00), so a value of 24:00 or more, or a negative one, is
          // rejected with ArgumentException; TryParse relies on this to report failure rather than
          // throw.
          throw new ArgumentException($"Start time out of bounds. Must be in range [00:00:00, 24:00:00) (given: {start}).", nameof(start));
        }
        if (end < TimeSpan.Zero || end >= TimeSpan.FromHours(24)) {
          throw new ArgumentException($"End time out of bounds. Must be in range [00:00:00, 24:00:00) (given: {end}).", nameof(end));
        }
        Start = start;
        End = end;
      }

      public TimeSpan Start { get; set; }
      public TimeSpan End { get; set; }
      /// <summary>
      /// Start and end both at midnight mean all-day coverage, so a zero-length window cannot be
      /// expressed separately.
      /// </summary>
      public bool AllDay { get => Start == TimeSpan.Zero && End == TimeSpan.Zero; }
    }
  }
}
