/*
 * Assigns each mail or report message to a date-labelled bucket, or to no bucket. GetBucket
 * filters by message class, picks a date with TryGetComparableDate, and drops dates outside the
 * configured inclusive range. It then hands the remaining day to BucketLabel, which formats it
 * according to the configured interval and naming. Every setting is read from StaticClass on each
 * call, so changing one between messages changes later labels. A null result means the message
 * gets no bucket.
 */
using System;
using System.Globalization;
using System.Linq;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;

namespace SplitTool.Engine
{
    /// <summary>
    /// Date range strategy.
    /// </summary>
    public sealed class DateRangeSplitStrategy : ISplitStrategy
    {
        public string GetBucket(object extractedItem, MessageInfo messageInfo, PersonalStorage sourceStore, FolderInfo containingFolder)
        {
            if (messageInfo == null) return null;
            var mc = messageInfo.MessageClass ?? string.Empty;
            // The message class is matched as a case-insensitive substring, so classes such as
            // IPM.Note.SMIME pass, while IPM.Appointment returns null.
            if (mc.IndexOf("IPM.Note", StringComparison.OrdinalIgnoreCase) < 0 &&
                mc.IndexOf("REPORT", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return null;
            }

            var mail = extractedItem as MapiMessage;
            // An item that is not a MapiMessage has no date to test, so it lands in "Unknown" only
            // when no-date items are included.
            if (mail == null)
            {
                return StaticClass.DateRangeIncludeNoDate ? "Unknown" : null;
            }

            var chosen = TryGetComparableDate(mail);
            if (chosen == null)
            {
                // This is reached when neither time is set or reading them threw.
                return StaticClass.DateRangeIncludeNoDate ? "NoDate" : null;
            }

            var d = chosen.Value.Date;
            // Only calendar days are compared and both ends are inclusive, so a message at 23:59
            // on the end day stays in the range.
            if (d < StaticClass.DateRangeStart.Date || d > StaticClass.DateRangeEnd.Date)
            {
                return null;
            }

            return BucketLabel(d);
        }

        private static DateTime? TryGetComparableDate(MapiMessage mail)
        {
            if (mail == null) return null;
            try
            {
                // A null setting behaves like DeliveryTime. Each branch only chooses which of two
                // times to try first, and default(DateTime) counts as unset. The LastModifiedTime
                // branch uses the same order as the default branch.
                var field = StaticClass.DateRangeDateField ?? "DeliveryTime";
                if (field == "CreationTime")
                {
                    // CreationTime tries ClientSubmitTime first and falls back to DeliveryTime.
                    if (mail.ClientSubmitTime != default(DateTime))
                        return mail.ClientSubmitTime;
                    if (mail.DeliveryTime != default(DateTime))
                        return mail.DeliveryTime;
                }
                else if (field == "LastModifiedTime")
                {
                    if (mail.DeliveryTime != default(DateTime))
                        return mail.DeliveryTime;
                    if (mail.ClientSubmitTime != default(DateTime))
                        return mail.ClientSubmitTime;
                }
                else
                {
                    if (mail.DeliveryTime != default(DateTime))
                        return mail.DeliveryTime;
                    if (mail.ClientSubmitTime != default(DateTime))
                        return mail.ClientSubmitTime;
                }
            }
            catch
            {
                // An exception while reading the properties is treated like a missing date, so
                // GetBucket returns "NoDate" or null.
                return null;
            }

            return null;
        }

        private string BucketLabel(DateTime d)
        {
            // Null settings fall back to Daily and Auto. Any interval not matched below, Daily
            // included, takes the default case.
            var interval = StaticClass.DateRangeInterval ?? "Daily";
            var naming = StaticClass.DateRangeNaming ?? "Auto";

            switch (interval)
            {
                case "Weekly":
                {
                    var cal = CultureInfo.InvariantCulture.Calendar;
                    // Weeks start on Monday under FirstFourDayWeek, and the label joins the date's
                    // calendar year with a two-digit week. For example, 2024-03-15 is week 11,
                    // giving "2024_W11".
                    var week = cal.GetWeekOfYear(d, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                    // A naming override replaces the week label entirely, so all weeks of one
                    // month share a single bucket.
                    if (naming == "MonthYear")
                    {
                        return BucketNameHelper.NormalizeBucketName(d.ToString("yyyy_MM", CultureInfo.InvariantCulture), "date_range", 80);
                    }

                    if (naming == "QuarterYear")
                    {
                        // Integer division maps months to quarters: March gives (3-1)/3+1 = 1
                        // (Q1), and October gives 9/3+1 = 4 (Q4).
                        var q = ((d.Month - 1) / 3) + 1;
                        return BucketNameHelper.NormalizeBucketName(string.Format(CultureInfo.InvariantCulture, "{0:yyyy}_Q{1}", d, q), "date_range", 80);
                    }

                    return BucketNameHelper.NormalizeBucketName(string.Format(CultureInfo.InvariantCulture, "{0:yyyy}_W{1:00}", d, week), "date_range", 80);
                }
                case "Monthly":
                    if (naming == "QuarterYear")
                    {
                        var q = ((d.Month - 1) / 3) + 1;
                        return BucketNameHelper.NormalizeBucketName(string.Format(CultureInfo.InvariantCulture, "{0:yyyy}_Q{1}", d, q), "date_range", 80);
                    }

                    return BucketNameHelper.NormalizeBucketName(d.ToString("yyyy_MM", CultureInfo.InvariantCulture), "date_range", 80);
                case "Quarterly":
                {
                    var q = ((d.Month - 1) / 3) + 1;
                    if (naming == "MonthYear")
                    {
                        return BucketNameHelper.NormalizeBucketName(d.ToString("yyyy_MM", CultureInfo.InvariantCulture), "date_range", 80);
                    }

                    return BucketNameHelper.NormalizeBucketName(string.Format(CultureInfo.InvariantCulture, "{0:yyyy}_Q{1}", d, q), "date_range", 80);
                }
                case "Custom":
                {
                    // n is at least 1, so a zero or negative day count cannot divide by zero.
                    // Periods are counted from the range start, not from calendar boundaries. With
                    // a start of 2024-01-01, n = 7 and d = 2024-01-16, we get 15/7 = 2.14, floored
                    // to 2. The period starts on 2024-01-15, giving the label "2024_01_15_+7d".
                    var n = Math.Max(1, StaticClass.DateRangeCustomDays);
                    var rangeStart = StaticClass.DateRangeStart.Date;
                    var periodIndex = (int)Math.Floor((d - rangeStart).TotalDays / n);
                    // A date before the range start is clamped into the first period.
                    if (periodIndex < 0) periodIndex = 0;
                    var periodStart = rangeStart.AddDays(periodIndex * n);
                    if (naming == "MonthYear")
                    {
                        return BucketNameHelper.NormalizeBucketName(periodStart.ToString("yyyy_MM", CultureInfo.InvariantCulture), "date_range", 80);
                    }

                    if (naming == "QuarterYear")
                    {
                        var q = ((periodStart.Month - 1) / 3) + 1;
                        return BucketNameHelper.NormalizeBucketName(string.Format(CultureInfo.InvariantCulture, "{0:yyyy}_Q{1}", periodStart, q), "date_range", 80);
                    }

                    return BucketNameHelper.NormalizeBucketName(string.Format(CultureInfo.InvariantCulture, "{0:yyyy_MM_dd}_+{1}d", periodStart, n), "date_range", 80);
                }
                default:
                {
                    if (naming == "MonthYear")
                    {
                        return BucketNameHelper.NormalizeBucketName(d.ToString("yyyy_MM", CultureInfo.InvariantCulture), "date_range", 80);
                    }

                    if (naming == "QuarterYear")
                    {
                        var q = ((d.Month - 1) / 3) + 1;
                        return BucketNameHelper.NormalizeBucketName(string.Format(CultureInfo.InvariantCulture, "{0:yyyy}_Q{1}", d, q), "date_range", 80);
                    }

                    // Daily and any unrecognised interval use one bucket per calendar day.
                    return BucketNameHelper.NormalizeBucketName(d.ToString("yyyy_MM_dd", CultureInfo.InvariantCulture), "date_range", 80);
                }
            }
        }
    }
}
