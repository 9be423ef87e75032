/*
 * Decides which output bucket a message extracted from a PST belongs to, using search settings
 * read from static fields of StaticClass. GetBucket reads the query mode (Basic or Advanced) and
 * the output mode. In per-rule output it asks MatchBasicRuleBucket or MatchAdvancedRuleBucket for
 * the first rule the message hits. Otherwise it asks EvaluateBasic or EvaluateAdvanced for a
 * yes/no answer and returns either the matched bucket or the others bucket. All text tests go
 * through Contains, a case-insensitive substring search, and every returned name passes through
 * BucketNameHelper.NormalizeBucketName.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SplitTool;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
    public sealed class SearchFilterSplitStrategy : ISplitStrategy
    {
        public string GetBucket(object extractedItem, MessageInfo messageInfo, PersonalStorage sourceStore, FolderInfo containingFolder)
        {
            // Items that are not MapiMessage instances, null included, go straight to the others
            // bucket without consulting the filter.
            var mail = extractedItem as MapiMessage;
            if (mail == null)
                return BucketNameHelper.NormalizeBucketName(StaticClass.OthersBucketName, "others", 80);

            // Null settings fall back to Basic and SinglePstPerFilter; any output mode other than
            // exactly MultiplePstPerRule takes the matched/others path below.
            var queryMode = StaticClass.SearchFilterQueryMode ?? "Basic";
            var outputMode = StaticClass.SearchFilterOutputMode ?? "SinglePstPerFilter";

            if (outputMode == "MultiplePstPerRule")
            {
                var ruleBucket = queryMode == "Advanced"
                    ? MatchAdvancedRuleBucket(mail)
                    : MatchBasicRuleBucket(mail);

                // A message that no rule hits (null name) lands in the others bucket, so every
                // mail gets some bucket.
                return string.IsNullOrEmpty(ruleBucket)
                    ? BucketNameHelper.NormalizeBucketName(StaticClass.OthersBucketName, "others", 80)
                    : BucketNameHelper.NormalizeBucketName(ruleBucket, "others", 80);
            }

            var matched = queryMode == "Advanced"
                ? EvaluateAdvanced(mail)
                : EvaluateBasic(mail);

            return matched
                ? BucketNameHelper.NormalizeBucketName("matched", "matched", 80)
                : BucketNameHelper.NormalizeBucketName(StaticClass.OthersBucketName, "others", 80);
        }

        /// <summary>
        /// Returns the name of the first configured criterion the message satisfies, testing
        /// subject, sender, recipients, date range and attachments in that order. Unlike
        /// EvaluateBasic, the AND/OR logic setting is ignored and one hit is enough; null when
        /// nothing matches.
        /// </summary>
        private string MatchBasicRuleBucket(MapiMessage mail)
        {
            if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterSubjectContains) &&
                Contains(mail.Subject, StaticClass.SearchFilterSubjectContains))
                return "rule_subject";

            if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterFrom) &&
                Contains(FirstNonEmpty(mail.SenderSmtpAddress, mail.SenderEmailAddress, mail.SenderName), StaticClass.SearchFilterFrom))
                return "rule_from";

            if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterTo) &&
                Contains(mail.DisplayTo, StaticClass.SearchFilterTo))
                return "rule_to";

            if (StaticClass.SearchFilterUseDateRange)
            {
                // Delivery time is used when set, otherwise submit time; only dates are compared,
                // so both range ends are inclusive whole days, e.g. a range ending on day 3 keeps
                // a message delivered late on day 3.
                var sent = (mail.DeliveryTime != default(DateTime) ? mail.DeliveryTime : mail.ClientSubmitTime).Date;
                if (sent >= StaticClass.SearchFilterDateFrom.Date && sent <= StaticClass.SearchFilterDateTo.Date)
                    return "rule_date_range";
            }

            // An attachment mode of Any, null or any other value adds no criterion.
            var attachmentMode = StaticClass.SearchFilterAttachment ?? "Any";
            if (attachmentMode == "Has" && AttachmentCount(mail) > 0)
                return "rule_has_attachment";
            if (attachmentMode == "None" && AttachmentCount(mail) == 0)
                return "rule_no_attachment";

            return null;
        }

        /// <summary>
        /// Splits the advanced text into terms and returns a bucket named after the first term the
        /// message satisfies, or null for empty text or no hit.
        /// </summary>
        private string MatchAdvancedRuleBucket(MapiMessage mail)
        {
            var raw = (StaticClass.SearchFilterAdvancedText ?? string.Empty).Trim();
            if (raw.Length == 0)
                return null;

            string[] terms;
            // OR is tested before AND here, the reverse of EvaluateAdvanced, so text with both,
            // like 'a AND b OR c', splits into 'a AND b' and 'c', and the first piece is tested as
            // one term with the AND kept inside it.
            if (Regex.IsMatch(raw, @"\s+OR\s+", RegexOptions.IgnoreCase))
                terms = SplitByKeyword(raw, "OR");
            else if (Regex.IsMatch(raw, @"\s+AND\s+", RegexOptions.IgnoreCase))
                terms = SplitByKeyword(raw, "AND");
            else
                terms = new[] { raw };

            for (var i = 0; i < terms.Length; i++)
            {
                if (EvaluateAdvancedTerm(mail, terms[i]))
                    return "rule_" + SanitizeRuleName(terms[i]);
            }

            return null;
        }

        /// <summary>
        /// Collects one boolean per configured criterion and combines them with AND by default, or
        /// with OR when the logic setting equals Or in any letter case.
        /// </summary>
        private bool EvaluateBasic(MapiMessage mail)
        {
            var checks = new List<bool>();

            if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterSubjectContains))
                checks.Add(Contains(mail.Subject, StaticClass.SearchFilterSubjectContains));

            if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterFrom))
                checks.Add(Contains(FirstNonEmpty(mail.SenderSmtpAddress, mail.SenderEmailAddress, mail.SenderName), StaticClass.SearchFilterFrom));

            if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterTo))
                checks.Add(Contains(mail.DisplayTo, StaticClass.SearchFilterTo));

            if (StaticClass.SearchFilterUseDateRange)
            {
                var sent = (mail.DeliveryTime != default(DateTime) ? mail.DeliveryTime : mail.ClientSubmitTime).Date;
                checks.Add(sent >= StaticClass.SearchFilterDateFrom.Date && sent <= StaticClass.SearchFilterDateTo.Date);
            }

            var attachmentMode = StaticClass.SearchFilterAttachment ?? "Any";
            if (attachmentMode == "Has")
                checks.Add(AttachmentCount(mail) > 0);
            else if (attachmentMode == "None")
                checks.Add(AttachmentCount(mail) == 0);

            // Without this check the AND loop below would return true for an empty list, so with
            // no criteria configured no message matches.
            if (checks.Count == 0)
                return false;

            var useOr = string.Equals(StaticClass.SearchFilterBasicLogic, "Or", StringComparison.OrdinalIgnoreCase);
            if (useOr)
            {
                for (var i = 0; i < checks.Count; i++)
                    if (checks[i]) return true;
                return false;
            }

            for (var i = 0; i < checks.Count; i++)
                if (!checks[i]) return false;
            return true;
        }

        private bool EvaluateAdvanced(MapiMessage mail)
        {
            var raw = (StaticClass.SearchFilterAdvancedText ?? string.Empty).Trim();
            if (raw.Length == 0)
                return false;

            // AND takes precedence: text containing AND anywhere is split only on AND, so 'a OR b
            // AND c' requires both 'a OR b' (tested as one literal term) and 'c'.
            if (Regex.IsMatch(raw, @"\s+AND\s+", RegexOptions.IgnoreCase))
            {
                var terms = SplitByKeyword(raw, "AND");
                for (var i = 0; i < terms.Length; i++)
                    if (!EvaluateAdvancedTerm(mail, terms[i])) return false;
                return true;
            }

            if (Regex.IsMatch(raw, @"\s+OR\s+", RegexOptions.IgnoreCase))
            {
                var terms = SplitByKeyword(raw, "OR");
                for (var i = 0; i < terms.Length; i++)
                    if (EvaluateAdvancedTerm(mail, terms[i])) return true;
                return false;
            }

            return EvaluateAdvancedTerm(mail, raw);
        }

        /// <summary>
        /// Evaluates one term of the form field:value, or bare text; a blank term matches, so stray
        /// separators never reject a message.
        /// </summary>
        private bool EvaluateAdvancedTerm(MapiMessage mail, string rawTerm)
        {
            var term = (rawTerm ?? string.Empty).Trim();
            if (term.Length == 0) return true;

            var colon = term.IndexOf(':');
            // No colon, or a colon in first position, means free text searched in subject and
            // body, with any leading colon kept in the search text.
            if (colon <= 0)
                return Contains(mail.Subject, term) || Contains(mail.Body, term);

            // Field names are case-insensitive and both sides are trimmed, e.g. 'From: Alice '
            // gives field 'from' and value 'Alice'.
            var field = term.Substring(0, colon).Trim().ToLowerInvariant();
            var value = term.Substring(colon + 1).Trim();

            switch (field)
            {
                case "subject":
                    return Contains(mail.Subject, value);
                case "from":
                    return Contains(FirstNonEmpty(mail.SenderSmtpAddress, mail.SenderEmailAddress, mail.SenderName), value);
                case "to":
                    return Contains(mail.DisplayTo, value);
                case "hasattachment":
                case "attachment":
                    return EvaluateAttachmentTerm(mail, value);
                default:
                    // Unknown fields drop the field name and search the value in subject and body,
                    // e.g. 'note:budget' looks for 'budget'.
                    return Contains(mail.Subject, value) || Contains(mail.Body, value);
            }
        }

        /// <summary>
        /// Values 1/true/yes require an attachment and 0/false/no require none; any other value,
        /// blank included, is treated as requiring one.
        /// </summary>
        private static bool EvaluateAttachmentTerm(MapiMessage mail, string value)
        {
            var count = AttachmentCount(mail);
            var normalized = (value ?? string.Empty).Trim().ToLowerInvariant();
            if (normalized == "1" || normalized == "true" || normalized == "yes") return count > 0;
            if (normalized == "0" || normalized == "false" || normalized == "no") return count == 0;
            return count > 0;
        }

        private static int AttachmentCount(MapiMessage mail)
        {
            // Any exception while reading the attachments is swallowed and counted as zero, so
            // such a message is treated as having no attachments.
            try { return mail.Attachments != null ? mail.Attachments.Count : 0; }
            catch { return 0; }
        }

        private static bool Contains(string source, string needle)
        {
            // A blank needle matches anything, even a null source, so an empty filter value such
            // as 'from:' never excludes a message.
            if (string.IsNullOrWhiteSpace(needle)) return true;
            if (string.IsNullOrEmpty(source)) return false;
            return source.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static string FirstNonEmpty(params string[] values)
        {
            for (var i = 0; i < values.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(values[i]))
                    return values[i];
            }
            // Empty string when all are blank, which then fails any non-blank Contains test.
            return string.Empty;
        }

        /// <summary>
        /// The keyword must have whitespace on both sides and is matched case-insensitively, so
        /// 'oregon' stays whole while 'a or b' splits; blank pieces are dropped, and if none remain
        /// the whole trimmed input is returned as a single term.
        /// </summary>
        private static string[] SplitByKeyword(string input, string keyword)
        {
            var escaped = Regex.Escape(keyword ?? "AND");
            var parts = Regex.Split(input ?? string.Empty, @"\s+" + escaped + @"\s+", RegexOptions.IgnoreCase);
            var list = new List<string>();
            for (var i = 0; i < parts.Length; i++)
            {
                var p = (parts[i] ?? string.Empty).Trim();
                if (p.Length > 0)
                    list.Add(p);
            }
            return list.Count > 0 ? list.ToArray() : new[] { (input ?? string.Empty).Trim() };
        }

        private static string SanitizeRuleName(string raw)
        {
            // Normalizes the trimmed term with Advanced as the fallback name;
            // MatchAdvancedRuleBucket then adds the rule_ prefix, and GetBucket normalizes the
            // result again.
            var s = (raw ?? string.Empty).Trim();
            return BucketNameHelper.NormalizeBucketName(s, "Advanced", 80);
        }
    }
}
