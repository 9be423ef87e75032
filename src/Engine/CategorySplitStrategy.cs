/*
 * Turns each extracted item into zero or more bucket names taken from the categories on its MAPI
 * message, using the category settings shared in StaticClass. EnumerateExportBuckets yields names
 * lazily, and GetBucket keeps only the first of them. An item that is not a MapiMessage, or has no
 * category left after filtering, goes to an "uncategorized" bucket only when that option is on;
 * otherwise it gets none. Under CustomTags, categories are kept only if they appear in the
 * configured list, compared ignoring case; otherwise every category is kept in message order.
 */
using System;
using System.Collections.Generic;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
    public sealed class CategorySplitStrategy : ISplitStrategy
    {
        /// <summary>
        /// Returns null when the enumerator yields nothing. Under DuplicateEach only the first
        /// category's bucket is reported here.
        /// </summary>
        public string GetBucket(object extractedItem, MessageInfo messageInfo, PersonalStorage sourceStore, FolderInfo containingFolder)
        {
            foreach (string bucket in EnumerateExportBuckets(extractedItem, messageInfo, sourceStore, containingFolder))
                return bucket;
            return null;
        }

        /// <summary>
        /// Turning "\r" into "\n" lets CRLF text split like plain lines. For example, "HR;
        /// Finance\r\nhr" splits to "HR", " Finance" and "hr"; trimming and the case-insensitive
        /// set reduce these to {"HR", "Finance"}.
        /// </summary>
        private static HashSet<string> ParseCustomTags(string raw)
        {
            HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(raw))
                return set;
            string[] lines = raw.Replace("\r", "\n").Split(new[] { '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                string t = Normalize(line);
                if (!string.IsNullOrEmpty(t))
                    set.Add(t);
            }
            return set;
        }

        /// <summary>
        /// Maps blank input to null so callers can drop it with a single IsNullOrEmpty check.
        /// </summary>
        private static string Normalize(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            return value.Trim();
        }

        public IEnumerable<string> EnumerateExportBuckets(object extractedItem, MessageInfo messageInfo, PersonalStorage sourceStore, FolderInfo containingFolder)
        {
            MapiMessage mm = extractedItem as MapiMessage;
            if (mm == null)
            {
                if (StaticClass.CategoryUncategorizedPst)
                    yield return BucketNameHelper.NormalizeBucketName("uncategorized", "uncategorized", 80);
                yield break;
            }

            List<string> raw = new List<string>();
            // If reading Categories throws, raw keeps whatever was collected before the failure;
            // an empty list then takes the uncategorized path.
            try
            {
                if (mm.Categories != null)
                {
                    foreach (string c in mm.Categories)
                    {
                        string n = Normalize(c);
                        if (!string.IsNullOrEmpty(n))
                            raw.Add(n);
                    }
                }
            }
            catch { }

            List<string> ordered = new List<string>();
            // A null setting means OutlookCategories, and any value other than "CustomTags" keeps
            // all categories.
            string source = StaticClass.CategorySource ?? "OutlookCategories";
            if (source == "CustomTags")
            {
                HashSet<string> allowed = ParseCustomTags(StaticClass.CategoryCustomTagsList);
                // An empty allowed set leaves ordered empty, so every message falls to
                // uncategorized or nowhere. A category "hr" matches the tag "HR", but the yielded
                // name keeps the message's spelling "hr".
                if (allowed.Count > 0)
                {
                    for (int i = 0; i < raw.Count; i++)
                    {
                        if (allowed.Contains(raw[i]))
                            ordered.Add(raw[i]);
                    }
                }
            }
            else
            {
                ordered.AddRange(raw);
            }

            if (ordered.Count == 0)
            {
                if (StaticClass.CategoryUncategorizedPst)
                    yield return BucketNameHelper.NormalizeBucketName("uncategorized", "uncategorized", 80);
                yield break;
            }

            string mode = StaticClass.CategoryMultiMatchMode ?? "DuplicateEach";
            if (mode == "FirstMatchOnly")
            {
                // "First" is the first surviving category in message order, not the first tag in
                // the configured list.
                yield return BucketNameHelper.NormalizeBucketName(ordered[0], "uncategorized", 80);
                yield break;
            }

            for (int i = 0; i < ordered.Count; i++)
                yield return BucketNameHelper.NormalizeBucketName(ordered[i], "uncategorized", 80);
        }
    }
}
