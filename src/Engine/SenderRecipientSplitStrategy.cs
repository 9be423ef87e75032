/*
 * Chooses a bucket for each message from its sender and/or recipient addresses. GetBucket gathers
 * normalized candidate addresses, then picks a key according to SenderInputMode. Manual and Domain
 * modes use the first candidate that matches a configured list; AutoDetect uses the first
 * candidate or its domain. BuildAutoLimitedBucket turns the key into a bucket name. It remembers
 * keys across calls on the same instance, so which keys get their own bucket depends on the order
 * messages are processed. Items that cannot be placed go to an unknown_sender bucket, or are
 * skipped with null when that option is off.
 */
using System;
using System.Collections.Generic;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
    /// <summary>Split by sender, recipient, or domain with optional auto top-N and others grouping.</summary>
    public sealed class SenderRecipientSplitStrategy : ISplitStrategy
    {
        /// <summary>
        /// Holds the keys that have received their own bucket. It grows up to
        /// SenderAutoDetectTopCount and matches ignoring case regardless of SenderCaseInsensitive.
        /// </summary>
        private readonly HashSet<string> _autoKeysSeen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public string GetBucket(
            object extractedItem,
            MessageInfo messageInfo,
            PersonalStorage sourceStore,
            FolderInfo containingFolder)
        {
            // Anything that is not a MapiMessage, including null, is treated as unknown.
            MapiMessage mail = extractedItem as MapiMessage;
            if (mail == null)
                return UnknownOrSkip();

            List<string> candidates = CollectCandidates(mail);
            if (candidates.Count == 0)
                return UnknownOrSkip();

            string mode = StaticClass.SenderInputMode ?? "AutoDetect";

            // The first candidate in collection order that appears in the list wins. In Both mode,
            // sender addresses are tested before recipients.
            if (mode == "Manual")
            {
                HashSet<string> allowed = ParseList(StaticClass.SenderManualList, false);
                string match = FindFirstMatch(candidates, allowed);
                if (string.IsNullOrEmpty(match))
                    return UnknownOrSkip();
                return BuildAutoLimitedBucket("sender", match);
            }

            if (mode == "Domain")
            {
                HashSet<string> domains = ParseList(StaticClass.SenderDomainList, true);
                string domainMatch = FindFirstDomainMatch(candidates, domains);
                if (string.IsNullOrEmpty(domainMatch))
                    return UnknownOrSkip();
                return BuildAutoLimitedBucket("domain", domainMatch);
            }

            // AutoDetect
            bool domainMode = string.Equals(StaticClass.SenderFileNaming, "DomainFile", StringComparison.OrdinalIgnoreCase);
            // AutoDetect considers only the first candidate, which in Sender or Both mode is the
            // SMTP sender address when one is present.
            string raw = candidates[0];
            if (domainMode)
            {
                string d = ExtractDomain(raw);
                if (string.IsNullOrEmpty(d))
                    return UnknownOrSkip();
                return BuildAutoLimitedBucket("domain", d);
            }

            return BuildAutoLimitedBucket("sender", raw);
        }

        /// <summary>
        /// Null tells the caller to skip the item. Otherwise every unplaceable item shares the
        /// fixed unknown_sender bucket.
        /// </summary>
        private static string UnknownOrSkip()
        {
            if (!StaticClass.SenderIncludeUnknownPst)
                return null;
            return BucketNameHelper.NormalizeBucketName("unknown_sender", "unknown_sender", 80);
        }

        /// <summary>
        /// Candidates are collected in this order: SenderSmtpAddress, SenderEmailAddress, then each
        /// recipient's EmailAddress and OrganizationEmailAddress, with duplicates dropped. An
        /// unrecognized selection mode yields an empty list. An error while reading recipients is
        /// swallowed, keeping whatever was collected before it.
        /// </summary>
        private List<string> CollectCandidates(MapiMessage mail)
        {
            List<string> list = new List<string>();
            string mode = StaticClass.SenderSelectionMode ?? "Sender";

            if (mode == "Sender" || mode == "Both")
            {
                AddIfPresent(list, NormalizeEmail(mail.SenderSmtpAddress));
                AddIfPresent(list, NormalizeEmail(mail.SenderEmailAddress));
            }

            if (mode == "Recipient" || mode == "Both")
            {
                try
                {
                    foreach (MapiRecipient recipient in mail.Recipients)
                    {
                        AddIfPresent(list, NormalizeEmail(recipient.EmailAddress));
                        AddIfPresent(list, NormalizeEmail(recipient.OrganizationEmailAddress));
                    }
                }
                catch { /* ignore */ }
            }

            return list;
        }

        /// <summary>
        /// An empty allowed set returns null, so Manual mode with an empty list sends every message
        /// to unknown or skip.
        /// </summary>
        private static string FindFirstMatch(List<string> values, HashSet<string> allowed)
        {
            if (allowed == null || allowed.Count == 0)
                return null;
            for (int i = 0; i < values.Count; i++)
            {
                if (allowed.Contains(values[i]))
                    return values[i];
            }
            return null;
        }

        private static string FindFirstDomainMatch(List<string> values, HashSet<string> domains)
        {
            if (domains == null || domains.Count == 0)
                return null;
            for (int i = 0; i < values.Count; i++)
            {
                string domain = ExtractDomain(values[i]);
                if (!string.IsNullOrEmpty(domain) && domains.Contains(domain))
                    return domain;
            }
            return null;
        }

        private HashSet<string> ParseList(string raw, bool isDomainList)
        {
            HashSet<string> set = new HashSet<string>(GetComparer());
            if (string.IsNullOrWhiteSpace(raw))
                return set;

            string[] parts = raw.Replace("\r", "\n")
                .Split(new[] { '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < parts.Length; i++)
            {
                string p = parts[i].Trim();
                if (p.Length == 0)
                    continue;
                if (isDomainList)
                {
                    if (p.StartsWith("@", StringComparison.Ordinal))
                        p = p.Substring(1);
                    p = NormalizeToken(p);
                    set.Add(p);
                }
                else
                {
                    string n = NormalizeEmail(p);
                    if (!string.IsNullOrEmpty(n))
                        set.Add(n);
                }
            }

            return set;
        }

        private static StringComparer GetComparer()
        {
            return StaticClass.SenderCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
        }

        private static string NormalizeToken(string value)
        {
            if (value == null)
                return string.Empty;
            return StaticClass.SenderCaseInsensitive ? value.Trim().ToLowerInvariant() : value.Trim();
        }

        private static string NormalizeEmail(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            string address = value.Trim();
            int lt = address.IndexOf('<');
            int gt = address.IndexOf('>');
            if (lt >= 0 && gt > lt)
                address = address.Substring(lt + 1, gt - lt - 1);

            address = address.Trim();
            if (address.Length == 0)
                return null;
            return NormalizeToken(address);
        }

        private static string ExtractDomain(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return null;
            int at = email.LastIndexOf('@');
            if (at < 0 || at == email.Length - 1)
                return null;
            return NormalizeToken(email.Substring(at + 1));
        }

        private static void AddIfPresent(List<string> list, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            if (!list.Contains(value))
                list.Add(value);
        }

        /// <summary>
        /// A top count below 1 is treated as 1. Example with a top count of 2: keys a and b each
        /// get their own bucket. A new key c then goes to OthersBucketName when grouping is on.
        /// When grouping is off it still gets "sender_c", but c is not recorded, so the count stays
        /// at 2.
        /// </summary>
        private string BuildAutoLimitedBucket(string prefix, string rawKey)
        {
            string token = NormalizeToken(rawKey);
            if (string.IsNullOrEmpty(token))
                return UnknownOrSkip();

            int maxBuckets = Math.Max(1, StaticClass.SenderAutoDetectTopCount);
            if (!_autoKeysSeen.Contains(token))
            {
                if (_autoKeysSeen.Count >= maxBuckets)
                {
                    if (StaticClass.SenderGroupSmallIntoOthers)
                        return BucketNameHelper.NormalizeBucketName(StaticClass.OthersBucketName, "others", 80);
                    return BucketNameHelper.NormalizeBucketName(prefix + "_" + token, "others", 80);
                }
                _autoKeysSeen.Add(token);
            }

            return BucketNameHelper.NormalizeBucketName(prefix + "_" + token, "others", 80);
        }
    }
}
