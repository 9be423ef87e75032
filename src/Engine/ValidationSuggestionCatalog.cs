/*
 * Turns an issue code into a fixed one-line hint, using a single string switch with no lookup
 * table and no state. The method returns the matching literal. It returns null both for a null or
 * empty code and for any code it does not list, so the result alone cannot tell those cases apart.
 * Supporting a new code means adding a case label here. Several codes share one hint by stacking
 * their labels over a single return.
 */
namespace SplitTool.Engine
{
    /// <summary>Maps stable issue codes to short, actionable hints for operators.</summary>
    public static class ValidationSuggestionCatalog
    {
        /// <summary>
        /// Matching is exact, ordinal and case-sensitive, with no trimming, so
        /// "date_range_inverted" and " DATE_RANGE_INVERTED" both fall through to default and yield
        /// null.
        /// </summary>
        public static string ForCode(string code)
        {
            // An empty string is treated like null here, so neither needs a case of its own below.
            if (string.IsNullOrEmpty(code))
                return null;

            // The compiler rejects a duplicate case value, so each code can carry only one hint;
            // giving a code a different text means editing its existing label.
            switch (code)
            {
                case "NO_ATTACHMENTS_FOUND":
                    return "Try splitting by Date or Folder, or enable inline attachments if that matches your mail.";
                case "NO_ATTACHMENTS_IN_SAMPLE":
                    return "Run on a larger PST section or try Folder / Date split.";
                case "NO_MAIL_WITHOUT_ATTACHMENTS":
                    // The escaped quotes put literal double quotes around the option name in the
                    // returned text.
                    return "Try \"Has attachments\" or a different split mode.";
                case "SEARCH_FILTER_NO_MATCH":
                    return "Relax subject/from/to/date criteria, or use Split by Folder or Date.";
                case "DATE_RANGE_NO_MESSAGES":
                    return "Widen the date range or switch the date field (Delivery / Created / Modified).";
                case "DATE_RANGE_INVERTED":
                    return "Set the end date on or after the start date.";
                case "SENDER_MANUAL_NO_MATCH":
                    return "Check addresses for typos, or use Auto-detect / Domain mode.";
                case "SENDER_DOMAIN_NO_MATCH":
                    return "Verify domains (e.g. contoso.com) match senders in the PST.";
                // Both list-empty codes share one hint worded to cover sender and domain entry
                // alike.
                case "SENDER_MANUAL_LIST_EMPTY":
                case "SENDER_DOMAIN_LIST_EMPTY":
                    return "Enter at least one sender or domain.";
                case "NO_OUTLOOK_CATEGORIES":
                    return "Use Custom tags mode, or assign categories in Outlook first.";
                case "SPLIT_SIZE_EXCEEDS_PST":
                    return "Set split size smaller than the PST file size.";
                case "SPLIT_SIZE_NOT_SET":
                    return "Return to the main screen and enter a valid split size.";
                case "INCLUDED_FOLDERS_EMPTY":
                    return "Tick Include on folders that contain items, then reload the PST list.";
                case "ITEM_TYPE_NO_CONTACTS":
                    return "Include Mail or other types, or pick a PST with a Contacts folder.";
                case "NO_SOURCE_FILE":
                    return "Browse to a valid .pst / .ost file.";
                // These three output-location codes share one generic hint, so the returned text
                // does not say which of the three problems was found.
                case "NO_OUTPUT_FOLDER":
                case "OUTPUT_DIR_INVALID":
                case "OUTPUT_NOT_WRITABLE":
                    return "Choose another folder or fix permissions.";
                case "DISK_SPACE_INSUFFICIENT":
                    return "Free space on the output drive or pick another location.";
                case "ITEM_TYPE_NONE_SELECTED":
                    return "Select at least one item type on the Item type screen.";
                case "VALIDATE_EXCEPTION":
                    return "Retry after closing other programs using the PST, or run as administrator if it is a permission issue.";
                case "DISK_SPACE_TIGHT":
                    return "Free more space on the output drive before starting a large split.";
                case "SPLIT_EXPECT_SINGLE_PART":
                    return "Increase split size or use a larger PST if you expected multiple parts.";
                case "PST_TOP_LEVEL_ZERO_ITEMS":
                    return "Confirm the file opens in Outlook; try reloading folders or another PST.";
                case "ATTACHMENT_SAMPLE_SMALL":
                    return "Results are approximate; proceed or try Folder / Date split for broader coverage.";
                case "FEW_ATTACHMENTS_IN_SAMPLE":
                    return "Expect a small output, or switch split mode if you need more mail.";
                case "SENDER_SAMPLE_SMALL":
                    return "The sender check used few messages; verify list against your PST.";
                // This code has its own wording, separate from SENDER_MANUAL_NO_MATCH, so the two
                // labels must stay distinct for the sample case to get the sample-specific hint.
                case "SENDER_MANUAL_NO_MATCH_SAMPLE":
                    return "No matches in the quick sample; widen criteria or confirm addresses.";
                case "SENDER_SINGLE_IN_SAMPLE":
                    return "You may get one main PST; add more senders or use Auto-detect.";
                case "FEW_OUTLOOK_CATEGORIES_IN_SAMPLE":
                    return "Most mail may land in Uncategorized; assign categories in Outlook if needed.";
                case "SEARCH_FILTER_FEW_MATCHES":
                    return "Broaden filters or use Folder / Date split.";
                case "CONTACTS_FOLDER_EMPTY_SAMPLE":
                    return "Include Mail or pick folders that contain Contacts.";
                case "CALENDAR_FOLDER_EMPTY_SAMPLE":
                    return "Include Calendar folders or other item types if you need calendar output.";
                case "DATE_RANGE_FEW_IN_SAMPLE":
                    return "Widen the date range if you expected more mail in the output.";
                // An unlisted code gets null rather than a generic fallback, so any caller that
                // displays the result must handle a missing hint.
                default:
                    return null;
            }
        }
    }
}
