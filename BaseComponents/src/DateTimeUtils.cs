/*
 * Converts between Unix epoch milliseconds and DateTime values and turns dates into German display
 * text. The text comes in three kinds: fixed numeric patterns, German weekday and month names, and
 * relative labels such as "Heute" or "vor 3 Tagen". Most formatting methods first convert any
 * non-Local value with ToLocalTime, which treats Utc and Unspecified values as UTC. Each overload
 * taking a long goes through toDateTimeUtc and then calls its DateTime counterpart. The
 * relative-label methods read DateTime.Now on every call and depend on a SourcePageIs value, so
 * the same input can give different text on different pages and at different times. The string and
 * int name lookups are marked obsolete and sit beside the DateTime overloads that replace them.
 */
using System;
using System.Globalization;
using System.Linq;

namespace de.bravavex.vellania.dd.BaseComponents
{
    /// <summary>
    /// Stateless helpers: extension methods on DateTime, long and DateTimeOffset, plus a few plain
    /// static methods for names and composed date strings.
    /// </summary>
    public static class DateTimeUtils
    {
        #region Constants

        /// <summary>
        /// Every millisecond timestamp here counts from this UTC instant, so a value of 0 means
        /// 1970-01-01 00:00 UTC whatever the local zone is.
        /// </summary>
        private static readonly DateTime UnixTimeBase = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private const int DaysPerYear = 365;
        private const int DaysPerWeek = 7;
        private const int HoursPerDay = 24;
        private const int MinutesPerHour = 60;
        private const int SecondsPerMinute = 60;
        /// <summary>
        /// Returned by the obsolete name lookups for any input their switch does not match.
        /// </summary>
        private const string UnknownName = "NA";

        #endregion


        /// <summary>
        /// A fixed 24-hour span that IsYesterdayOf subtracts before it compares calendar days.
        /// </summary>
        private static readonly TimeSpan Days1 = TimeSpan.FromDays(1);

        /// <summary>
        /// These patterns are formatted with the current culture unless a provider is passed, so
        /// ':' becomes that culture's time separator and the MMMM patterns below use that culture's
        /// month names.
        /// </summary>
        private const string dateTimeFormatString = "dd.MM.yy, HH:mm";
        private const string timeFormatString = "HH:mm";
        private const string dateShortFormatString = "dd.MM.";
        private const string dateLongFormatString = "dd.MM.yy";
        private const string dateFullYearFormatString = "dd.MM.yyyy";
        private const string dateShortFormat_DayAndMonthFull = "d. MMMM";
        private const string dateShortFormat_DayAndMonthFullAndYear = "d. MMMM yyyy";
        /// <summary>
        /// The labels GetNamedDateStringRelativeToDate returns in place of the weekday-and-date
        /// text.
        /// </summary>
        private const string todayString = "Heute";
        private const string tomorrowString = "Morgen";
        private const string dayAfterTomorrowString = "Übermorgen";
        private const string yesterdayString = "Gestern";
        private const string dayBeforeYesterdayString = "Vor 2 Tagen";
        /// <summary>
        /// Appended after the day label by ToDDDateTimeLocalFormattedStringNamed; it holds the same
        /// pattern as timeFormatString.
        /// </summary>
        private const string dateTimeFormatStringNamed = "HH:mm";

        /// <summary>
        /// ToUniversalTime leaves Utc values as they are and treats Local and Unspecified values as
        /// local time. The cast then truncates toward zero, so 0.7 ms past the epoch gives 0.
        /// </summary>
        public static long toUtcMillis(this DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - UnixTimeBase).TotalMilliseconds;
        }

        /// <summary>
        /// The value is first built as UTC and then shifted into the machine's zone, so the result
        /// has Kind Local.
        /// </summary>
        public static DateTime toDateTimeLocal(this long timestampUtcMillis)
        {
            return timestampUtcMillis.toDateTimeUtc().ToLocalTime();
        }

        /// <summary>
        /// AddMilliseconds keeps the Utc Kind of the base, and negative values give instants before
        /// 1970. Values outside DateTime's range make AddMilliseconds throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime toDateTimeUtc(this long timestampUtcMillis)
        {
            return UnixTimeBase.AddMilliseconds(timestampUtcMillis);
        }

        /// <summary>
        /// Local values are formatted as they are, and all other kinds are converted first; for
        /// example, a local 3 May 2024 14:30 gives "03.05.24, 14:30". The sibling formatters below
        /// follow the same Kind check with other patterns.
        /// </summary>
        public static string toDDDateTimeLocalFormattedString(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
            {
                return dateTime.ToString(dateTimeFormatString);
            }
            else
            {
                return dateTime.ToLocalTime().ToString(dateTimeFormatString);
            }
        }

        public static string toDDDateTimeLocalFormattedString(this long timestampUtcMillis)
        {
            // toDateTimeUtc yields Kind Utc, so the Kind check in the overload it calls always
            // takes the ToLocalTime branch.
            return timestampUtcMillis.toDateTimeUtc().toDDDateTimeLocalFormattedString();
        }

        /// <summary>
        /// Gives text such as "3. Mai 2024", but the month name comes from the current culture
        /// because no provider is passed.
        /// </summary>
        public static string toDDDateLocalFormattedDayAndMonthFullAndYearString(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
            {
                return dateTime.ToString(dateShortFormat_DayAndMonthFullAndYear);
            }
            else
            {
                return dateTime.ToLocalTime().ToString(dateShortFormat_DayAndMonthFullAndYear);
            }
        }

        public static string toDDDateLocalFormattedDayAndMonthFullAndYearString(this long timestampUtcMillis)
        {
            return timestampUtcMillis.toDateTimeUtc().toDDDateLocalFormattedDayAndMonthFullAndYearString();
        }

        /// <summary>
        /// Day and month only with trailing dots, e.g. "03.05.", with no year.
        /// </summary>
        public static string toDDDateLocalFormattedString(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
            {
                return dateTime.ToString(dateShortFormatString);
            }
            else
            {
                return dateTime.ToLocalTime().ToString(dateShortFormatString);
            }
        }
        
        public static string toDDDateLocalFormattedString(this long timestampUtcMillis)
        {
            return timestampUtcMillis.toDateTimeUtc().toDDDateLocalFormattedString();
        }

        /// <summary>
        /// Same text as the full-year variant but without the year, e.g. "3. Mai".
        /// </summary>
        public static string toDDDateLocalFormattedDayAndMonthFullString(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
            {
                return dateTime.ToString(dateShortFormat_DayAndMonthFull);
            }
            else
            {
                return dateTime.ToLocalTime().ToString(dateShortFormat_DayAndMonthFull);
            }
        }
        
        /// <summary>
        /// Four-digit year, e.g. "03.05.2024", unlike the two-digit year of dateLongFormatString.
        /// </summary>
        public static string toDDDateLocalFormattedDateLongString(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
            {
                return dateTime.ToString(dateFullYearFormatString);
            }
            else
            {
                return dateTime.ToLocalTime().ToString(dateFullYearFormatString);
            }
        }
        
        /// <summary>
        /// Hours and minutes on a 24-hour clock, e.g. "09:05".
        /// </summary>
        public static string toDDTimeLocalFormattedString(this DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
            {
                return dateTime.ToString(timeFormatString);
            }
            else
            {
                return dateTime.ToLocalTime().ToString(timeFormatString);
            }
        }

        public static string toDDTimeLocalFormattedString(this long timestampUtcMillis)
        {
            return timestampUtcMillis.toDateTimeUtc().toDDTimeLocalFormattedString();
        }

        /// <summary>
        /// Builds a new German format each time, with abbreviated day names cut to their first two
        /// letters, so "ddd" gives e.g. "Mo" instead of the culture's own abbreviation.
        /// </summary>
        private static IFormatProvider TwoLetterDayFormatProvider
        {
            get
            {
                // GetCultureInfo returns a read-only culture, so the format info is cloned to get
                // a writable copy; otherwise setting AbbreviatedDayNames would throw.
                var localizedFormatInformation = (DateTimeFormatInfo) CultureInfo.GetCultureInfo("de-DE").DateTimeFormat.Clone();
                // DayNames starts with Sunday, and each name is cut to its first two characters,
                // e.g. "Sonntag" becomes "So".
                localizedFormatInformation.AbbreviatedDayNames = localizedFormatInformation.DayNames.Select(x => x.Substring(0, 2)).ToArray();
                return localizedFormatInformation;
            }
        }

        /// <summary>
        /// Same idea for months: each full German month name is cut to three letters, e.g. "März"
        /// becomes "Mär". The empty thirteenth month name is kept as is, because Substring would
        /// throw on it.
        /// </summary>
        private static IFormatProvider ThreeFirstLetterDayFormatProvider
        {
            get
            {
                var localizedFormatInformation = (DateTimeFormatInfo) CultureInfo.GetCultureInfo("de-DE").DateTimeFormat.Clone();
                var shortenedMonthNames = new string[localizedFormatInformation.MonthNames.Length];
                for (var i = 0; i < localizedFormatInformation.MonthNames.Length; i++)
                {
                    var currentMonthName = localizedFormatInformation.MonthNames[i];
                    if (currentMonthName.Length > 0)
                    {
                        currentMonthName = currentMonthName.Substring(0, 3);
                    }

                    shortenedMonthNames[i] = currentMonthName;
                }

                // "MMM" reads AbbreviatedMonthNames, so from here on it gives the cut names; "Mai"
                // already has exactly three letters and stays the same.
                localizedFormatInformation.AbbreviatedMonthNames = shortenedMonthNames;
                return localizedFormatInformation;
            }
        }
        
        /// <summary>
        /// Passing false as useUserOverride makes the names ignore any user changes to the system's
        /// regional settings; the weekday and full-month methods format with this instance.
        /// </summary>
        private static readonly CultureInfo germanCultureInfo = new CultureInfo("de-DE", false);

        [Obsolete("Use DateTime.ToString(\"dddd\") instead")]
        public static string GetLongLowerCaseWeekDayString(string weekday)
        {
            // Only the exact English DayOfWeek names match, case-sensitively; input like "monday"
            // or null returns UnknownName. Matches give capitalized German names such as "Montag".
            switch (weekday)
            {
                case "Monday":
                    return "Montag";
                case "Tuesday":
                    return "Dienstag";
                case "Wednesday":
                    return "Mittwoch";
                case "Thursday":
                    return "Donnerstag";
                case "Friday":
                    return "Freitag";
                case "Saturday":
                    return "Samstag";
                case "Sunday":
                    return "Sonntag";
            }

            return UnknownName;
        }

        public static string GetLongLowerCaseWeekDayString(DateTime dateTime)
        {
            // "dddd" with the German culture gives the full day name, e.g. "Mittwoch".
            return dateTime.ToString("dddd", germanCultureInfo);
        }
        
        [Obsolete("Use DateTime.ToString(\"dddd\").ToUpper() instead")]
        public static string GetLongUpperCaseWeekDayString(string weekday)
        {
            // Same table as the lowercase-named lookup, but with every name in capitals; unmatched
            // input returns UnknownName.
            switch (weekday)
            {
                case "Monday":
                    return "MONTAG";
                case "Tuesday":
                    return "DIENSTAG";
                case "Wednesday":
                    return "MITTWOCH";
                case "Thursday":
                    return "DONNERSTAG";
                case "Friday":
                    return "FREITAG";
                case "Saturday":
                    return "SAMSTAG";
                case "Sunday":
                    return "SONNTAG";
            }

            return UnknownName;
        }
        
        public static string GetLongUpperCaseWeekDayString(DateTime dateTime)
        {
            // ToUpper uses the current culture's casing rules, e.g. "Samstag" becomes "SAMSTAG".
            return dateTime.ToString("dddd", germanCultureInfo).ToUpper();
        }

        [Obsolete("Use DateTime.ToString(\"ddd\") instead")]
        public static string getLocalizedShortString(string weekday)
        {
            // Returns the two-letter German abbreviation, e.g. "Friday" gives "Fr"; unmatched
            // input returns UnknownName.
            switch (weekday)
            {
                case "Monday":
                    return "Mo";
                case "Tuesday":
                    return "Di";
                case "Wednesday":
                    return "Mi";
                case "Thursday":
                    return "Do";
                case "Friday":
                    return "Fr";
                case "Saturday":
                    return "Sa";
                case "Sunday":
                    return "So";
            }
            return UnknownName;
        }

        public static string getLocalizedShortString(DateTime dateTime)
        {
            // The property builds a new format provider on every call, so a Thursday always gives
            // "Do", whatever the culture's own abbreviation is.
            return dateTime.ToString("ddd", TwoLetterDayFormatProvider);
        }
        
        [Obsolete("Use DateTime.ToString(\"MMMM\").ToUpper() instead")]
        public static string GetLongUpperCaseMonthString(int month)
        {
            // Only 1 to 12 are mapped; 0, 13 and negative values fall to default and return
            // UnknownName.
            switch(month)
            {
                case 1:
                    return "JANUAR";
                case 2:
                    return "FEBRUAR";
                case 3:
                    return "MÄRZ";
                case 4:
                    return "APRIL";
                case 5:
                    return "MAI";
                case 6:
                    return "JUNI";
                case 7:
                    return "JULI";
                case 8:
                    return "AUGUST";
                case 9:
                    return "SEPTEMBER";
                case 10:
                    return "OKTOBER";
                case 11:
                    return "NOVEMBER";
                case 12:
                    return "DEZEMBER";
                default:
                    return UnknownName;
            }
        }
        
        public static string GetLongUpperCaseMonthString(DateTime dateTime)
        {
            // The full German month name in capitals, e.g. March gives "MÄRZ".
            return dateTime.ToString("MMMM", germanCultureInfo).ToUpper();
        }

        [Obsolete("Use DateTime.ToString(\"MMM\") instead")]
        public static string GetShortLowerCaseMonthString(int month)
        {
            switch(month)
            {
                case 1:
                    return "Jan";
                case 2:
                    return "Feb";
                case 3:
                    return "Mär";
                case 4:
                    return "Apr";
                case 5:
                    return "Mai";
                case 6:
                    return "Jun";
                case 7:
                    return "Jul";
                case 8:
                    return "Aug";
                case 9:
                    return "Sep";
                case 10:
                    return "Okt";
                case 11:
                    return "Nov";
                case 12:
                    return "Dez";
                default:
                    return UnknownName;
            }
        }
        
        public static string GetShortLowerCaseMonthString(DateTime dateTime)
        {
            // Uses the provider that cuts month names to three letters, e.g. October gives "Okt".
            return dateTime.ToString("MMM", ThreeFirstLetterDayFormatProvider);
        }

        /// <summary>
        /// Turns a date into "Heute", "Morgen", "Übermorgen" and, on MyDeliveries only, "Gestern"
        /// or "Vor 2 Tagen"; any other date, and every date on ArchivedDeliveries, gets weekday and
        /// date such as "Mo, 03.".
        /// </summary>
        public static string GetNamedDateStringRelativeToDate(this DateTime dateTime, SourcePageIs page)
        {
            // A Local value is left as it is; Utc and Unspecified values are shifted into local
            // time before the calendar fields are compared.
            dateTime = dateTime.ToLocalTime();
            // Now is read once, so all five reference days come from the same moment. AddDays
            // crosses month and year ends, e.g. on 31 December tomorrow is 1 January of the next
            // year, which is why the year is compared too.
            var today = DateTime.Now;
            var tomorrow = today.AddDays(1);
            var dayAfterTomorrow = today.AddDays(2);
            var yesterday = today.AddDays(-1);
            var dayBeforeTomorrow = today.AddDays(-2);
            // Default text built before any check, e.g. "Mo, 03.05." for a Monday on 3 May; it
            // stays unless one of the day checks below overwrites it.
            var nameDate = getLocalizedShortString(dateTime) + ", "
                                                             + toDDDateLocalFormattedString(dateTime);
            // Archived deliveries always get the plain weekday and date, with no relative label.
            if (page.Equals(SourcePageIs.ArchivedDeliveries))
            {
                return nameDate;
            }
            // Compares calendar fields, not time spans, so late yesterday and early today count as
            // different days regardless of the hours between them.
            if (dateTime.Day.Equals(today.Day))
            {
                if (dateTime.Month.Equals(today.Month))
                {
                    if (dateTime.Year.Equals(today.Year))
                    {
                        nameDate = todayString;
                    }
                }
            }
            //Check tomorrow
            if (dateTime.Day.Equals(tomorrow.Day))
            {
                if (dateTime.Month.Equals(tomorrow.Month))
                {
                    if (dateTime.Year.Equals(tomorrow.Year))
                    {
                        nameDate = tomorrowString;
                    }
                }
            }
            //check dayAfterTomorrow
            if (dateTime.Day.Equals(dayAfterTomorrow.Day))
            {
                if (dateTime.Month.Equals(dayAfterTomorrow.Month))
                {
                    if (dateTime.Year.Equals(dayAfterTomorrow.Year))
                    {
                        nameDate = dayAfterTomorrowString;
                    }
                }
            }
            // Only MyDeliveries gets labels for past days; on other pages yesterday and the day
            // before keep the weekday-and-date text. The reference days are all different, so at
            // most one label can match.
            if (page.Equals(SourcePageIs.MyDeliveries))
            {
                //Check yesterday
                if (dateTime.Day.Equals(yesterday.Day))
                {
                    if (dateTime.Month.Equals(yesterday.Month))
                    {
                        if (dateTime.Year.Equals(yesterday.Year))
                        {
                            nameDate = yesterdayString;
                        }
                    }
                }
                //check dayBeforeTomorrow
                if (dateTime.Day.Equals(dayBeforeTomorrow.Day))
                {
                    if (dateTime.Month.Equals(dayBeforeTomorrow.Month))
                    {
                        if (dateTime.Year.Equals(dayBeforeTomorrow.Year))
                        {
                            nameDate = dayBeforeYesterdayString;
                        }
                    }
                }
            }

            return nameDate;
        }

        public static string ToDDDateTimeLocalFormattedStringNamed(this DateTime dateTime, SourcePageIs page)
        {
            // The input is already local here, so ToLocalTime on a Local value leaves it unchanged
            // in the call below.
            var localTime = dateTime.ToLocalTime();
            var date = localTime.GetNamedDateStringRelativeToDate(page);
            // The time uses the same local value as the date label, giving e.g. "Morgen, 09:15".
            var time = localTime.ToString(dateTimeFormatStringNamed);
            return date + ", " + time;
        }
        

        public static string ToDDDateTimeLocalFormattedStringNamed(this long timestampUtcMillis, SourcePageIs page)
        {
            // The UTC value is turned into local time inside the named formatter before the label
            // is chosen.
            return timestampUtcMillis.toDateTimeUtc().ToDDDateTimeLocalFormattedStringNamed(page);
        }
        
        private static bool SameDate(DateTime a, DateTime b)
        {
            // Both values are brought to local time before their calendar fields are compared;
            // Unspecified values are treated as UTC by ToLocalTime.
            var aLocal = a.ToLocalTime();
            var bLocal = b.ToLocalTime();
            return aLocal.Day == bLocal.Day && aLocal.Month == bLocal.Month && aLocal.Year == bLocal.Year;
        }
        /// <summary>
        /// True for any moment up to now minus one day, and for anything later on yesterday's
        /// calendar date.
        /// </summary>
        private static bool IsYesterdayOrEarlier(this DateTime dateTime)
        {
            var yesterday = DateTime.Now.AddDays(-1);
            // Example: at Wednesday 10:00, yesterday is Tuesday 10:00; Tuesday 18:00 is later than
            // that but on the same date, so it counts, while Wednesday 08:00 does not.
            return DateTime.Compare(dateTime, yesterday) <= 0 || SameDate(dateTime, yesterday);
        }
        public static string ToNamedAppointmentDate(this DateTime appointmentDate, SourcePageIs page)
        {
            // On MyDeliveries, past appointments show only the day label without a time.
            if (page.Equals(SourcePageIs.MyDeliveries) && IsYesterdayOrEarlier(appointmentDate))
            {
                // Gives just the label, e.g. "Gestern", because a past appointment's time is not
                // shown on this page.
                return appointmentDate.GetNamedDateStringRelativeToDate(page);
            }

            // Other pages and future dates get label and time, e.g. "Heute, 14:30"; both parts
            // convert the value to local time themselves.
            return appointmentDate.GetNamedDateStringRelativeToDate(page) + ", " + appointmentDate.toDDTimeLocalFormattedString();
        }
        
        [Obsolete("Use ToNamedAppointmentDate(DateTime, SourcePageIs) instead")]
        public static string ToNamedAppointmentDate(this string appointmentDate, SourcePageIs page)
        {
            // Only null is rejected here; an empty or comma-free string yields a single part and
            // comes back unchanged below.
            if (appointmentDate == null)
            {
                throw new ArgumentException("Value must be a non-empty, well-formatted date string.",
                    appointmentDate);
            }

            // appointmentDateString can be a combined string of date- and timepoints.
            // We want to seperate Date and Time and use the date for conversion.
            var dateParts = appointmentDate.Split(',');
            // Anything that does not split into exactly one date part and one time part is
            // returned unchanged.
            if (!dateParts.Length.Equals(2))
            {
                return appointmentDate;
            }

            // dateParts must at least have 2 entries!
            var datePart = dateParts[0];
            // The time part keeps its leading space, so "03.05., 14:30" becomes e.g. "Heute,
            // 14:30" once it is joined after ",".
            var timePart = dateParts[1];

            try
            {
                // The "dd.MM." format carries no year, so parsing assumes the current year.
                var formattedDate = DateTime.ParseExact(datePart, dateShortFormatString, null);
                // OpenDeliveries, DeliveryDetails and the final fallback differ only in the page
                // passed on; each returns label plus time.
                if (page.Equals(SourcePageIs.OpenDeliveries))
                {
                    return formattedDate.GetNamedDateStringRelativeToDate(SourcePageIs.OpenDeliveries) + "," + timePart;
                }

                if (page.Equals(SourcePageIs.MyDeliveries))
                {
                    var realYesterday = DateTime.Now.AddDays(-1);
                    // Dates at or before this moment yesterday, or on yesterday's calendar date,
                    // return the label without the time part.
                    if (DateTime.Compare(formattedDate, realYesterday) <= 0 ||
                        formattedDate.Day == realYesterday.Day && formattedDate.Month == realYesterday.Month &&
                        formattedDate.Year == realYesterday.Year)
                    {
                        return formattedDate.GetNamedDateStringRelativeToDate(SourcePageIs.MyDeliveries);
                    }

                    return formattedDate.GetNamedDateStringRelativeToDate(SourcePageIs.MyDeliveries) + "," + timePart;
                }

                if (page.Equals(SourcePageIs.DeliveryDetails))
                {
                    return formattedDate.GetNamedDateStringRelativeToDate(SourcePageIs.DeliveryDetails) + "," + timePart;
                }

                // Any other page value is formatted as ArchivedDeliveries, so it always gets
                // weekday and date, never a relative label.
                return formattedDate.GetNamedDateStringRelativeToDate(SourcePageIs.ArchivedDeliveries) + "," + timePart;
            }
            catch (FormatException)
            {
                return appointmentDate;
            }
        }

        public static string GetUpperCaseDateStringWithLongNamedDayOfWeekAndMonth(DateTime dateTime)
        {
            dateTime = dateTime.ToLocalTime();

            var weekDay = GetLongUpperCaseWeekDayString(dateTime);
            var month = GetLongUpperCaseMonthString(dateTime);

            // Day has no leading zero, e.g. "MONTAG, 3. MÄRZ".
            return weekDay + ", " + dateTime.Day + ". " + month;
        }

        public static string GetLowerCaseDateStringWithShortNamedDayOfWeekAndMonth(DateTime dateTime)
        {
            dateTime = dateTime.ToLocalTime();

            var weekDay = getLocalizedShortString(dateTime);
            var month = GetShortLowerCaseMonthString(dateTime);

            // Two-letter weekday, unpadded day and three-letter month, e.g. "Mo, 3. Mär".
            return weekDay + ", " + dateTime.Day + ". " + month;
        }

        /// <summary>
        /// Checks whether the first value falls on the calendar day one day before the second one.
        /// </summary>
        private static bool IsYesterdayOf(this DateTime yesterdayDateTime, DateTime todayDateTime)
        {
            // A fixed 24 hours is subtracted and then the dates are compared in UTC; near midnight
            // the local and UTC dates can differ.
            return yesterdayDateTime.IsSameDayAs(todayDateTime.Subtract(Days1));
        }

        /// <summary>
        /// Compares UTC calendar dates, so near midnight the result can differ from the local date
        /// shown to the user.
        /// </summary>
        private static bool IsSameDayAs(this DateTime dateTime1, DateTime dateTime2)
        {
            var dateTimeUtc1 = dateTime1.ToUniversalTime();
            var dateTimeUtc2 = dateTime2.ToUniversalTime();

            return dateTimeUtc1.Day == dateTimeUtc2.Day
                   && dateTimeUtc1.Month == dateTimeUtc2.Month
                   && dateTimeUtc1.Year == dateTimeUtc2.Year;
        }

        /// <summary>
        /// Produces German relative text such as "vor 3 Tagen"; a moment in the future also gives
        /// "gerade", with an error logged.
        /// </summary>
        public static string GetAsReadableElapsedTimeTo(this DateTime dateTime, DateTime currentDateTime)
        {
            // The difference is positive when dateTime lies in the past, relative to
            // currentDateTime.
            var timeDifference = currentDateTime.Subtract(dateTime);
            if (timeDifference.Ticks < 0)
            {
                Logger.Error($"Time difference ({currentDateTime} - {dateTime}) is negative (${timeDifference})");
                return "gerade";
            }

            // Checked before the minute and hour rules, so a time on the previous day, even a few
            // minutes ago, shows as "gestern, HH:mm Uhr".
            if (dateTime.IsYesterdayOf(currentDateTime))
            {
                return $"gestern, {dateTime.toDDTimeLocalFormattedString()} Uhr";
            }

            // Under 60 seconds gives "gerade", unless the yesterday check above already matched
            // across midnight.
            if (timeDifference.TotalSeconds < SecondsPerMinute)
            {
                return "gerade";
            }

            // Convert.ToInt32 rounds to the nearest integer with ties going to the even number, so
            // 59.6 minutes becomes 60 and falls through to the hour rule.
            if (Convert.ToInt32(timeDifference.TotalMinutes) < MinutesPerHour)
            {
                var correctTimeDiff = Convert.ToInt32(timeDifference.TotalMinutes);
                var timeStringMinute = correctTimeDiff == 1 ? "Minute" : "Minuten";
                return $"vor {correctTimeDiff} {timeStringMinute}";
            }
            if (timeDifference.TotalHours < HoursPerDay)
            {
                // Rounding can produce e.g. "vor 24 Stunden" for 23.6 hours, because the check
                // before it used the unrounded value.
                var correctTimeDiff = Convert.ToInt32(timeDifference.TotalHours);
                var timeStringHour = correctTimeDiff == 1 ? "Stunde" : "Stunden";
                return $"vor {correctTimeDiff} {timeStringHour}";
            }
            // Example: 3.4 days rounds to 3, giving "vor 3 Tagen"; 6.6 days rounds to 7 and falls
            // through to the week rule.
            if (Convert.ToInt32(timeDifference.TotalDays) < DaysPerWeek)
            {
                var correctTimeDiff = Convert.ToInt32(timeDifference.TotalDays);
                var timeStringDay = correctTimeDiff == 1 ? "Tag" : "Tagen";
                return $"vor {correctTimeDiff} {timeStringDay}";
            }
            // Rounded day counts 7 to 29 give 1 to 4 weeks, e.g. 7 days gives "vor 1 Woche" and 29
            // gives "vor 4 Wochen".
            if (Convert.ToInt32(timeDifference.TotalDays) <= 29)
            {
                // Integer division by 7 gives whole weeks; e.g. 20 days becomes "vor 2 Wochen".
                var correctTimeDiff = Convert.ToInt32(timeDifference.TotalDays) / DaysPerWeek;
                var timeStringWeek = correctTimeDiff == 1 ? "Woche" : "Wochen";
                return $"vor {correctTimeDiff} {timeStringWeek}";
            }
            // Rounded day counts 30 to 364 give 1 to 12 months; 364 / 30 gives "vor 12 Monaten".
            if (Convert.ToInt32(timeDifference.TotalDays) < DaysPerYear)
            {
                // Months are counted as 30 days; e.g. 100 days becomes "vor 3 Monaten".
                var correctTimeDiff = Convert.ToInt32(timeDifference.TotalDays) / 30;
                var timeStringMonth = correctTimeDiff == 1 ? "Monat" : "Monaten";
                return $"vor {correctTimeDiff} {timeStringMonth}";
            }

            {
                // Years are counted as 365 days; e.g. 800 days becomes "vor 2 Jahren".
                var correctTimeDiff = Convert.ToInt32(timeDifference.TotalDays) / DaysPerYear;
                var timeStringYear = correctTimeDiff == 1 ? "Jahr" : "Jahren";
                return $"vor {correctTimeDiff} {timeStringYear}";
            }
        }

        public static DateTime ToDateTimeLocal(this DateTimeOffset dateTimeOffset)
        {
            // LocalDateTime converts the offset's instant to the machine's zone and returns it
            // with Kind Local.
            return dateTimeOffset.LocalDateTime;
        }
        
        public static DateTimeOffset ToDateTimeOffsetUtc(this long timestampUtcMillis)
        {
            // The Utc-kind DateTime is implicitly converted to a DateTimeOffset with a zero
            // offset.
            return UnixTimeBase.AddMilliseconds(timestampUtcMillis);
        }
    }
}
