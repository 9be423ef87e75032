/*
 * Holds the split settings as mutable static fields shared by the whole program, together with the
 * folder allow-list that can limit a split to chosen folders. SetIncludedFoldersFromMainGrid
 * normalizes the chosen paths into IncludedFolderPaths and turns RestrictSplitToSelectedFolders
 * on. IsFolderOnPathToAnySelection, ShouldExportFolderContents and ShouldProcessFolderListEntry
 * then test folder paths against that set, and all three return true for every folder while the
 * restriction is off. Paths are compared case-insensitively after NormalizeFolderPathForSelection,
 * and GetPstRelativePath turns an Aspose PST folder into the same rootless form. The remaining
 * helpers map localized root folder names to fixed list keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SplitTool;

internal class StaticClass
{
	public static string SplitType = string.Empty;

	public static string SourceFileName = string.Empty;

	public static string TargetLocation = string.Empty;

	public static long SplitFileSize = 0L;

	public static string SelectedFolder = string.Empty;

	public static int StartYear = 0;

	public static int EndYear = 0;

	public const int YearSplitUndatedBucketYear = 1900;

	public static DateTime? SplitDate = null;

	public static ArrayList arrAllFolders = new ArrayList();

	public static ArrayList arrNoEmptyFolders = new ArrayList();

	public static bool RestrictSplitToSelectedFolders = false;

	/// <summary>
	/// Case-insensitive, so Inbox and INBOX count as one selection; in this class it is filled only
	/// by SetIncludedFoldersFromMainGrid.
	/// </summary>
	public static HashSet<string> IncludedFolderPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

	public static HashSet<string> IncludedFolderKeySet = new HashSet<string>(StringComparer.Ordinal);

	public static ArrayList arrYear = new ArrayList();

	/// <summary>
	/// These defaults, like SearchFilterDateFrom and SearchFilterDateTo, are evaluated once when
	/// the class is first used, so the default window is the month up to that day, not up to the
	/// day a split starts.
	/// </summary>
	public static DateTime DateRangeStart = DateTime.Today.AddMonths(-1);

	public static DateTime DateRangeEnd = DateTime.Today;

	public static string DateRangeInterval = "Daily";

	public static int DateRangeCustomDays = 7;

	public static bool DateRangeIncludeNoDate = true;

	public static string DateRangeDateField = "DeliveryTime";

	public static string DateRangeNaming = "Auto";

	public static bool DateRangeFlattenFolders = false;

	public static string SenderSelectionMode = "Sender";

	public static string SenderInputMode = "AutoDetect";

	public static string SenderManualList = string.Empty;

	public static string SenderDomainList = string.Empty;

	public static int SenderAutoDetectTopCount = 20;

	public static bool SenderCaseInsensitive = true;

	public static bool SenderIncludeUnknownPst = true;

	public static bool SenderGroupSmallIntoOthers = false;

	public static string OthersBucketName = "others";

	public static string SenderFileNaming = "SenderFile";

	public static string CategorySource = "OutlookCategories";

	public static string CategoryCustomTagsList = string.Empty;

	public static string CategoryMultiMatchMode = "DuplicateEach";

	public static bool CategoryUncategorizedPst = true;

	public static string AttachmentCondition = "HasAttachments";

	public static double AttachmentSizeThresholdMb = 5.0;

	public static bool AttachmentIncludeInline = false;

	public static bool AttachmentFilterByExtension = false;

	public static string AttachmentExtensionList = string.Empty;

	public static string SearchFilterQueryMode = "Basic";

	public static string SearchFilterSubjectContains = string.Empty;

	public static string SearchFilterFrom = string.Empty;

	public static string SearchFilterTo = string.Empty;

	public static DateTime SearchFilterDateFrom = DateTime.Today.AddMonths(-1);

	public static DateTime SearchFilterDateTo = DateTime.Today;

	public static bool SearchFilterUseDateRange = false;

	public static string SearchFilterAttachment = "Any";

	public static string SearchFilterAdvancedText = string.Empty;

	public static string SearchFilterBasicLogic = "And";

	public static string SearchFilterOutputMode = "SinglePstPerFilter";

	public static bool ItemTypeIncludeEmails = true;

	public static bool ItemTypeIncludeContacts = true;

	public static bool ItemTypeIncludeCalendar = true;

	public static bool ItemTypeIncludeTasks = true;

	public static bool ItemTypeIncludeNotes = true;

	public static bool ItemTypeIncludeJournal = true;

	public static bool ItemTypeIncludeOtherTypes = false;

	public static string ItemTypeBehavior = "SeparatePstPerType";

	public static bool YearSplitIncludeNoDate = true;

	public static bool EngineWalkIgnoreDeletedFolders = false;

	/// <summary>
	/// Turns the restriction off and empties both sets, after which every folder test returns true.
	/// </summary>
	public static void ClearIncludedFolderFilter()
	{
		RestrictSplitToSelectedFolders = false;
		IncludedFolderKeySet.Clear();
		IncludedFolderPaths.Clear();
	}

	/// <summary>Adds each distinct MainForm grid row value (dropdown labels/paths) to the allow-list.</summary>
	public static void SetIncludedFoldersFromMainGrid(IEnumerable<string> folderPathsFromGrid)
	{
		// Both sets are cleared first, so each call replaces the previous selection rather than
		// adding to it.
		IncludedFolderKeySet.Clear();
		IncludedFolderPaths.Clear();
		// A null list leaves the restriction off. Entries that normalize to empty are dropped, and
		// the restriction is on only if a path remains; for example, the two entries "
		// /Inbox/Work/ " and "" leave just Inbox\Work.
		if (folderPathsFromGrid == null)
		{
			RestrictSplitToSelectedFolders = false;
			return;
		}
		foreach (string item in folderPathsFromGrid)
		{
			string normalized = NormalizeFolderPathForSelection(item);
			if (!string.IsNullOrEmpty(normalized))
			{
				IncludedFolderPaths.Add(normalized);
			}
		}
		RestrictSplitToSelectedFolders = IncludedFolderPaths.Count > 0;
	}

	/// <summary>
	/// Trims spaces, turns slashes into backslashes, collapses repeated backslashes in a loop, then
	/// strips leading and trailing backslashes; for example, /Inbox//Work/ becomes Inbox\Work.
	/// Blank or null input gives empty.
	/// </summary>
	public static string NormalizeFolderPathForSelection(string path)
	{
		if (string.IsNullOrWhiteSpace(path))
		{
			return string.Empty;
		}
		string normalized = path.Trim().Replace('/', '\\');
		while (normalized.Contains("\\\\"))
		{
			normalized = normalized.Replace("\\\\", "\\");
		}
		return normalized.Trim('\\');
	}

	/// <summary>
	/// Drops the first component of the folder's full path, so Root\Inbox\Work gives Inbox\Work. A
	/// single component is returned as is, and a blank path, an empty split or an exception falls
	/// back to the display name.
	/// </summary>
	public static string GetPstRelativePath(Aspose.Email.Storage.Pst.FolderInfo folder)
	{
		if (folder == null)
		{
			return string.Empty;
		}
		try
		{
			string fullPath = folder.RetrieveFullPath();
			if (string.IsNullOrWhiteSpace(fullPath))
			{
				return folder.DisplayName ?? string.Empty;
			}
			string[] parts = fullPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length > 1)
			{
				return string.Join("\\", parts, 1, parts.Length - 1);
			}
			return (parts.Length != 1 ? folder.DisplayName : parts[0]) ?? string.Empty;
		}
		catch
		{
			return folder.DisplayName ?? string.Empty;
		}
	}

	/// <summary>
	/// True for a selected folder, its ancestors and its descendants. With Inbox\Work selected,
	/// Inbox and Inbox\Work\2020 are true and Inbox\Other is false, so a tree walk can descend
	/// through parents to reach the selection.
	/// </summary>
	public static bool IsFolderOnPathToAnySelection(string folderPath)
	{
		if (!RestrictSplitToSelectedFolders || IncludedFolderPaths == null || IncludedFolderPaths.Count == 0)
		{
			return true;
		}
		folderPath = NormalizeFolderPathForSelection(folderPath);
		if (string.IsNullOrEmpty(folderPath))
		{
			return false;
		}
		foreach (string includedFolderPath in IncludedFolderPaths)
		{
			// The appended backslash stops Inbox\Work from matching a sibling such as Inbox\Work2.
			if (!string.IsNullOrEmpty(includedFolderPath) && (folderPath.Equals(includedFolderPath, StringComparison.OrdinalIgnoreCase) || includedFolderPath.StartsWith(folderPath + "\\", StringComparison.OrdinalIgnoreCase) || folderPath.StartsWith(includedFolderPath + "\\", StringComparison.OrdinalIgnoreCase)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Stricter than IsFolderOnPathToAnySelection: only the selected folder and its descendants
	/// pass, so with Inbox\Work selected the parent Inbox is walked but its own items are not
	/// exported.
	/// </summary>
	public static bool ShouldExportFolderContents(string folderPath)
	{
		if (!RestrictSplitToSelectedFolders || IncludedFolderPaths == null || IncludedFolderPaths.Count == 0)
		{
			return true;
		}
		folderPath = NormalizeFolderPathForSelection(folderPath);
		if (string.IsNullOrEmpty(folderPath))
		{
			return false;
		}
		foreach (string includedFolderPath in IncludedFolderPaths)
		{
			if (!string.IsNullOrEmpty(includedFolderPath) && (folderPath.Equals(includedFolderPath, StringComparison.OrdinalIgnoreCase) || folderPath.StartsWith(includedFolderPath + "\\", StringComparison.OrdinalIgnoreCase)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Main form folder ListBox entries are first path component only. Include when any selected path starts under that label.
	/// </summary>
	public static bool ShouldProcessFolderListEntry(string rootFolderLabel)
	{
		if (!RestrictSplitToSelectedFolders || IncludedFolderPaths == null || IncludedFolderPaths.Count == 0)
		{
			return true;
		}
		if (string.IsNullOrEmpty(rootFolderLabel))
		{
			return false;
		}
		foreach (string includedFolderPath in IncludedFolderPaths)
		{
			if (string.IsNullOrEmpty(includedFolderPath))
			{
				continue;
			}
			// Only the first component of each selected path is compared, so the label Inbox
			// matches a selection of Inbox\Work; the label itself is not normalized first.
			int separator = includedFolderPath.IndexOf('\\');
			string firstComponent = separator < 0 ? includedFolderPath : includedFolderPath.Substring(0, separator);
			if (firstComponent.Equals(rootFolderLabel, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			if (includedFolderPath.Equals(rootFolderLabel, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Maps known root names, ignoring case, to fixed keys and returns any other name unchanged.
	/// Suggested contacts gives null, so callers must handle a null key; null or empty input is
	/// returned as given.
	/// </summary>
	public static string MapPstRootFolderDisplayToListKey(string displayName)
	{
		if (string.IsNullOrEmpty(displayName))
		{
			return displayName;
		}
		string lower = displayName.ToLower();
		if (lower == "suggested contacts")
		{
			return null;
		}
		if (lower == "contacts")
		{
			return "Contacts";
		}
		if (lower == "calendar")
		{
			return "Calendar";
		}
		if (lower == "drafts")
		{
			return "Drafts";
		}
		if (lower == "inbox")
		{
			return "Inbox";
		}
		if (lower == "journal")
		{
			return "Journal";
		}
		if (lower == "notes")
		{
			return "Notes";
		}
		if (lower == "outbox")
		{
			return "Outbox";
		}
		if (lower == "sent items")
		{
			return "Sent Items";
		}
		if (lower == "tasks")
		{
			return "Tasks";
		}
		// Several localized names of the deleted folder map to the one key Deleted Items.
		if (lower == "deleted items" || lower == "itens excluídos" || lower == "itens excluidos" || lower == "elementos eliminados" || lower == "elementos apagados" || lower == "gelöschte elemente" || lower == "éléments supprimés" || lower == "elementos borrados")
		{
			return "Deleted Items";
		}
		return displayName;
	}

	public static string ContactsAddedType { get; set; }

	/// <summary>
	/// Tests the whole string and then its last backslash-separated component against English and
	/// localized deleted-folder names, using substring matches after the first two exact checks.
	/// </summary>
	public static bool LegacyPathLooksLikeDeletedItems(string folderPathOrName)
	{
		if (string.IsNullOrWhiteSpace(folderPathOrName))
		{
			return false;
		}
		if (folderPathOrName.Equals("Deleted Items", StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}
		int separator = folderPathOrName.LastIndexOf('\\');
		string lastComponent = separator >= 0 ? folderPathOrName.Substring(separator + 1) : folderPathOrName;
		if (lastComponent.Equals("Deleted Items", StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}
		if (lastComponent.IndexOf("Gelöschte", StringComparison.OrdinalIgnoreCase) >= 0)
		{
			return true;
		}
		if (lastComponent.IndexOf("supprim", StringComparison.OrdinalIgnoreCase) >= 0)
		{
			return true;
		}
		if (lastComponent.IndexOf("excluíd", StringComparison.OrdinalIgnoreCase) >= 0 || lastComponent.IndexOf("excluid", StringComparison.OrdinalIgnoreCase) >= 0)
		{
			return true;
		}
		// Any last component containing Deleted matches, so Inbox\Deleted Drafts counts as deleted
		// items.
		if (lastComponent.IndexOf("Deleted", StringComparison.OrdinalIgnoreCase) >= 0)
		{
			return true;
		}
		return false;
	}
}
