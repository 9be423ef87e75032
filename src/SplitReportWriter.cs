/*
 * Turns one split's Payload into two report files. TryWrite passes every figure through a private
 * Writer, whose Add appends the same key and value to a JSON builder and to an HTML builder in one
 * call, so the two files cannot drift apart. Optional groups (buckets, pre-split check, trial)
 * become a nested JSON object plus an extra HTML heading and table only when they are present.
 * Both texts are finished in memory before either file is written. Any failure is logged through
 * SessionLog and reported to the caller as false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace SplitTool;

/// <summary>
/// Writes SplitReport.html and SplitReport.json into the output folder at the end of a split.
/// Both files carry the same figures.
/// </summary>
public static class SplitReportWriter
{
	public sealed class PreflightValidationSummary
	{
		public int Errors { get; set; }

		public int Warnings { get; set; }

		public bool Blocked { get; set; }
	}

	public sealed class Payload
	{
		public string Mode { get; set; }

		public DateTime StartedUtc { get; set; }

		public DateTime EndedUtc { get; set; }

		public long Processed { get; set; }

		public long Skipped { get; set; }

		public long Failed { get; set; }

		/// <summary>Item count per bucket; may be null.</summary>
		public IDictionary<string, int> Buckets { get; set; }

		public long ItemsTraversed { get; set; }

		public bool ItemAccountingConsistent { get; set; }

		/// <summary>May be null when no preflight ran.</summary>
		public PreflightValidationSummary PreflightValidation { get; set; }

		public long? SummaryItemsSeen { get; set; }

		public long? SummaryItemsExported { get; set; }

		public long? SummaryFoldersProcessed { get; set; }

		public bool IsTrial { get; set; }

		public int TrialLimit { get; set; }

		public long ProcessedInTrial { get; set; }

		public long? NotExportedDueToTrial { get; set; }

		public long? ItemsClassified { get; set; }

		public bool TrialFullScan { get; set; }
	}

	/// <summary>
	/// Returns false instead of throwing when the files cannot be written, so the caller still
	/// reaches its completion message.
	/// </summary>
	public static bool TryWrite(string targetFolder, Payload p)
	{
		// Bad arguments return false without a log entry; only a failure inside the try is logged.
		if (string.IsNullOrWhiteSpace(targetFolder) || p == null)
		{
			return false;
		}
		try
		{
			Writer w = new Writer();
			w.Json.Append('{');
			w.Html.Append("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"><title>Split report</title></head>\r\n<body>\r\n<h1>Split report</h1>\r\n<table>\r\n");
			w.Add("mode", p.Mode ?? string.Empty);
			w.Add("startedUtc", p.StartedUtc.ToString("o"));
			w.Add("endedUtc", p.EndedUtc.ToString("o"));
			// The duration is rounded to milliseconds: a run from 10:00:00 to 10:00:01.2346 gives
			// 1.235. An end before the start gives a negative number, since nothing checks the
			// order.
			w.Add("durationSeconds", Math.Round((p.EndedUtc - p.StartedUtc).TotalSeconds, 3));
			w.Add("processed", p.Processed);
			w.Add("skipped", p.Skipped);
			w.Add("failed", p.Failed);
			w.Add("itemsTraversed", p.ItemsTraversed);
			w.Add("itemAccountingConsistent", p.ItemAccountingConsistent);
			// These three are long? values. A long? with no value boxes to null, so Add writes
			// JSON null and an empty cell for it.
			w.Add("itemsSeen", p.SummaryItemsSeen);
			w.Add("itemsExported", p.SummaryItemsExported);
			w.Add("foldersProcessed", p.SummaryFoldersProcessed);
			// The main table closes here so that each optional group below opens its own heading
			// and table.
			w.Html.Append("</table>\r\n");
			if (p.Buckets != null)
			{
				w.Open("buckets", "Buckets");
				foreach (KeyValuePair<string, int> bucket in p.Buckets)
				{
					// Buckets appear in the dictionary's enumeration order. A null key would be
					// written as an empty name.
					w.Add(bucket.Key ?? string.Empty, bucket.Value);
				}
				w.Close();
			}
			if (p.PreflightValidation != null)
			{
				w.Open("preflightValidation", "Pre-split check");
				w.Add("errors", p.PreflightValidation.Errors);
				w.Add("warnings", p.PreflightValidation.Warnings);
				w.Add("blocked", p.PreflightValidation.Blocked);
				w.Close();
			}
			if (p.IsTrial)
			{
				w.Open("trial", "Trial");
				w.Add("limit", p.TrialLimit);
				w.Add("processedInTrial", p.ProcessedInTrial);
				w.Add("notExportedDueToTrial", p.NotExportedDueToTrial);
				w.Add("itemsClassified", p.ItemsClassified);
				w.Add("fullScan", p.TrialFullScan);
				w.Close();
			}
			w.Json.Append('}');
			w.Html.Append("</body></html>\r\n");
			string root = targetFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			// The false argument means UTF-8 without a byte order mark.
			Encoding utf8 = new UTF8Encoding(false);
			// The JSON file is written first. If the HTML write then fails, the JSON file stays on
			// disk while the method returns false.
			File.WriteAllText(Path.Combine(root, "SplitReport.json"), w.Json.ToString(), utf8);
			File.WriteAllText(Path.Combine(root, "SplitReport.html"), w.Html.ToString(), utf8);
			return true;
		}
		catch (Exception ex)
		{
			// The exception is logged and swallowed, so the caller sees only false.
			SessionLog.Error("Split report could not be written", ex, "Report");
			return false;
		}
	}

	/// <summary>
	/// Builds the JSON object and the HTML tables side by side. A null value is written as JSON
	/// null and as an empty HTML cell.
	/// </summary>
	private sealed class Writer
	{
		internal readonly StringBuilder Json = new StringBuilder(1024);

		internal readonly StringBuilder Html = new StringBuilder(2048);

		/// <summary>
		/// True while the current JSON object has no member yet, so Comma leaves out the separator
		/// exactly once per object.
		/// </summary>
		private bool _first = true;

		/// <summary>
		/// Open and Close keep no stack. The comma logic therefore holds only for groups one level
		/// deep, which is how TryWrite uses them.
		/// </summary>
		internal void Open(string key, string title)
		{
			Comma();
			Json.Append('"').Append(SessionLog.JsonEscape(key)).Append("\":{");
			// The nested object starts empty, so its first member must get no comma.
			_first = true;
			Html.Append("<h2>").Append(WebUtility.HtmlEncode(title)).Append("</h2>\r\n<table>\r\n");
		}

		internal void Close()
		{
			Json.Append('}');
			// The closed group counts as a member of the outer object, so the next Add or Open
			// needs a comma. This yields output such as
			// {"mode":"x","buckets":{"a":1},"trial":{...}}.
			_first = false;
			Html.Append("</table>\r\n");
		}

		internal void Add(string key, object value)
		{
			Comma();
			// Booleans become lowercase true/false, where Convert.ToString would give True.
			// Numbers use the invariant culture, so 1.5 never becomes 1,5. A null value gives an
			// empty string here.
			string text = value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
			Json.Append('"').Append(SessionLog.JsonEscape(key)).Append("\":");
			// Only strings, including the preformatted dates, are quoted and escaped. Numbers and
			// booleans are written bare as JSON numbers or literals.
			if (value is string)
			{
				Json.Append('"').Append(SessionLog.JsonEscape(text)).Append('"');
			}
			else
			{
				Json.Append(value == null ? "null" : text);
			}
			// Key and value are both HTML-encoded, so a bucket name such as a<b shows as text
			// rather than markup.
			Html.Append("<tr><th align=\"left\">").Append(WebUtility.HtmlEncode(key)).Append("</th><td>")
				.Append(WebUtility.HtmlEncode(text ?? string.Empty))
				.Append("</td></tr>\r\n");
		}

		private void Comma()
		{
			if (!_first)
			{
				Json.Append(',');
			}
			_first = false;
		}
	}
}
