/*
 * Runs quick checks on a PST and its output folder before a split, and returns a list of
 * ValidationIssue entries marked Error or Warning, each with a code, a message and a suggestion.
 * Validate first runs the common checks on the source file, the output folder and disk space. If
 * none of those adds an error, it picks a mode check from the split-type string. Most mode checks
 * read settings from StaticClass and then either sum folder item counts or pull a bounded sample
 * of mail through QuickSampleMailMessages and SampleFolderRecursive, which apply the same
 * folder-selection restriction. Sample-size thresholds (10, 20, 30, 40) decide whether an empty
 * result is an error or only a warning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
	/// <summary>Quick scan of the PST before Split — no huge conversion memory, no full conversion.</summary>
	public static class PreSplitValidator
	{
		/// <summary>Max messages to extract during quick scan (low RAM).</summary>
		public const int MaxQuickSampleMessages = 600;

		/// <summary>Cap PST roots visited in sample loops.</summary>
		public const int MaxFoldersToVisit = 24;

		/// <summary>
		/// Runs lightweight checks for the selected split mode before a full split.
		/// </summary>
		public static List<ValidationIssue> Validate(string splitType, string sourcePath, string outputPath)
		{
			// Reset is called before the blank-type return below, so it runs on every call.
			SplitValidationSnapshot.Reset();
			List<ValidationIssue> issues = new List<ValidationIssue>();

			// A null or blank split type returns an empty list without running even the common
			// checks.
			if (string.IsNullOrWhiteSpace(splitType))
				return issues;

			ValidateCommon(issues, sourcePath, outputPath);

			// Mode checks open the PST, so they are skipped when a common check added an error.
			// Warnings such as DISK_SPACE_TIGHT do not stop them.
			if (issues.Exists(i => i.Severity == ValidationSeverity.Error))
				return issues;

			try
			{
				// The match is case-sensitive and exact. "Folder" and "Year" share one check, and
				// an unknown type leaves only the common results.
				switch (splitType)
				{
					case "Size":
						ValidateSizeSplit(issues, sourcePath);
						break;
					case "Folder":
					case "Year":
						ValidateFolderSelection(issues, sourcePath);
						break;
					case "Attachment":
						ValidateAttachmentMode(issues, sourcePath);
						break;
					case "SenderRecipient":
						ValidateSenderMode(issues, sourcePath);
						break;
					case "CategoryTag":
						ValidateCategoryMode(issues, sourcePath);
						break;
					case "SearchFilter":
						ValidateSearchFilter(issues, sourcePath);
						break;
					case "ItemType":
						ValidateItemType(issues, sourcePath);
						break;
					case "DateRange":
						ValidateDateRange(issues, sourcePath);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				// An exception from a mode check, such as a PST that cannot be opened, becomes a
				// warning, so HasErrors does not report it. Issues added before the throw stay in
				// the list.
				issues.Add(new ValidationIssue
				{
					Severity = ValidationSeverity.Warning,
					Code = "VALIDATE_EXCEPTION",
					Message = "Pre-check could not complete: " + ex.Message,
					Suggestion = ValidationSuggestionCatalog.ForCode("VALIDATE_EXCEPTION"),
				});
			}

			return issues;
		}

		/// <summary>
		/// A null list or null entries count as no error. The method returns true at the first
		/// entry whose severity is Error.
		/// </summary>
		public static bool HasErrors(IList<ValidationIssue> issues)
		{
			if (issues == null) return false;
			for (int i = 0; i < issues.Count; i++)
			{
				if (issues[i] != null && issues[i].Severity == ValidationSeverity.Error)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Same scan as HasErrors, but it looks for Warning severity.
		/// </summary>
		public static bool HasWarnings(IList<ValidationIssue> issues)
		{
			if (issues == null) return false;
			for (int i = 0; i < issues.Count; i++)
			{
				if (issues[i] != null && issues[i].Severity == ValidationSeverity.Warning)
					return true;
			}
			return false;
		}

		/// <summary>
		/// When suggestionOverride is non-null it replaces the catalog lookup by code.
		/// </summary>
		private static void AddError(ICollection<ValidationIssue> issues, string code, string message, string suggestionOverride = null)
		{
			issues.Add(new ValidationIssue
			{
				Severity = ValidationSeverity.Error,
				Code = code,
				Message = message,
				Suggestion = suggestionOverride ?? ValidationSuggestionCatalog.ForCode(code),
			});
		}

		private static void AddWarning(ICollection<ValidationIssue> issues, string code, string message, string suggestionOverride = null)
		{
			issues.Add(new ValidationIssue
			{
				Severity = ValidationSeverity.Warning,
				Code = code,
				Message = message,
				Suggestion = suggestionOverride ?? ValidationSuggestionCatalog.ForCode(code),
			});
		}

		/// <summary>
		/// Checks run in order. A missing source, a blank output path or a folder that cannot be
		/// created each add an error and stop here. A failed write probe adds an error but still
		/// lets the disk-space check run.
		/// </summary>
		private static void ValidateCommon(List<ValidationIssue> issues, string sourcePath, string outputPath)
		{
			if (string.IsNullOrWhiteSpace(sourcePath) || !File.Exists(sourcePath))
			{
				AddError(issues, "NO_SOURCE_FILE", "Source PST file was not found.");
				return;
			}

			if (string.IsNullOrWhiteSpace(outputPath))
			{
				AddError(issues, "NO_OUTPUT_FOLDER", "Please choose an output folder.");
				return;
			}

			try
			{
				// CreateDirectory succeeds when the folder already exists, so this both checks the
				// path and makes sure the folder exists.
				Directory.CreateDirectory(outputPath);
			}
			catch (Exception ex)
			{
				AddError(issues, "OUTPUT_DIR_INVALID", "Output folder is not valid or could not be created: " + ex.Message);
				return;
			}

			try
			{
				// Can we write a temp file?
				string probe = Path.Combine(outputPath, ".split_tool_write_probe");
				// If writing or deleting the probe file throws, both cases end as
				// OUTPUT_NOT_WRITABLE.
				File.WriteAllText(probe, "ok");
				File.Delete(probe);
			}
			catch
			{
				AddError(issues, "OUTPUT_NOT_WRITABLE", "Cannot write to the output folder. Check permissions.");
			}

			// Disk space: warn if tight (rough check: source size vs free space).
			try
			{
				// Example with a 10 GB PST: 8 GB free gives DISK_SPACE_INSUFFICIENT, 15 GB free
				// gives DISK_SPACE_TIGHT, and 25 GB free adds nothing.
				long pstSize = new FileInfo(sourcePath).Length;
				// The root, such as "C:\", is compared with each ready drive's Name. A root that
				// matches no ready drive adds no disk issue.
				string root = Path.GetPathRoot(Path.GetFullPath(outputPath));
				if (!string.IsNullOrEmpty(root))
				{
					foreach (DriveInfo di in DriveInfo.GetDrives())
					{
						if (!di.IsReady) continue;
						if (!string.Equals(di.Name, root, StringComparison.OrdinalIgnoreCase)) continue;
						if (di.AvailableFreeSpace < pstSize)
							AddError(issues, "DISK_SPACE_INSUFFICIENT", "Not enough free disk space on the output drive (need at least as much as the PST size).");
						else if (di.AvailableFreeSpace < pstSize * 2)
							AddWarning(issues, "DISK_SPACE_TIGHT", "Free disk space is less than twice the PST size; large splits may fail if the drive fills up.");
						// Only the first matching drive is checked.
						break;
					}
				}
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// SplitFileSize is compared directly with the file length in bytes.
		/// </summary>
		private static void ValidateSizeSplit(List<ValidationIssue> issues, string sourcePath)
		{
			long pstLen = new FileInfo(sourcePath).Length;
			long splitSize = StaticClass.SplitFileSize;

			if (splitSize <= 0)
			{
				AddError(issues, "SPLIT_SIZE_NOT_SET", "Split size is not set.");
				return;
			}

			// Example with a 3 GB PST: a 5 GB split size is an error, a 2 GB split size gives a
			// warning because 3 < 4, and a 1 GB split size adds nothing.
			if (pstLen < splitSize)
			{
				AddError(issues, "SPLIT_SIZE_EXCEEDS_PST", "Split size is larger than the PST file. No split will occur.");
				return;
			}

			if (pstLen < splitSize * 2)
				AddWarning(issues, "SPLIT_EXPECT_SINGLE_PART", "The PST is not much larger than the split size — expect only one output part (or very few parts).");
		}

		/// <summary>
		/// Recursively sums ContentCount, which counts every item in a folder and not only mail.
		/// Under an active restriction, a folder off every selection path prunes its whole subtree.
		/// A folder on such a path whose own contents are not exported still recurses into its
		/// children. A throwing ContentCount or GetSubFolders counts that part as zero.
		/// </summary>
		private static int CountMessagesUnderFolderSelection(FolderInfo folder)
		{
			if (folder == null)
				return 0;
			string rel = StaticClass.GetPstRelativePath(folder);
			bool restrict = StaticClass.RestrictSplitToSelectedFolders && StaticClass.IncludedFolderPaths != null && StaticClass.IncludedFolderPaths.Count > 0;
			if (restrict && !StaticClass.IsFolderOnPathToAnySelection(rel))
				return 0;

			int n = 0;
			if (!restrict || StaticClass.ShouldExportFolderContents(rel))
			{
				try
				{
					n += folder.ContentCount;
				}
				catch
				{
				}
			}

			if (!folder.HasSubFolders)
				return n;
			try
			{
				foreach (FolderInfo child in folder.GetSubFolders())
					n += CountMessagesUnderFolderSelection(child);
			}
			catch
			{
			}
			return n;
		}

		private static void ValidateFolderSelection(List<ValidationIssue> issues, string sourcePath)
		{
			// Walks the top-level folders and skips those with no name, with "shortcut" anywhere
			// in the name, with no list key, or excluded by the selection. It then sums what is
			// left.
			using (PersonalStorage pst = PersonalStorage.FromFile(sourcePath))
			{
				int selectedItems = 0;
				foreach (FolderInfo top in pst.RootFolder.GetSubFolders())
				{
					if (top == null || top.DisplayName == null)
						continue;
					if (top.DisplayName.ToLowerInvariant().Contains("shortcut"))
						continue;
					string key = StaticClass.MapPstRootFolderDisplayToListKey(top.DisplayName);
					if (key == null)
						continue;
					string rel = StaticClass.GetPstRelativePath(top);
					if (StaticClass.RestrictSplitToSelectedFolders && StaticClass.IncludedFolderPaths != null && StaticClass.IncludedFolderPaths.Count > 0 &&
					    !StaticClass.IsFolderOnPathToAnySelection(rel))
						continue;
					selectedItems += CountMessagesUnderFolderSelection(top);
				}

				// Zero items under an active restriction is an error. Zero items with no
				// restriction is only a warning.
				if (StaticClass.RestrictSplitToSelectedFolders && StaticClass.IncludedFolderPaths != null && StaticClass.IncludedFolderPaths.Count > 0 && selectedItems == 0)
					AddError(issues, "INCLUDED_FOLDERS_EMPTY", "Selected folders have no items (or could not be read). Check Include checkboxes and reload the PST list.");
				else if (selectedItems == 0)
					AddWarning(issues, "PST_TOP_LEVEL_ZERO_ITEMS", "Top-level folders report zero items; the PST may be empty or unreadable.");
			}
		}

		private static void ValidateAttachmentMode(List<ValidationIssue> issues, string sourcePath)
		{
			// A null condition is treated as HasAttachments.
			string cond = StaticClass.AttachmentCondition ?? "HasAttachments";
			List<MapiMessage> sample = QuickSampleMailMessages(sourcePath, MaxQuickSampleMessages, MaxFoldersToVisit);

			int withAttachments = 0;
			int withoutAttachments = 0;
			for (int i = 0; i < sample.Count; i++)
			{
				// CountNonInlineAttachments applies the inline and extension settings, so "with
				// attachments" means having attachments that pass those filters.
				int c = CountNonInlineAttachments(sample[i]);
				if (c > 0)
					withAttachments++;
				else
					withoutAttachments++;
			}

			// This warning is independent of the checks below and can appear alongside them.
			if (sample.Count < 20)
			{
				AddWarning(issues, "ATTACHMENT_SAMPLE_SMALL", "Only a small number of messages were sampled for attachment check; results are indicative only.");
			}

			// Size limits are not tested here; only whether a message has attachments counts.
			// Example: 0 of 600 is an error, 5 of 600 is FEW_ATTACHMENTS_IN_SAMPLE, and 0 of 12
			// gives both small-sample warnings.
			if (cond == "HasAttachments" || cond == "GreaterThanMb" || cond == "LessThanMb")
			{
				if (withAttachments == 0 && sample.Count >= 20)
					AddError(issues, "NO_ATTACHMENTS_FOUND", "No emails with attachments were found in a quick scan. Try another split mode (e.g. Date or Folder), or include inline attachments if appropriate.");
				else if (withAttachments == 0 && sample.Count < 20)
					AddWarning(issues, "NO_ATTACHMENTS_IN_SAMPLE", "No attachments found in the quick sample; split may produce little or no output.");
				else if (withAttachments > 0 && withAttachments < 10)
					AddWarning(issues, "FEW_ATTACHMENTS_IN_SAMPLE", "Very few emails with attachments were found in the sample; output may be small.");
			}
			else if (cond == "NoAttachments")
			{
				// Any other condition value adds nothing beyond the small-sample warning.
				if (withoutAttachments == 0 && sample.Count >= 20)
					AddError(issues, "NO_MAIL_WITHOUT_ATTACHMENTS", "Quick scan did not find mail without attachments; \"No attachments\" split may skip everything.");
			}
		}

		private static void ValidateSenderMode(List<ValidationIssue> issues, string sourcePath)
		{
			string mode = StaticClass.SenderInputMode ?? "AutoDetect";
			// Only Manual and Domain are checked. AutoDetect, null and other values return before
			// the PST is opened.
			if (mode != "Manual" && mode != "Domain")
				return;

			List<MapiMessage> sample = QuickSampleMailMessages(sourcePath, MaxQuickSampleMessages, MaxFoldersToVisit);
			if (sample.Count < 10)
				AddWarning(issues, "SENDER_SAMPLE_SMALL", "Few messages sampled for sender check.");

			if (mode == "Manual")
			{
				// Tokens are split on line breaks, commas and semicolons and compared
				// case-insensitively.
				HashSet<string> allowed = ParseEmailTokens(StaticClass.SenderManualList);
				if (allowed.Count == 0)
				{
					AddError(issues, "SENDER_MANUAL_LIST_EMPTY", "Manual sender list is empty.");
					return;
				}

				int matches = 0;
				for (int i = 0; i < sample.Count; i++)
				{
					if (ManualSenderMatches(sample[i], allowed))
						matches++;
				}

				// 0 matches is an error once 20 or more were sampled, and a warning below that. 1
				// match is a warning only when 30 or more were sampled.
				if (matches == 0 && sample.Count >= 20)
					AddError(issues, "SENDER_MANUAL_NO_MATCH", "No sampled emails match the manual sender list. Check addresses or try Auto-detect.");
				else if (matches == 0)
					AddWarning(issues, "SENDER_MANUAL_NO_MATCH_SAMPLE", "No matches in the quick sample; verify sender list before continuing.");
				else if (matches == 1 && sample.Count >= 30)
					AddWarning(issues, "SENDER_SINGLE_IN_SAMPLE", "Only one matching sender seen in the sample; you may get a single main PST.");
			}
			else if (mode == "Domain")
			{
				// Domain tokens use the same tokenizer as the manual list.
				HashSet<string> domains = ParseEmailTokens(StaticClass.SenderDomainList);
				if (domains.Count == 0)
				{
					AddError(issues, "SENDER_DOMAIN_LIST_EMPTY", "Domain list is empty.");
					return;
				}

				int matches = 0;
				for (int i = 0; i < sample.Count; i++)
				{
					// Domain tokens are compared whole against the part after the last '@', so
					// "sub.example.com" does not match "example.com"; "@example.com" (the form's
					// hint) matches like "example.com".
					if (DomainMatches(sample[i], domains))
						matches++;
				}

				// A domain mode with no matches in fewer than 20 sampled messages gets no issue
				// beyond the small-sample warning below 10.
				if (matches == 0 && sample.Count >= 20)
					AddError(issues, "SENDER_DOMAIN_NO_MATCH", "No sampled emails match the listed domains.");
			}
		}

		private static void ValidateCategoryMode(List<ValidationIssue> issues, string sourcePath)
		{
			string src = StaticClass.CategorySource ?? "OutlookCategories";
			// Only the OutlookCategories source is sampled. Other sources return without opening
			// the PST.
			if (src != "OutlookCategories")
				return;

			List<MapiMessage> sample = QuickSampleMailMessages(sourcePath, MaxQuickSampleMessages, MaxFoldersToVisit);
			int withCats = 0;
			for (int i = 0; i < sample.Count; i++)
			{
				try
				{
					if (sample[i].Categories != null)
					{
						// The break means a message counts once if it has at least one category. A
						// throw while reading Categories counts the message as uncategorized.
						foreach (string c in sample[i].Categories)
						{
							withCats++;
							break;
						}
					}
				}
				catch
				{
				}
			}

			// Example: 0 of 20 or more is an error. 5 categorized of 40 or more is a warning. 5 of
			// 30 adds nothing.
			if (withCats == 0 && sample.Count >= 20)
				AddError(issues, "NO_OUTLOOK_CATEGORIES", "No Outlook categories were found on sampled emails. Use Custom tags or add categories in Outlook.");
			else if (withCats > 0 && withCats < 8 && sample.Count >= 40)
				AddWarning(issues, "FEW_OUTLOOK_CATEGORIES_IN_SAMPLE", "Very few categorized messages in the sample; most mail may go to Uncategorized (if enabled).");
		}

		private static void ValidateSearchFilter(List<ValidationIssue> issues, string sourcePath)
		{
			// SearchFilterQuickMatch ORs its criteria, so one matching criterion is enough for a
			// message to count.
			List<MapiMessage> sample = QuickSampleMailMessages(sourcePath, MaxQuickSampleMessages, MaxFoldersToVisit);
			int matches = 0;
			for (int i = 0; i < sample.Count; i++)
			{
				if (SearchFilterQuickMatch(sample[i]))
					matches++;
			}

			if (matches == 0 && sample.Count >= 20)
				AddError(issues, "SEARCH_FILTER_NO_MATCH", "No emails in the quick sample match your filter criteria. Adjust subject, addresses, or date range.");
			else if (matches > 0 && matches < 8 && sample.Count >= 40)
				AddWarning(issues, "SEARCH_FILTER_FEW_MATCHES", "Very few emails matched the filter in the sample; output may be small.");
		}

		private static void ValidateItemType(List<ValidationIssue> issues, string sourcePath)
		{
			// At least one item-type flag must be set before the PST is opened.
			bool any =
				StaticClass.ItemTypeIncludeEmails ||
				StaticClass.ItemTypeIncludeContacts ||
				StaticClass.ItemTypeIncludeCalendar ||
				StaticClass.ItemTypeIncludeTasks ||
				StaticClass.ItemTypeIncludeNotes ||
				StaticClass.ItemTypeIncludeJournal;

			if (!any)
			{
				AddError(issues, "ITEM_TYPE_NONE_SELECTED", "Select at least one item type.");
				return;
			}

			using (PersonalStorage pst = PersonalStorage.FromFile(sourcePath))
			{
				// contactsOnly is true when Contacts is the only flag set. In that case empty
				// Contacts is an error; otherwise it is only a warning.
				bool contactsOnly = StaticClass.ItemTypeIncludeContacts && !StaticClass.ItemTypeIncludeEmails && !StaticClass.ItemTypeIncludeCalendar &&
				                    !StaticClass.ItemTypeIncludeTasks && !StaticClass.ItemTypeIncludeNotes && !StaticClass.ItemTypeIncludeJournal;
				if (StaticClass.ItemTypeIncludeContacts && contactsOnly && !RootHasItems(pst, "Contacts"))
					AddError(issues, "ITEM_TYPE_NO_CONTACTS", "Only Contacts is selected but the PST has no Contacts items (or Contacts is excluded by folder filter).");
				else if (StaticClass.ItemTypeIncludeContacts && !RootHasItems(pst, "Contacts"))
					AddWarning(issues, "CONTACTS_FOLDER_EMPTY_SAMPLE", "Contacts folder appears empty; contact items may be skipped.");

				// An empty Calendar is never more than a warning.
				if (StaticClass.ItemTypeIncludeCalendar && !RootHasItems(pst, "Calendar"))
					AddWarning(issues, "CALENDAR_FOLDER_EMPTY_SAMPLE", "Calendar folder appears empty in a quick check; calendar items may be skipped.");
			}
		}

		/// <summary>
		/// Finds a top-level folder whose list key equals listKey, ignoring case, that passes the
		/// selection restriction. It returns whether that folder's own ContentCount is above zero;
		/// subfolders are not counted. If ContentCount throws, later folders are tried, and no
		/// match returns false.
		/// </summary>
		private static bool RootHasItems(PersonalStorage pst, string listKey)
		{
			foreach (FolderInfo top in pst.RootFolder.GetSubFolders())
			{
				if (top == null || top.DisplayName == null)
					continue;
				string key = StaticClass.MapPstRootFolderDisplayToListKey(top.DisplayName);
				if (key == null)
					continue;
				string rel = StaticClass.GetPstRelativePath(top);
				if (StaticClass.RestrictSplitToSelectedFolders && StaticClass.IncludedFolderPaths != null && StaticClass.IncludedFolderPaths.Count > 0 && !StaticClass.IsFolderOnPathToAnySelection(rel))
					continue;
				if (!string.Equals(key, listKey, StringComparison.OrdinalIgnoreCase))
					continue;
				try
				{
					return top.ContentCount > 0;
				}
				catch
				{
				}
			}
			return false;
		}

		private static void ValidateDateRange(List<ValidationIssue> issues, string sourcePath)
		{
			// Only dates are compared, so both ends include whole days. With 1 March to 31 March,
			// mail dated 31 March at 23:59 is in range.
			DateTime start = StaticClass.DateRangeStart.Date;
			DateTime end = StaticClass.DateRangeEnd.Date;
			if (end < start)
			{
				AddError(issues, "DATE_RANGE_INVERTED", "Date range end is before start.");
				return;
			}

			List<MapiMessage> sample = QuickSampleMailMessages(sourcePath, MaxQuickSampleMessages, MaxFoldersToVisit);
			int inRange = 0;
			for (int i = 0; i < sample.Count; i++)
			{
				// Messages with no usable date are skipped and count neither in nor out of range.
				DateTime? d = TryMailDate(sample[i]);
				if (!d.HasValue)
					continue;
				if (d.Value.Date >= start && d.Value.Date <= end)
					inRange++;
			}

			if (inRange == 0 && sample.Count >= 20)
				AddError(issues, "DATE_RANGE_NO_MESSAGES", "No sampled emails fall in the selected date range. Widen the range or change the date field.");
			else if (inRange > 0 && inRange < 8 && sample.Count >= 40)
				AddWarning(issues, "DATE_RANGE_FEW_IN_SAMPLE", "Very few emails fall in the selected date range in the sample; output may be small.");
		}

		/// <summary>
		/// For CreationTime or LastModifiedTime, ClientSubmitTime is tried first. Otherwise
		/// DeliveryTime comes first, with ClientSubmitTime as the fallback. default(DateTime)
		/// counts as missing. Returns the date part only, or null if nothing is usable or a
		/// property read throws.
		/// </summary>
		private static DateTime? TryMailDate(MapiMessage mail)
		{
			if (mail == null)
				return null;
			try
			{
				string field = StaticClass.DateRangeDateField ?? "DeliveryTime";
				if (field == "CreationTime" || field == "LastModifiedTime")
				{
					if (mail.ClientSubmitTime != default(DateTime))
						return mail.ClientSubmitTime.Date;
				}
				if (mail.DeliveryTime != default(DateTime))
					return mail.DeliveryTime.Date;
				if (mail.ClientSubmitTime != default(DateTime))
					return mail.ClientSubmitTime.Date;
			}
			catch
			{
			}
			return null;
		}

		private static bool SearchFilterQuickMatch(MapiMessage mail)
		{
			if (mail == null)
				return false;
			// A null mode is treated as Basic; only "Advanced" takes the branch below.
			string mode = StaticClass.SearchFilterQueryMode ?? "Basic";
			if (mode == "Advanced")
			{
				string t = (StaticClass.SearchFilterAdvancedText ?? string.Empty).Trim();
				// Each AND/OR term is tried on its own with its "field:" prefix dropped, OR-ed like
				// the basic criteria, so "subject:invoice AND from:x" is not one literal token.
				foreach (string term in Regex.Split(t, @"\s+(?:AND|OR)\s+", RegexOptions.IgnoreCase))
				{
					// With no colon, IndexOf returns -1, so Substring(0) keeps the whole term.
					// "from:acme" becomes "acme".
					string v = term.Substring(term.IndexOf(':') + 1).Trim();
					if (v.Length > 0 && MailContainsToken(mail, v))
						return true;
				}
				return false;
			}

			// Basic criteria are ORed and the first match returns true. Subject, from and to are
			// case-insensitive substring tests.
			if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterSubjectContains) && ContainsInsensitive(mail.Subject, StaticClass.SearchFilterSubjectContains))
				return true;
			if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterFrom))
			{
				// From is the first non-blank value of SMTP address, email address and display
				// name.
				string from = FirstOf(mail.SenderSmtpAddress, mail.SenderEmailAddress, mail.SenderName);
				if (ContainsInsensitive(from, StaticClass.SearchFilterFrom))
					return true;
			}
			if (!string.IsNullOrWhiteSpace(StaticClass.SearchFilterTo) && ContainsInsensitive(mail.DisplayTo, StaticClass.SearchFilterTo))
				return true;
			if (StaticClass.SearchFilterUseDateRange)
			{
				// DeliveryTime is used, else ClientSubmitTime. If both are default, the date is
				// DateTime.MinValue, which falls in range only when DateFrom is also MinValue.
				DateTime d = (mail.DeliveryTime != default(DateTime) ? mail.DeliveryTime : mail.ClientSubmitTime).Date;
				if (d >= StaticClass.SearchFilterDateFrom.Date && d <= StaticClass.SearchFilterDateTo.Date)
					return true;
			}
			// "Any" or an unrecognised value never matches on its own.
			string attCond = StaticClass.SearchFilterAttachment ?? "Any";
			if (attCond == "Has" && CountNonInlineAttachments(mail) > 0)
				return true;
			if (attCond == "None" && CountNonInlineAttachments(mail) == 0)
				return true;
			return false;
		}

		/// <summary>
		/// The token is searched for in subject, body, sender email address and DisplayTo, ignoring
		/// case.
		/// </summary>
		private static bool MailContainsToken(MapiMessage mail, string token)
		{
			return ContainsInsensitive(mail.Subject, token) ||
			       ContainsInsensitive(mail.Body, token) ||
			       ContainsInsensitive(mail.SenderEmailAddress, token) ||
			       ContainsInsensitive(mail.DisplayTo, token);
		}

		/// <summary>
		/// Returns the first non-blank value, or an empty string when there is none.
		/// </summary>
		private static string FirstOf(params string[] values)
		{
			if (values == null)
				return string.Empty;
			for (int i = 0; i < values.Length; i++)
			{
				if (!string.IsNullOrWhiteSpace(values[i]))
					return values[i];
			}
			return string.Empty;
		}

		private static bool ContainsInsensitive(string hay, string needle)
		{
			// An empty needle returns false, unlike string.IndexOf, which finds an empty string at
			// 0.
			if (string.IsNullOrEmpty(hay) || string.IsNullOrEmpty(needle))
				return false;
			return hay.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private static HashSet<string> ParseEmailTokens(string raw)
		{
			HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			if (string.IsNullOrWhiteSpace(raw))
				return set;
			string[] parts = raw.Replace("\r", "\n").Split(new[] { '\n', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length; i++)
			{
				string p = parts[i].Trim();
				if (p.Length > 0)
					set.Add(p);
			}
			return set;
		}

		/// <summary>
		/// Collects the sender SMTP address, the sender email address, and each recipient's email
		/// and organization address, so a listed recipient also counts as a match. A throw part-way
		/// keeps what was already collected.
		/// </summary>
		private static bool ManualSenderMatches(MapiMessage mail, HashSet<string> allowed)
		{
			List<string> addrs = new List<string>();
			try
			{
				AddIf(addrs, mail.SenderSmtpAddress);
				AddIf(addrs, mail.SenderEmailAddress);
				if (mail.Recipients != null)
				{
					foreach (MapiRecipient r in mail.Recipients)
					{
						if (r == null) continue;
						AddIf(addrs, r.EmailAddress);
						AddIf(addrs, r.OrganizationEmailAddress);
					}
				}
			}
			catch
			{
			}

			for (int i = 0; i < addrs.Count; i++)
			{
				string a = addrs[i];
				foreach (string token in allowed)
				{
					// The test is substring containment, so the token "smith" matches any address
					// containing it.
					if (a.IndexOf(token, StringComparison.OrdinalIgnoreCase) >= 0)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only sender addresses are checked here, not recipients.
		/// </summary>
		private static bool DomainMatches(MapiMessage mail, HashSet<string> domains)
		{
			List<string> addrs = new List<string>();
			try
			{
				AddIf(addrs, mail.SenderSmtpAddress);
				AddIf(addrs, mail.SenderEmailAddress);
			}
			catch
			{
			}

			for (int i = 0; i < addrs.Count; i++)
			{
				string dom = ExtractDomain(addrs[i]);
				if (!string.IsNullOrEmpty(dom) && (domains.Contains(dom) || domains.Contains("@" + dom)))
					return true;
			}
			return false;
		}

		private static void AddIf(List<string> list, string v)
		{
			if (!string.IsNullOrWhiteSpace(v))
				list.Add(v.Trim());
		}

		private static string ExtractDomain(string email)
		{
			if (string.IsNullOrWhiteSpace(email))
				return null;
			int at = email.LastIndexOf('@');
			if (at < 0 || at >= email.Length - 1)
				return null;
			return email.Substring(at + 1).Trim().ToLowerInvariant();
		}

		/// <summary>
		/// An attachment with no FileName and no LongFileName but with a MimeTag counts as inline
		/// and is skipped unless inline attachments are included. When extension filtering is on
		/// with a non-empty list, attachments with no extension or one not in the list are skipped.
		/// A throw during enumeration returns the count so far.
		/// </summary>
		private static int CountNonInlineAttachments(MapiMessage mail)
		{
			if (mail == null || mail.Attachments == null)
				return 0;
			int n = 0;
			try
			{
				foreach (MapiAttachment att in mail.Attachments)
				{
					if (att == null)
						continue;
					bool inlineLike = string.IsNullOrWhiteSpace(att.FileName) && string.IsNullOrWhiteSpace(att.LongFileName);
					if (!StaticClass.AttachmentIncludeInline && inlineLike && !string.IsNullOrWhiteSpace(att.MimeTag))
						continue;
					if (StaticClass.AttachmentFilterByExtension && !string.IsNullOrWhiteSpace(StaticClass.AttachmentExtensionList))
					{
						string ext = NormalizeExt(att);
						// The extension list is parsed again for each attachment.
						HashSet<string> allowed = ParseExtFilter(StaticClass.AttachmentExtensionList);
						if (allowed.Count > 0 && (string.IsNullOrEmpty(ext) || !allowed.Contains(ext)))
							continue;
					}
					n++;
				}
			}
			catch
			{
			}
			return n;
		}

		private static string NormalizeExt(MapiAttachment a)
		{
			// The Extension property is preferred. Otherwise the extension comes from
			// LongFileName, or from FileName when LongFileName is null. "PDF" becomes ".pdf", and
			// a blank result returns null.
			string ext = a.Extension;
			if (string.IsNullOrWhiteSpace(ext))
				ext = Path.GetExtension(a.LongFileName ?? a.FileName ?? string.Empty);
			if (string.IsNullOrWhiteSpace(ext))
				return null;
			ext = ext.Trim();
			if (!ext.StartsWith(".", StringComparison.Ordinal))
				ext = "." + ext;
			return ext.ToLowerInvariant();
		}

		private static HashSet<string> ParseExtFilter(string raw)
		{
			HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			if (string.IsNullOrWhiteSpace(raw))
				return set;
			// Unlike the email tokenizer, this one also splits on spaces. "pdf, .DOCX xlsx" gives
			// .pdf, .docx and .xlsx.
			string[] parts = raw.Replace("\r", "\n").Split(new[] { '\n', ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string p in parts)
			{
				string e = p.Trim();
				if (e.Length == 0)
					continue;
				if (!e.StartsWith(".", StringComparison.Ordinal))
					e = "." + e;
				set.Add(e.ToLowerInvariant());
			}
			return set;
		}

		/// <summary>Opens the PST and realizes up to <paramref name="maxMessages"/> mail messages (same folder rules as split).</summary>
		private static List<MapiMessage> QuickSampleMailMessages(string sourcePath, int maxMessages, int maxRoots)
		{
			List<MapiMessage> list = new List<MapiMessage>();
			using (PersonalStorage pst = PersonalStorage.FromFile(sourcePath))
			{
				// Only roots that pass the filters count toward maxRoots. The loop stops once
				// maxMessages messages are held or maxRoots roots have been sampled.
				int rootsUsed = 0;
				foreach (FolderInfo top in pst.RootFolder.GetSubFolders())
				{
					if (list.Count >= maxMessages || rootsUsed >= maxRoots)
						break;
					if (top == null || top.DisplayName == null)
						continue;
					if (top.DisplayName.ToLowerInvariant().Contains("shortcut"))
						continue;
					string key = StaticClass.MapPstRootFolderDisplayToListKey(top.DisplayName);
					if (key == null)
						continue;
					string rel = StaticClass.GetPstRelativePath(top);
					if (StaticClass.RestrictSplitToSelectedFolders && StaticClass.IncludedFolderPaths != null && StaticClass.IncludedFolderPaths.Count > 0 &&
					    !StaticClass.IsFolderOnPathToAnySelection(rel))
						continue;
					rootsUsed++;
					// The top folder is depth 0 and the limit is 6, so at most seven folder levels
					// are read.
					SampleFolderRecursive(pst, top, list, maxMessages, 0, 6);
				}
			}
			return list;
		}

		/// <summary>
		/// Depth-first: a folder's own items come first, then its subfolders, until the sink is
		/// full.
		/// </summary>
		private static void SampleFolderRecursive(PersonalStorage pst, FolderInfo folder, List<MapiMessage> sink, int maxMessages, int depth, int maxDepth)
		{
			if (folder == null || sink.Count >= maxMessages || depth > maxDepth)
				return;

			string rel = StaticClass.GetPstRelativePath(folder);
			bool restrict = StaticClass.RestrictSplitToSelectedFolders && StaticClass.IncludedFolderPaths != null && StaticClass.IncludedFolderPaths.Count > 0;
			if (restrict && !StaticClass.IsFolderOnPathToAnySelection(rel))
				return;

			try
			{
				if (folder.ContentCount > 0 && (!restrict || StaticClass.ShouldExportFolderContents(rel)))
				{
					// Only the first items of a folder are read, at most 80. With 0 of 600
					// collected, take is min(80, 620) = 80. With 590 collected, take is min(80,
					// 30) = 30, and the loop still stops at 600.
					int take = Math.Min(80, maxMessages - sink.Count + 20);
					if (take <= 0)
						return;

					MessageInfoCollection col = folder.GetContents(0, take);
					if (col != null)
					{
						for (int i = 0; i < col.Count && sink.Count < maxMessages; i++)
						{
							MessageInfo mi = col[i];
							if (mi == null)
								continue;
							// Only items whose message class contains "IPM.Note" or "REPORT" are
							// extracted. Other items are skipped and do not count.
							string cls = mi.MessageClass ?? string.Empty;
							if (cls.IndexOf("IPM.Note", StringComparison.OrdinalIgnoreCase) < 0 &&
							    cls.IndexOf("REPORT", StringComparison.OrdinalIgnoreCase) < 0)
								continue;
							try
							{
								// A failed extraction or conversion skips only that item.
								MapiMessage m = pst.ExtractMessage(mi).ToMapiMessageItem() as MapiMessage;
								if (m != null)
									sink.Add(m);
							}
							catch
							{
							}
						}
					}
				}
			}
			catch
			{
			}

			// If reading this folder's contents threw, its subfolders are still visited.
			if (sink.Count >= maxMessages || !folder.HasSubFolders)
				return;
			try
			{
				foreach (FolderInfo sub in folder.GetSubFolders())
				{
					SampleFolderRecursive(pst, sub, sink, maxMessages, depth + 1, maxDepth);
					if (sink.Count >= maxMessages)
						break;
				}
			}
			catch
			{
			}
		}
	}
}
