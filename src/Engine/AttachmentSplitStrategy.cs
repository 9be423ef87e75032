/*
 * Sorts each extracted message into a named bucket according to its attachments, using the
 * attachment settings held in StaticClass. GetBucket counts the attachments that pass the inline
 * and extension filters and adds up their sizes, then turns the configured condition into a bucket
 * name. The helpers work out each attachment's extension and size and parse the user's extension
 * list. A null result means the message goes into no bucket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
	/// <summary>
	/// Bucket by attachment presence, size vs threshold, or optional extension filter.
	/// </summary>
	public sealed class AttachmentSplitStrategy : ISplitStrategy
	{
		public string GetBucket(object extractedItem, MessageInfo messageInfo, PersonalStorage sourceStore, FolderInfo containingFolder)
		{
			// Anything that is not a MapiMessage gets no bucket.
			MapiMessage mapi = extractedItem as MapiMessage;
			if (mapi == null)
			{
				return null;
			}

			// The extension list is parsed again on every call. The filter applies only when the
			// flag is set and the list is non-empty, so an enabled but empty list counts every
			// attachment.
			HashSet<string> allowed = ParseExtensions(StaticClass.AttachmentExtensionList);
			bool useFilter = StaticClass.AttachmentFilterByExtension && allowed.Count > 0;

			long totalBytes = 0L;
			int counted = 0;
			try
			{
				foreach (MapiAttachment att in mapi.Attachments)
				{
					if (att == null)
					{
						continue;
					}
					if (!StaticClass.AttachmentIncludeInline && IsLikelyInline(att))
					{
						continue;
					}
					string ext = NormalizeExtension(att);
					if (useFilter && (string.IsNullOrEmpty(ext) || !allowed.Contains(ext)))
					{
						continue;
					}
					counted++;
					totalBytes += AttachmentSize(att);
				}
			}
			catch
			{
				// Any failure while walking the attachments gives null rather than a partial
				// count.
				return null;
			}

			// An unrecognised condition string falls through to the HasAttachments rule at the
			// end.
			string condition = StaticClass.AttachmentCondition ?? "HasAttachments";
			// Both size comparisons are strict, so a total equal to the threshold goes to the
			// large bucket under LessThanMb and to the small bucket under GreaterThanMb. For
			// example, 5,242,880 bytes is 5.0 MB; with a threshold of 5 it lands in
			// attachments_small for GreaterThanMb.
			double totalMb = totalBytes / (1024.0 * 1024.0);
			double thr = Math.Max(0, StaticClass.AttachmentSizeThresholdMb);

			if (condition == "NoAttachments")
			{
				return counted == 0 ? "no_attachments" : null;
			}
			if (condition == "GreaterThanMb")
			{
				if (counted == 0)
				{
					return "no_attachments";
				}
				return totalMb > thr ? "attachments_large" : "attachments_small";
			}
			if (condition == "LessThanMb")
			{
				if (counted == 0)
				{
					return "no_attachments";
				}
				return totalMb < thr ? "attachments_small" : "attachments_large";
			}
			// HasAttachments
			return counted > 0 ? "attachments_with" : "no_attachments";
		}

		private static bool IsLikelyInline(MapiAttachment a)
		{
			// An attachment counts as inline when it has no short or long file name but does have
			// a MIME tag.
			return string.IsNullOrWhiteSpace(a.FileName) && string.IsNullOrWhiteSpace(a.LongFileName) && !string.IsNullOrWhiteSpace(a.MimeTag);
		}

		private static string NormalizeExtension(MapiAttachment a)
		{
			string e = a.Extension;
			if (string.IsNullOrWhiteSpace(e))
			{
				// The Extension property is preferred, then the extension of LongFileName, then
				// FileName. A bare "PDF" becomes ".pdf", so it matches the parsed list.
				e = Path.GetExtension(a.LongFileName ?? a.FileName ?? string.Empty);
			}
			if (string.IsNullOrWhiteSpace(e))
			{
				return null;
			}
			e = e.Trim();
			if (!e.StartsWith(".", StringComparison.Ordinal))
			{
				e = "." + e;
			}
			return e.ToLowerInvariant();
		}

		private static long AttachmentSize(MapiAttachment a)
		{
			try
			{
				// The size comes from BinaryData, then from Content as a seekable stream or byte
				// array. Errors are ignored, so an attachment of unknown size is still counted but
				// adds 0 bytes.
				if (a.BinaryData != null)
				{
					return a.BinaryData.Length;
				}
			}
			catch
			{
			}
			try
			{
				Stream s = a.Content as Stream;
				if (s != null && s.CanSeek)
				{
					return s.Length;
				}
				byte[] bytes = a.Content as byte[];
				if (bytes != null)
				{
					return bytes.Length;
				}
			}
			catch
			{
			}
			return 0L;
		}

		private static HashSet<string> ParseExtensions(string raw)
		{
			HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			if (string.IsNullOrWhiteSpace(raw))
			{
				return set;
			}
			// Entries are split on line breaks, commas, semicolons and spaces. For example, "pdf;
			// .DOCX" yields ".pdf" and ".docx".
			string[] parts = raw.Replace("\r", "\n").Split(new char[] { '\n', ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length; i++)
			{
				string p = parts[i].Trim();
				if (p.Length == 0)
				{
					continue;
				}
				if (!p.StartsWith(".", StringComparison.Ordinal))
				{
					p = "." + p;
				}
				set.Add(p.ToLowerInvariant());
			}
			return set;
		}
	}
}
