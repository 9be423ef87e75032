/*
 * Writes a per-run JSON Lines event log and a free-text detail log under the local application
 * data folder, rotating the prior run into previous_session.jsonl and into an archive capped by
 * count and size. BeginNewRun starts each run: it archives and clears the old files, draws a new
 * session id and writes the sessionStart line. Info, Warn, Error and CompleteSession then append
 * lines that carry that id. Every line is built by hand with JsonEscape and appended under one
 * shared lock, and I/O failures are swallowed rather than raised to the caller. The Read methods
 * return file text for display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace SplitTool;

/// <summary>
/// Structured JSON Lines session log under %LOCALAPPDATA%\BellanoSplitTool\Logs.
/// Each line is a single JSON object for support tickets and automated analysis.
/// </summary>
public static class SessionLog
{
	/// <summary>
	/// One lock guards writes to the current, previous and detail files so lines from different
	/// threads are not interleaved; BeginNewRun holds it through the whole rotation.
	/// </summary>
	private static readonly object SyncRoot = new object();

	private const int MaxArchiveFiles = 10;

	/// <summary>
	/// Total size cap for the archive folder, 100 MiB (100 × 1024 × 1024 bytes); TrimArchive
	/// applies it after the file-count cap.
	/// </summary>
	private const long MaxArchiveBytes = 104857600L;

	/// <summary>When false, detail narrative file is not updated (avoids extra I/O on large runs).</summary>
	public static bool EnableDetailLog = true;

	private static string _sessionId;

	/// <summary>
	/// Set by BeginNewRun; CompleteSession measures duration from it, so before any run it is
	/// DateTime.MinValue and the duration is counted from year 1.
	/// </summary>
	private static DateTime _sessionStartUtc;

	public static string LogDirectory => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BellanoSplitTool", "Logs");

	public static string ArchiveDirectory => Path.Combine(LogDirectory, "archive");

	public static string CurrentFilePath => Path.Combine(LogDirectory, "current_session.jsonl");

	public static string PreviousFilePath => Path.Combine(LogDirectory, "previous_session.jsonl");

	/// <summary>Human-readable trace for troubleshooting.</summary>
	public static string DetailLogPath => Path.Combine(LogDirectory, "session_detail.log");

	/// <summary>
	/// Empty rather than null until BeginNewRun assigns the first id.
	/// </summary>
	public static string CurrentSessionId => _sessionId ?? string.Empty;

	/// <summary>
	/// CreateDirectory does nothing for folders that already exist, so every write path calls this
	/// before touching a file.
	/// </summary>
	public static void EnsureDirectory()
	{
		Directory.CreateDirectory(LogDirectory);
		Directory.CreateDirectory(ArchiveDirectory);
	}

	internal static string JsonEscape(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			return string.Empty;
		}
		StringBuilder sb = new StringBuilder(s.Length + 16);
		foreach (char c in s)
		{
			switch (c)
			{
			case '\\':
				sb.Append("\\\\");
				break;
			case '"':
				sb.Append("\\\"");
				break;
			case '\n':
				sb.Append("\\n");
				break;
			case '\r':
				break;
			case '\t':
				sb.Append("\\t");
				break;
			default:
				if (c < ' ')
				{
					sb.AppendFormat("\\u{0:X4}", (int)c);
				}
				else
					sb.Append(c);
				break;
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Falls back to unknown when the version cannot be read, including when Version is null and
	/// the ToString call throws.
	/// </summary>
	private static string GetAppVersion()
	{
		try
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}
		catch
		{
			return "unknown";
		}
	}

	/// <summary>
	/// Callers must already hold SyncRoot and have created the folder; each line ends in CRLF so
	/// the file stays one JSON object per line.
	/// </summary>
	private static void WriteJsonLineUnlocked(string jsonLine)
	{
		File.AppendAllText(CurrentFilePath, jsonLine + "\r\n", Encoding.UTF8);
	}

	/// <summary>
	/// Ignores null or empty input; otherwise creates the folders and appends under the lock,
	/// discarding any exception so a failed write loses only that one line.
	/// </summary>
	public static void WriteJsonLine(string jsonLine)
	{
		if (string.IsNullOrEmpty(jsonLine))
		{
			return;
		}
		lock (SyncRoot)
		{
			try
			{
				EnsureDirectory();
				WriteJsonLineUnlocked(jsonLine);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Builds one JSON object: time and level always, event, sessionId and message only when
	/// non-empty, then each extra pair as a string field. Extra entries with an empty key are
	/// skipped and null values become empty strings, so a file entry with a null value is written
	/// as "file":"". Time is UTC in the round-trip o format.
	/// </summary>
	private static void WriteEvent(string level, string eventName, string message, IDictionary<string, string> extra = null)
	{
		StringBuilder sb = new StringBuilder(256);
		sb.Append("{\"time\":\"").Append(DateTime.UtcNow.ToString("o")).Append('"');
		sb.Append(",\"level\":\"").Append(JsonEscape(level)).Append('"');
		if (!string.IsNullOrEmpty(eventName))
		{
			sb.Append(",\"event\":\"").Append(JsonEscape(eventName)).Append('"');
		}
		if (!string.IsNullOrEmpty(_sessionId))
		{
			sb.Append(",\"sessionId\":\"").Append(JsonEscape(_sessionId)).Append('"');
		}
		if (!string.IsNullOrEmpty(message))
		{
			sb.Append(",\"message\":\"").Append(JsonEscape(message)).Append('"');
		}
		if (extra != null)
		{
			foreach (KeyValuePair<string, string> item in extra)
			{
				if (!string.IsNullOrEmpty(item.Key))
				{
					sb.Append(",\"").Append(JsonEscape(item.Key)).Append("\":\"")
						.Append(JsonEscape(item.Value ?? string.Empty))
						.Append('"');
				}
			}
		}
		sb.Append('}');
		WriteJsonLine(sb.ToString());
	}

	public static void Info(string message, string eventName = "Info")
	{
		WriteEvent("INFO", eventName, message);
	}

	public static void Info(string message, string eventName, IDictionary<string, string> extra)
	{
		WriteEvent("INFO", eventName, message, extra);
	}

	public static void Warn(string message, string eventName = "Warn")
	{
		WriteEvent("WARN", eventName, message);
	}

	public static void Warn(string message, string eventName, IDictionary<string, string> extra)
	{
		WriteEvent("WARN", eventName, message, extra);
	}

	/// <summary>
	/// Passes null extra when there is no exception, so the line carries no empty exception field.
	/// </summary>
	public static void Error(string message, Exception ex = null, string eventName = "Error")
	{
		Dictionary<string, string> extra = new Dictionary<string, string>();
		if (ex != null)
		{
			extra["exception"] = ex.ToString();
		}
		WriteEvent("ERROR", eventName, message, extra.Count > 0 ? extra : null);
	}

	/// <summary>
	/// Context entries are merged after the exception, so a context key named exception replaces
	/// the exception text.
	/// </summary>
	public static void Error(string message, Exception ex, string eventName, IDictionary<string, string> context)
	{
		Dictionary<string, string> extra = new Dictionary<string, string>();
		if (ex != null)
		{
			extra["exception"] = ex.ToString();
		}
		if (context != null)
		{
			foreach (KeyValuePair<string, string> item in context)
			{
				if (!string.IsNullOrEmpty(item.Key))
				{
					extra[item.Key] = item.Value ?? string.Empty;
				}
			}
		}
		WriteEvent("ERROR", eventName, message, extra.Count > 0 ? extra : null);
	}

	/// <summary>
	/// Appends to the detail file only while detail logging is on; a null line becomes a blank
	/// line.
	/// </summary>
	public static void AppendDetailLine(string line)
	{
		if (!EnableDetailLog)
		{
			return;
		}
		line = line ?? string.Empty;
		lock (SyncRoot)
		{
			try
			{
				EnsureDirectory();
				File.AppendAllText(DetailLogPath, line + "\r\n", Encoding.UTF8);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// First deletes every archive beyond the ten newest by last write time, then rescans and,
	/// while the total still exceeds the byte cap, deletes from the oldest end, keeping at least
	/// the newest file. For example, with twelve files the two oldest go in the first pass; if the
	/// ten left total 120 MiB, the oldest are removed until the sum is at or below 100 MiB or one
	/// file remains.
	/// </summary>
	private static void TrimArchive()
	{
		try
		{
			if (!Directory.Exists(ArchiveDirectory))
			{
				return;
			}
			List<FileInfo> list = new List<FileInfo>();
			string[] files = Directory.GetFiles(ArchiveDirectory, "*.jsonl");
			foreach (string path in files)
			{
				list.Add(new FileInfo(path));
			}
			list.Sort((FileInfo a, FileInfo b) => b.LastWriteTimeUtc.CompareTo(a.LastWriteTimeUtc));
			for (int j = 0; j < list.Count; j++)
			{
				if (j < MaxArchiveFiles)
				{
					continue;
				}
				try
				{
					list[j].Delete();
				}
				catch
				{
				}
			}
			// Rescans because deletes in the first pass may have failed and left files behind.
			list.Clear();
			string[] remaining = Directory.GetFiles(ArchiveDirectory, "*.jsonl");
			foreach (string path in remaining)
			{
				list.Add(new FileInfo(path));
			}
			list.Sort((FileInfo a, FileInfo b) => b.LastWriteTimeUtc.CompareTo(a.LastWriteTimeUtc));
			long totalBytes = 0L;
			foreach (FileInfo item in list)
			{
				totalBytes += item.Length;
			}
			while (totalBytes > MaxArchiveBytes && list.Count > 1)
			{
				FileInfo oldest = list[list.Count - 1];
				try
				{
					totalBytes -= oldest.Length;
					oldest.Delete();
				}
				catch
				{
				}
				list.RemoveAt(list.Count - 1);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Copies a non-empty file into the archive under a UTC timestamp to the second plus eight hex
	/// characters of a new GUID, so two archives made in the same second get distinct names, then
	/// trims the archive. Missing or empty files are not archived.
	/// </summary>
	private static void ArchiveFileIfNonEmpty(string path)
	{
		try
		{
			if (!File.Exists(path))
			{
				return;
			}
			FileInfo fileInfo = new FileInfo(path);
			if (fileInfo.Length == 0L)
			{
				return;
			}
			EnsureDirectory();
			string archiveName = "session_" + DateTime.UtcNow.ToString("yyyyMMdd_HHmmss") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".jsonl";
			string destFileName = Path.Combine(ArchiveDirectory, archiveName);
			File.Copy(path, destFileName, overwrite: true);
			TrimArchive();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Archives the non-empty current log and copies it to the previous-run file, deletes the
	/// current, detail and older plain-text logs, then sets a new id and start time and writes the
	/// sessionStart line. Each phase has its own try, so a failed rotation still lets the new
	/// session begin.
	/// </summary>
	public static void BeginNewRun(string inputFile, string splitType, string outputFolder)
	{
		lock (SyncRoot)
		{
			try
			{
				EnsureDirectory();
				if (File.Exists(CurrentFilePath))
				{
					FileInfo fileInfo = new FileInfo(CurrentFilePath);
					if (fileInfo.Length > 0)
					{
						// Archiving and the previous-run copy must come before the deletes below,
						// or the prior run's log is lost.
						ArchiveFileIfNonEmpty(CurrentFilePath);
						File.Copy(CurrentFilePath, PreviousFilePath, overwrite: true);
					}
				}
			}
			catch
			{
			}
			try
			{
				if (File.Exists(CurrentFilePath))
				{
					File.Delete(CurrentFilePath);
				}
				if (File.Exists(DetailLogPath))
				{
					File.Delete(DetailLogPath);
				}
				string oldTextLogPath = Path.Combine(LogDirectory, "current_session.log");
				if (File.Exists(oldTextLogPath))
				{
					File.Delete(oldTextLogPath);
				}
			}
			catch
			{
			}
			// The id is a 32-character hex GUID that needs no escaping, which is why it is
			// appended raw below.
			_sessionId = Guid.NewGuid().ToString("N");
			_sessionStartUtc = DateTime.UtcNow;
			try
			{
				StringBuilder sb = new StringBuilder(512);
				sb.Append("{\"time\":\"").Append(_sessionStartUtc.ToString("o")).Append('"');
				sb.Append(",\"level\":\"INFO\"");
				sb.Append(",\"event\":\"sessionStart\"");
				sb.Append(",\"sessionId\":\"").Append(_sessionId).Append('"');
				sb.Append(",\"startTime\":\"").Append(_sessionStartUtc.ToString("o")).Append('"');
				sb.Append(",\"inputFile\":\"").Append(JsonEscape(inputFile ?? string.Empty)).Append('"');
				sb.Append(",\"splitType\":\"").Append(JsonEscape(splitType ?? string.Empty)).Append('"');
				sb.Append(",\"outputFolder\":\"").Append(JsonEscape(outputFolder ?? string.Empty)).Append('"');
				sb.Append(",\"machine\":\"").Append(JsonEscape(Environment.MachineName)).Append('"');
				sb.Append(",\"user\":\"").Append(JsonEscape(Environment.UserName)).Append('"');
				sb.Append(",\"version\":\"").Append(JsonEscape(GetAppVersion())).Append('"');
				sb.Append('}');
				// Uses the unlocked writer because SyncRoot is already held, relying on the
				// folders created in the first phase.
				WriteJsonLineUnlocked(sb.ToString());
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Records a line as a short unstructured info event.
	/// </summary>
	public static void AppendLine(string line)
	{
		Info(line, "LegacyLine");
	}

	/// <summary>
	/// Writes the full progress-form text snapshot to session_detail.log when tracing is enabled.
	/// </summary>
	public static void WriteFullLog(string fullText)
	{
		if (!EnableDetailLog)
		{
			return;
		}
		lock (SyncRoot)
		{
			try
			{
				EnsureDirectory();
				// Overwrites the whole detail file with the snapshot, unlike AppendDetailLine
				// which appends.
				File.WriteAllText(DetailLogPath, fullText ?? string.Empty, Encoding.UTF8);
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Persists the big narrative log and a single info event noting the path (no Error: this is normal).
	/// </summary>
	public static void WriteDetailAndNote(string fullText)
	{
		if (!EnableDetailLog)
		{
			return;
		}
		WriteFullLog(fullText);
		// A null text counts as 0 characters; a 1500-character snapshot logs Detail log updated
		// (1500 chars).
		int length = fullText != null ? fullText.Length : 0;
		Info("Detail log updated (" + length + " chars). See session_detail.log", "DetailSnapshot");
	}

	/// <summary>
	/// Writes the sessionEnd line with level ERROR when success is false; total is the sum of the
	/// three counters, e.g. 90 processed, 5 failed and 5 skipped give total 100.
	/// </summary>
	public static void CompleteSession(bool success, long processed, long failed, long skipped, string errorSummary = null)
	{
		DateTime utcNow = DateTime.UtcNow;
		double durationSeconds = (utcNow - _sessionStartUtc).TotalSeconds;
		// Clamped so a wall-clock step backwards after BeginNewRun cannot log a negative duration.
		if (durationSeconds < 0.0)
		{
			durationSeconds = 0.0;
		}
		StringBuilder sb = new StringBuilder(512);
		sb.Append("{\"time\":\"").Append(utcNow.ToString("o")).Append('"');
		sb.Append(",\"level\":\"").Append(success ? "INFO" : "ERROR").Append('"');
		sb.Append(",\"event\":\"sessionEnd\"");
		if (!string.IsNullOrEmpty(_sessionId))
		{
			sb.Append(",\"sessionId\":\"").Append(JsonEscape(_sessionId)).Append('"');
		}
		sb.Append(",\"startTime\":\"").Append(_sessionStartUtc.ToString("o")).Append('"');
		sb.Append(",\"endTime\":\"").Append(utcNow.ToString("o")).Append('"');
		sb.Append(",\"success\":").Append(success ? "true" : "false");
		long total = processed + failed + skipped;
		sb.Append(",\"summary\":{");
		sb.Append("\"total\":").Append(total);
		sb.Append(",\"processed\":").Append(processed);
		sb.Append(",\"failed\":").Append(failed);
		sb.Append(",\"skipped\":").Append(skipped);
		// Invariant culture keeps a dot decimal separator so the JSON number stays valid; 12.3456
		// seconds prints as 12.346 and 5 as 5.
		sb.Append(",\"durationSeconds\":").Append(durationSeconds.ToString("0.###", CultureInfo.InvariantCulture));
		sb.Append('}');
		if (!string.IsNullOrEmpty(errorSummary))
		{
			sb.Append(",\"error\":\"").Append(JsonEscape(errorSummary)).Append('"');
		}
		sb.Append('}');
		WriteJsonLine(sb.ToString());
	}

	/// <summary>
	/// Writes the session end event using long counters and optional trial statistics.
	/// </summary>
	public static void CompleteSession(SessionSummary summary)
	{
		// A null summary is logged as a failed run with one skipped item and the reason as the
		// error text.
		if (summary == null)
		{
			CompleteSession(success: false, 0L, 0L, 1L, "SessionSummary was null");
			return;
		}
		// With no extended or trial counter set, the simple overload is used, so the summary
		// carries processed instead of itemsSeen and itemsExported.
		bool hasExtendedCounters = summary.ItemsSeen.HasValue || summary.ItemsExported.HasValue || summary.FoldersProcessed.HasValue || summary.TrialExportCap.HasValue || summary.TrialDeferredDueToCap.HasValue || summary.TrialItemsExported.HasValue;
		if (!hasExtendedCounters)
		{
			CompleteSession(summary.Success, summary.Processed, summary.Failed, summary.Skipped, summary.ErrorSummary);
			return;
		}
		DateTime utcNow = DateTime.UtcNow;
		double durationSeconds = (utcNow - _sessionStartUtc).TotalSeconds;
		if (durationSeconds < 0.0)
		{
			durationSeconds = 0.0;
		}
		// Missing counters fall back: items seen is processed plus skipped plus failed, items
		// exported is processed, and folders is 0. Items seen already hold the skipped and failed
		// items, so they are the total.
		long itemsSeen = summary.ItemsSeen.HasValue ? summary.ItemsSeen.Value : (summary.Processed + summary.Skipped + summary.Failed);
		long itemsExported = summary.ItemsExported.HasValue ? summary.ItemsExported.Value : summary.Processed;
		long foldersProcessed = summary.FoldersProcessed.HasValue ? summary.FoldersProcessed.Value : 0;
		StringBuilder sb = new StringBuilder(640);
		sb.Append("{\"time\":\"").Append(utcNow.ToString("o")).Append('"');
		sb.Append(",\"level\":\"").Append(summary.Success ? "INFO" : "ERROR").Append('"');
		sb.Append(",\"event\":\"sessionEnd\"");
		if (!string.IsNullOrEmpty(_sessionId))
		{
			sb.Append(",\"sessionId\":\"").Append(JsonEscape(_sessionId)).Append('"');
		}
		sb.Append(",\"startTime\":\"").Append(_sessionStartUtc.ToString("o")).Append('"');
		sb.Append(",\"endTime\":\"").Append(utcNow.ToString("o")).Append('"');
		sb.Append(",\"success\":").Append(summary.Success ? "true" : "false");
		sb.Append(",\"summary\":{");
		// Here total is itemsSeen, and processed is not written as a field of its own.
		sb.Append("\"total\":").Append(itemsSeen);
		sb.Append(",\"itemsSeen\":").Append(itemsSeen);
		sb.Append(",\"itemsExported\":").Append(itemsExported);
		sb.Append(",\"foldersProcessed\":").Append(foldersProcessed);
		sb.Append(",\"failed\":").Append(summary.Failed);
		sb.Append(",\"skipped\":").Append(summary.Skipped);
		sb.Append(",\"durationSeconds\":").Append(durationSeconds.ToString("0.###", CultureInfo.InvariantCulture));
		sb.Append('}');
		// The trial object appears only when at least one trial counter is set; isFirstField
		// places commas so absent fields leave no stray comma, e.g. limit 50 and deferred 3 alone
		// give "trial":{"limit":50,"deferred":3}.
		if (summary.TrialExportCap.HasValue || summary.TrialDeferredDueToCap.HasValue || summary.TrialItemsExported.HasValue)
		{
			sb.Append(",\"trial\":{");
			bool isFirstField = true;
			if (summary.TrialExportCap.HasValue)
			{
				sb.Append("\"limit\":").Append(summary.TrialExportCap.Value);
				isFirstField = false;
			}
			if (summary.TrialItemsExported.HasValue)
			{
				if (!isFirstField)
				{
					sb.Append(',');
				}
				sb.Append("\"exported\":").Append(summary.TrialItemsExported.Value);
				isFirstField = false;
			}
			if (summary.TrialDeferredDueToCap.HasValue)
			{
				if (!isFirstField)
				{
					sb.Append(',');
				}
				sb.Append("\"deferred\":").Append(summary.TrialDeferredDueToCap.Value);
			}
			sb.Append('}');
		}
		if (!string.IsNullOrEmpty(summary.ErrorSummary))
		{
			sb.Append(",\"error\":\"").Append(JsonEscape(summary.ErrorSummary)).Append('"');
		}
		sb.Append('}');
		WriteJsonLine(sb.ToString());
	}

	/// <summary>
	/// Returns empty when the file is missing and a placeholder message when reading fails, so
	/// callers can show the result directly.
	/// </summary>
	public static string ReadCurrentSafe()
	{
		try
		{
			if (!File.Exists(CurrentFilePath))
			{
				return string.Empty;
			}
			return File.ReadAllText(CurrentFilePath, Encoding.UTF8);
		}
		catch
		{
			return "(Could not read current log.)";
		}
	}

	public static string ReadPreviousSafe()
	{
		try
		{
			if (!File.Exists(PreviousFilePath))
			{
				return string.Empty;
			}
			return File.ReadAllText(PreviousFilePath, Encoding.UTF8);
		}
		catch
		{
			return "(Could not read previous log.)";
		}
	}

	public static string ReadDetailSafe()
	{
		try
		{
			if (!File.Exists(DetailLogPath))
			{
				return string.Empty;
			}
			return File.ReadAllText(DetailLogPath, Encoding.UTF8);
		}
		catch
		{
			// Unlike the other two readers, a read failure here also yields empty text.
			return string.Empty;
		}
	}
}
