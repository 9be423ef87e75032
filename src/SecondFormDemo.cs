/*
 * Runs a PST split from an output-folder screen: by size, by top-level folder or by year on a
 * background thread, and any other split type through StrategySplitRunner. Each worker resets
 * shared counters, walks the source store with Aspose.Email, extracts each item and writes it into
 * target PST files it creates, and tallies items seen, exported, skipped and failed along with
 * per-bucket counts. Failures go to the mySB scratch log and to SessionLog. At the end the worker
 * logs an integrity check, writes the split report, shows the completion dialog on the UI thread
 * and returns to the owner form. Workers touch controls only through Invoke-based setters.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System.Security.Cryptography;
using SplitTool.Engine;

namespace SplitTool
{
	public partial class SecondFormDemo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Caps how many failures per run get a structured SessionLog entry with folder and phase
		/// context. RecordItemFailure, RecordStructuralFailure, RecordPstWriteFailure and
		/// LogSplitPhaseFailure share one running total in _structuredItemErrorsLogged. Past the
		/// cap, failures are still counted and appended to the scratch log.
		/// </summary>
		private const int MaxStructuredItemErrors = 100;
		/// <summary>
		/// Serves two roles. It is the page size for GetContentsPaged, and it is the step for
		/// MaybeLogProgress, so with 500 a progress milestone is logged at 500, 1000, 1500
		/// processed items and so on.
		/// </summary>
		private const int ProgressLogInterval = 500;
		System.Windows.Forms.PictureBox pictureBox1;
		System.Windows.Forms.ProgressBar progressBar2;
		System.Windows.Forms.Button btnSplitNow;
		System.Windows.Forms.Label lblList;
		System.Windows.Forms.ListBox listBox1;
		System.Windows.Forms.Button btnTarget;
		System.Windows.Forms.Label label7;
		System.Windows.Forms.TextBox txtFolder;
		/// <summary>
		/// Scratch log text for the current run, created fresh by each Split Now click.
		/// PersistSplitScratchToDisk copies it to logFile, and the finished text is handed to
		/// SessionLog.WriteDetailAndNote when a worker ends.
		/// </summary>
		private StringBuilder mySB =null;
		/// <summary>
		/// Holds "YEAR" or "DATE", set by SecondForm_Load from the year range. It decides which
		/// panel's radio buttons and ignore-deleted checkbox the Split Now click reads.
		/// </summary>
		private string SplitYearType = "";
		Thread exportthread =null;
		/// <summary>
		/// The year-mode walkers read this flag to skip folders whose path looks like deleted
		/// items. The Split Now click sets it to true when the visible panel's checkbox is ticked.
		/// </summary>
		private bool IsIgnoreDeletedYear=false;
		/// <summary>
		/// Target file for PersistSplitScratchToDisk. Each Split Now click clears it, and while it
		/// is empty the scratch text is kept only in memory and SessionLog.
		/// </summary>
		private string logFile = "";
		private string OutputLocationLogs ="";
		/// <summary>
		/// Year mode keeps one entry per output year here, holding the created file name.
		/// AddPSTYear appends entries, and the item writers look up the file by year before
		/// reopening it.
		/// </summary>
		private List<PSTName> listPst=new List<PSTName>();
		/// <summary>
		/// Numbers the default output names built by CreateFoldersPST. It is incremented on every
		/// call, including calls that pass an explicit name.
		/// </summary>
		private int filecount=1;
		/// <summary>
		/// currentFolder and messageCount batch "Added N messages to folder" status lines in the
		/// PstSplit event handlers.
		/// </summary>
		private string currentFolder="";
		private int messageCount=0;
		/// <summary>
		/// Running total behind the "N messages processed" sub-message in folder and year modes.
		/// ResetSessionItemCounters does not clear it, so it carries over between runs of the same
		/// form.
		/// </summary>
		int count=0;

		private bool IsIgnoreEmpty = false;

		private bool IsIgnoreDeleted = false;

		/// <summary>
		/// The output store opened by CreateFoldersPST. Folder mode writes into it and disposes it
		/// after each top-level folder. Year mode disposes it straight after AddPSTYear creates a
		/// file, and writers reopen that file per item instead.
		/// </summary>
		Aspose.Email.Storage.Pst.PersonalStorage TargetPSTGlobal=null;
		/// <summary>
		/// Path segments, below the store root, of the year-mode subfolder being split.
		/// SplitSubFolderYear rebuilds this chain inside each yearly file.
		/// </summary>
		ArrayList subfolderPath=new ArrayList();
		/// <summary>
		/// Largest year passed through the filter in AddPSTYear. The "Latest" contacts option
		/// targets the file for this year.
		/// </summary>
		private int MAXYEAR=0;

		/// <summary>
		/// Frompst is the size-mode source store and Topst the output part currently being filled.
		/// RotateSizePartIfNeeded replaces Topst whenever the part file reaches the size limit.
		/// </summary>
		private PersonalStorage Frompst;
		private PersonalStorage Topst;
		private DateTime _legacySplitStartUtc;
		/// <summary>
		/// Count of items written successfully in size mode. It drives the status label and the
		/// progress milestones, and it is the Processed value in the size-mode session summary.
		/// </summary>
		private int incrTOTAL = 0;
		private string PrevPath = string.Empty;
		private string folderInUse = string.Empty;

		/// <summary>
		/// Per-bucket item tallies for the split report. Keys compare case-insensitively, so
		/// "Inbox" and "INBOX" share one count.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<string, int> _legacyBucketCounts =
			new System.Collections.Generic.Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		/// <summary>Size-split only: running item count per folder; drives bucket labels <c>…_part1</c>, <c>…_part2</c>.</summary>
		private readonly System.Collections.Generic.Dictionary<string, int> _sizeFolderOrdinal =
			new System.Collections.Generic.Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Per-run accounting shared by all three workers. At the end, items seen are compared with
		/// exported plus item failures plus skips. Structural failures are reported but kept out of
		/// that equation.
		/// </summary>
		private int _itemFailCount;
		private int _structuralIssueCount;
		private int _itemSkipCount;
		private int _structuredItemErrorsLogged;
		private long _legacyItemsSeen;
		private long _legacyItemsExported;

		/// <summary>
		/// Path of the size part being filled. RotateSizePartIfNeeded reads this file's length on
		/// disk to decide when to start the next part.
		/// </summary>
		private string _sizeCurrentOutputPath = string.Empty;

		public SecondFormDemo()
		{
			InitializeComponent();
			Program.ApplyEditionToFormTitle(this, null);
		}

		private void btnSplitNow_Click(object sender, System.EventArgs e)
		{
			// Validates the output folder, then starts a session log and a worker thread for the
			// chosen split type. The handler returns while the worker runs, and the worker does
			// its own completion and error reporting.
			try
			{
				if (txtFolder.Text.Trim() == string.Empty)
				{
					System.Windows.Forms.MessageBox.Show(this, "Please enter  output directory", "Split", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// Stored statically before validation because the validator, every worker and the
				// report writer read StaticClass.TargetLocation rather than the text box.
				StaticClass.TargetLocation = txtFolder.Text.Trim();
				List<ValidationIssue> issues = PreSplitValidator.Validate(StaticClass.SplitType ?? string.Empty, StaticClass.SourceFileName, StaticClass.TargetLocation);
				// A false answer from the validation prompt cancels the split before any log
				// session or thread is started.
				if (!PreSplitValidationUi.Prompt(this, issues))
					return;

				SetProgressBar(true);
				// Cleared on each run, so PersistSplitScratchToDisk writes nothing unless
				// something sets a path. The scratch text still reaches SessionLog at the end of
				// the run.
				logFile = string.Empty;
				mySB = new StringBuilder();
				mySB.AppendLine("Start Logging...");

				if (StaticClass.SplitType == "Size")
				{
					SessionLog.BeginNewRun(StaticClass.SourceFileName, StaticClass.SplitType ?? string.Empty, StaticClass.TargetLocation);
					SessionLog.Info("Split started (Size).", "SplitStart");
					// Only the size worker uses incrTOTAL, so it is reset only on this path.
					incrTOTAL = 0;
					progressBar2.Style = ProgressBarStyle.Marquee;
					lblMessage.Text = "wait processing...";
					exportthread = new Thread(new ThreadStart(CreatePST));
					exportthread.Start();
				}
				else if (StaticClass.SplitType == "Folder")
				{
					SessionLog.BeginNewRun(StaticClass.SourceFileName, StaticClass.SplitType ?? string.Empty, StaticClass.TargetLocation);
					SessionLog.Info("Split started (Folder).", "SplitStart");
					progressBar2.Style = ProgressBarStyle.Marquee;
					lblMessage.Text = "wait processing...";
					exportthread = new Thread(new ThreadStart(SplitByFolderALL));
					exportthread.Start();
				}
				else if (StaticClass.SplitType == "Year")
				{
					SessionLog.BeginNewRun(StaticClass.SourceFileName, StaticClass.SplitType ?? string.Empty, StaticClass.TargetLocation);
					SessionLog.Info("Split started (Year).", "SplitStart");
					// In the YEAR layout, the three radio buttons map to All, Latest and Ignore.
					// The DATE layout offers only Latest or Ignore. If no button matches,
					// ContactsAddedType keeps whatever value it already had.
					if (SplitYearType == "YEAR")
					{
						if (rdContactsEvery.Checked)
							StaticClass.ContactsAddedType = "All";
						else if (rdContactsFirst.Checked)
							StaticClass.ContactsAddedType = "Latest";
						else if (rdContactsIgnore.Checked)
							StaticClass.ContactsAddedType = "Ignore";
					}
					else
					{
						if (rdContactsSingleDate.Checked)
							StaticClass.ContactsAddedType = "Latest";
						else if (rdIgnoreContactsDate.Checked)
							StaticClass.ContactsAddedType = "Ignore";
					}
					// Reads the ignore-deleted checkbox from whichever panel SecondForm_Load made
					// visible.
					if (SplitYearType == "YEAR" ? chkIgnoreDeletedYear.Checked : chkIgnoreDeletedDate.Checked)
						IsIgnoreDeletedYear = true;
					exportthread = new Thread(new ThreadStart(SplitByYear));
					exportthread.Start();
				}
				else
				{
					// Split types outside the three in-form modes hide the progress bar and hand
					// the form to StrategySplitRunner on this thread.
					SetProgressBar(false);
					StrategySplitRunner.Run(this, true);
				}
			}
			catch (Exception exe)
			{
				// Reached only for failures before or while starting a worker. The exception is
				// flushed to the scratch log first, then a failed session is recorded. Each step
				// has its own try, so a failure in one does not prevent the other.
				try
				{
					if (mySB != null)
					{
						mySB.AppendLine(exe.ToString());
						PersistSplitScratchToDisk();
					}
				}
				catch { }
				try
				{
					SessionLog.Error("Split failed before or while starting worker thread.", exe, "SplitStart");
					if (mySB != null && mySB.Length > 0) SessionLog.WriteDetailAndNote(mySB.ToString());
					SessionLog.CompleteSession(false, 0L, 0L, 1L, exe.Message);
				}
				catch { }
			}
		}

		private void ReturnToOwnerForm()
		{
			// Brings the owner window back, if it still exists, before ending this form's dialog
			// loop.
			try
			{
				if (Owner != null && !Owner.IsDisposed)
				{
					Owner.Show();
					Owner.Activate();
				}
			}
			catch { }

			// DialogResult ends the modal loop even while the trial notice has this form disabled
			// (Mono ignores Close on a disabled form).
			try { DialogResult = DialogResult.OK; } catch { }
		}

		private void QueueReturnToOwnerForm()
		{
			// Workers call this when they finish. BeginInvoke posts the return to the UI thread
			// without blocking the worker, and nothing is queued once the form is disposed.
			try
			{
				if (IsDisposed) return;
				if (InvokeRequired)
					BeginInvoke((System.Windows.Forms.MethodInvoker)ReturnToOwnerForm);
				else
					ReturnToOwnerForm();
			}
			catch { }
		}

		/// <summary>
		/// Returns the split report path in the target location, the HTML report before the JSON one.
		/// </summary>
		private string GetPreferredLegacyReportPath()
		{
			try
			{
				string baseDir = StaticClass.TargetLocation;
				if (string.IsNullOrWhiteSpace(baseDir)) return null;

				// Trailing separators are trimmed before combining, so "C:\Out\" yields
				// "C:\Out\SplitReport.html".
				baseDir = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				string html = Path.Combine(baseDir, "SplitReport.html");
				if (File.Exists(html)) return html;

				string json = Path.Combine(baseDir, "SplitReport.json");
				if (File.Exists(json)) return json;
			}
			catch { }
			return null;
		}

		/// <summary>
		/// After Size / Folder / Year PST Split completes: show the standard completion message, and only if
		/// the HTML or JSON report exists, offer to open it.
		/// </summary>
		private void ShowLegacyCompletionDialogAndMaybeOpenReport()
		{
			// Workers call this, so it re-enters itself on the UI thread. Invoke blocks the worker
			// until the dialog closes, which means the worker's following QueueReturnToOwnerForm
			// runs after the user answers. If Invoke throws, BeginInvoke posts the dialog without
			// waiting.
			if (InvokeRequired)
			{
				try { Invoke(new Action(ShowLegacyCompletionDialogAndMaybeOpenReport)); }
				catch
				{
					try { BeginInvoke(new Action(ShowLegacyCompletionDialogAndMaybeOpenReport)); }
					catch { }
				}
				return;
			}

			try
			{
				// Restores and raises the form so the completion message is not hidden behind
				// other windows.
				if (WindowState == FormWindowState.Minimized)
					WindowState = FormWindowState.Normal;
				Activate();
				BringToFront();
			}
			catch
			{
				// ignore - message box can still appear
			}

			string reportPath = GetPreferredLegacyReportPath();
			if (string.IsNullOrEmpty(reportPath) || !File.Exists(reportPath))
			{
				System.Windows.Forms.MessageBox.Show(this, Program.AppendDemoNotice(Program.MESS), "Split", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			DialogResult openReport = System.Windows.Forms.MessageBox.Show(
				this,
				Program.AppendDemoNotice(Program.MESS + "\r\n\r\nDo you want to open report now?"),
				"Split Completed",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Information,
				MessageBoxDefaultButton.Button1);
			// Only an explicit Yes opens the report; No or closing the box leaves it unopened.
			if (openReport != DialogResult.Yes)
				return;

			try
			{
				// Passing a file path to Process.Start opens it with the program associated with
				// its extension, such as a browser for the HTML report.
				Process.Start(reportPath);
			}
			catch
			{
				// ignore failures to open viewer/browser
			}
		}

		private void ResetSessionItemCounters()
		{
			// Called at the start of each worker before any folder is read. It clears the counters
			// and bucket maps the report reads, then tells Program a new trial run begins. count
			// and incrTOTAL are not touched here.
			_itemFailCount = 0;
			_structuralIssueCount = 0;
			_itemSkipCount = 0;
			_structuredItemErrorsLogged = 0;
			_legacyItemsSeen = 0L;
			_legacyItemsExported = 0L;
			_legacyBucketCounts.Clear();
			_sizeFolderOrdinal.Clear();
			Program.DemoBeginSplitRun();
		}

		private void BumpLegacyItemSeen()
		{
			// Each enumerated item is counted here before any skip, cap or extract check, which
			// makes items seen the left side of the accounting equation.
			_legacyItemsSeen++;
		}

		/// <summary>
		/// Call after the worker has successfully added one item to a target folder.
		/// Increments the successful-export counter and registers the copy with the trial counter;
		/// the copy that reaches the trial cap shows the one-time trial notice.
		/// </summary>
		private void LegacyRecordSuccessfulExport()
		{
			// Size mode reaches this through BumpProcessedAndShow. Folder and year modes call it
			// only when TryLegacyFolderWrite returns true.
			_legacyItemsExported++;
			Program.DemoRegisterSuccessfulItemCopy();
			if (Program.DemoSplitCapReached())
				Program.NotifyDemoExportCapReached(null);
		}

		private void LegacyBucketInc(string bucketKey)
		{
			// A null or empty key is tallied as "Other". The key is then passed through
			// BucketNameHelper with fallback "folder" and length argument 80, so raw names that
			// normalize alike share a count.
			if (string.IsNullOrEmpty(bucketKey)) bucketKey = "Other";
			bucketKey = BucketNameHelper.NormalizeBucketName(bucketKey, "folder", 80);
			int n;
			if (_legacyBucketCounts.TryGetValue(bucketKey, out n))
				_legacyBucketCounts[bucketKey] = n + 1;
			else
				_legacyBucketCounts[bucketKey] = 1;
		}

		private void LegacyBucketIncSizeByPart(string folderDisplayName)
		{
			// Estimates which size part an item lands in from a running per-folder count, assuming
			// roughly 64 KiB per item. With the default 50 MB limit, 52428800 / 65536 gives 800
			// items per part. The 801st item seen in a folder named Inbox is then tallied under
			// the normalized name plus "_part2".
			string folderKey = folderDisplayName ?? string.Empty;
			int seq;
			// The ordinal is keyed by the raw display name (null becomes empty). The label uses
			// the name normalized with length argument 60, so two folders can share a label but
			// still keep separate ordinals.
			if (!_sizeFolderOrdinal.TryGetValue(folderKey, out seq))
				seq = 0;
			seq++;
			_sizeFolderOrdinal[folderKey] = seq;

			string baseFolder = BucketNameHelper.NormalizeBucketName(folderDisplayName, "folder", 60);
			const long mb = 1048576L;
			long maxBytes = StaticClass.SplitFileSize;
			if (maxBytes <= 0)
				maxBytes = 50L * mb;
			int perPart = (int)(maxBytes / 65536L);
			// A limit under 65536 bytes would give zero items per part. It is raised to 1, so each
			// item gets its own part number in the label.
			if (perPart < 1)
				perPart = 1;
			int partIndex = 1 + (seq - 1) / perPart;
			LegacyBucketInc(baseFolder + "_part" + partIndex.ToString(CultureInfo.InvariantCulture));
		}

		private void LegacyBucketIncForCurrentSplit(string folderDisplayName)
		{
			// Size mode tallies by estimated part; every other mode tallies by normalized folder
			// name.
			if (string.Equals(StaticClass.SplitType, "Size", StringComparison.OrdinalIgnoreCase))
				LegacyBucketIncSizeByPart(folderDisplayName);
			else
				LegacyBucketInc(BucketNameHelper.NormalizeBucketName(folderDisplayName, "folder", 80));
		}

		/// <summary>
		/// Trial full scan: count messages that were enumerated but not copied to the trial output
		/// (because <c>DemoSplitCapReached()</c> stopped further item copy). Skipped and failure counts are separate.
		/// </summary>
		private static long LegacyTrialDeferredEstimate(long itemsSeen, long itemsExported, long skipped, long failed)
		{
			// Items neither skipped nor failed were classified; those not exported were held back
			// by the cap. Example: 100 seen, 5 skipped, 3 failed and 10 exported give 92
			// classified and 82 deferred. A classified total below the export count returns 0
			// instead of a negative value.
			long classified = itemsSeen - skipped - failed;
			if (classified < itemsExported) return 0L;
			return classified - itemsExported;
		}

		private void LogLegacyIntegrity(
			long itemsSeen,
			long itemsExported,
			long? foldersProcessed,
			long skipped,
			long failed,
			bool accountingOk)
		{
			// All numbers are written with invariant culture so the payload does not vary with the
			// user's locale. foldersProcessed is an empty string when null, which is how size mode
			// calls it.
			var payload = new System.Collections.Generic.Dictionary<string, string>
			{
				{ "itemsSeen", itemsSeen.ToString(CultureInfo.InvariantCulture) },
				{ "itemsExported", itemsExported.ToString(CultureInfo.InvariantCulture) },
				{ "foldersProcessed", foldersProcessed.HasValue ? foldersProcessed.Value.ToString(CultureInfo.InvariantCulture) : string.Empty },
				{ "skipped", skipped.ToString(CultureInfo.InvariantCulture) },
				{ "failed", failed.ToString(CultureInfo.InvariantCulture) },
				{ "accountingOk", accountingOk.ToString(CultureInfo.InvariantCulture) }
			};
			if (accountingOk)
				SessionLog.Info("IntegrityCheck", "Integrity", payload);
			else
				SessionLog.Warn("Integrity accounting mismatch", "Integrity", payload);
		}

		private void PersistSplitScratchToDisk()
		{
			// Skipped while no log path is set. Each call overwrites the whole file, so the file
			// always holds the full scratch text so far. Write errors are swallowed so logging
			// cannot stop the split.
			if (string.IsNullOrEmpty(logFile) || mySB == null) return;
			try
			{
				File.WriteAllText(logFile, mySB.ToString());
			}
			catch { }
		}

		private void LegacyAppendException(Exception ex)
		{
			// Appends the full exception text, including the stack trace, and flushes the scratch
			// file.
			try
			{
				if (mySB != null) mySB.AppendLine(ex.ToString());
				PersistSplitScratchToDisk();
			}
			catch { }
		}

		private void RecordItemFailure(Exception ex, string phase, string folder, string entryId = null)
		{
			// The failure counter and scratch log are updated for every failure. The structured
			// SessionLog entry and the tab-separated detail line appear only while the shared cap
			// has room. The entryId field is added only when the caller passes a non-empty id.
			_itemFailCount++;
			LegacyAppendException(ex);
			if (_structuredItemErrorsLogged >= MaxStructuredItemErrors) return;
			_structuredItemErrorsLogged++;
			var ctx = new System.Collections.Generic.Dictionary<string, string>
			{
				{ "folder", folder ?? string.Empty },
				{ "phase", phase ?? string.Empty }
			};
			if (!string.IsNullOrEmpty(entryId)) ctx["entryId"] = entryId;
			SessionLog.Error("Item processing failed", ex, "ItemError", ctx);
			SessionLog.AppendDetailLine(DateTime.UtcNow.ToString("o") + "\t" + (phase ?? "") + "\t" + (folder ?? "") + "\t" + ex.Message);
		}

		private void RecordStructuralFailure(Exception ex, string phase, string folder)
		{
			// Counts folder-level problems separately from item failures. The end-of-run
			// accounting equation leaves this counter out, while the reported failed total
			// includes it.
			_structuralIssueCount++;
			LegacyAppendException(ex);
			if (_structuredItemErrorsLogged >= MaxStructuredItemErrors) return;
			_structuredItemErrorsLogged++;
			var ctx = new System.Collections.Generic.Dictionary<string, string>
			{
				{ "folder", folder ?? string.Empty },
				{ "phase", phase ?? string.Empty }
			};
			SessionLog.Error("Split structure error", ex, "StructuralError", ctx);
			try
			{
				SessionLog.AppendDetailLine(
					DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture)
					+ "\tStructural\t" + (phase ?? string.Empty) + "\t" + (folder ?? string.Empty) + "\t"
					+ (ex != null ? ex.Message : string.Empty));
			}
			catch { }
		}

		private static string LegacyFormatEntryId(MessageInfo info)
		{
			// The entry id bytes are rendered as Base64 so they fit a text log field. A null info,
			// an empty id, or an exception while reading it all yield an empty string.
			if (info == null) return string.Empty;
			try
			{
				var eid = info.EntryId;
				if (eid != null && eid.Length > 0) return Convert.ToBase64String(eid);
			}
			catch { }
			return string.Empty;
		}

		/// <summary>
		/// Writes one item into <paramref name="dest"/> as <see cref="PstBucketWriter.AddMessageItem"/> does.
		/// True only when written; counting, the trial cap and disposal stay with the caller.
		/// </summary>
		private bool TryLegacyFolderWrite(FolderInfo dest, object item, string pstRel, MessageInfo info)
		{
			// Typed MAPI items go through AddMapiMessageItem and plain MapiMessage through
			// AddMessage. Any other object returns false without counting anything. Exceptions
			// from the store are counted by RecordPstWriteFailure here, so callers must not count
			// the same failure again.
			if (dest == null || item == null) return false;
			try
			{
				if (item is MapiContact || item is MapiCalendar || item is MapiTask || item is MapiNote || item is MapiJournal)
					dest.AddMapiMessageItem(item as IMapiMessageItem);
				else if (item is MapiMessage)
					dest.AddMessage(item as MapiMessage);
				else
					return false;
				return true;
			}
			catch (Exception ex)
			{
				RecordPstWriteFailure(ex, pstRel, info);
				return false;
			}
		}

		/// <summary>Destination <c>AddMessage</c> / <c>AddMapiMessageItem</c> failures (distinct from Extract).</summary>
		private void RecordPstWriteFailure(Exception ex, string folderPath, MessageInfo info)
		{
			// Counted under _itemFailCount like extract failures, so a failed write still balances
			// the items-seen equation. The log context carries the Base64 entry id instead of a
			// phase name.
			_itemFailCount++;
			LegacyAppendException(ex);
			if (_structuredItemErrorsLogged >= MaxStructuredItemErrors) return;
			_structuredItemErrorsLogged++;
			var ctx = new System.Collections.Generic.Dictionary<string, string>
			{
				{ "folder", folderPath ?? string.Empty },
				{ "entryId", LegacyFormatEntryId(info) }
			};
			SessionLog.Error("Write failed", ex, "Write", ctx);
			try
			{
				SessionLog.AppendDetailLine(
					DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture)
					+ "\tWrite\t" + (folderPath ?? string.Empty) + "\t" + (ex != null ? ex.Message : string.Empty));
			}
			catch { }
		}

		private void LogSplitPhaseFailure(Exception ex, string phase, string contextFolder)
		{
			// Only logs. It changes no counters, and the callers record the folder failure through
			// their return code of 0.
			LegacyAppendException(ex);
			if (_structuredItemErrorsLogged >= MaxStructuredItemErrors) return;
			_structuredItemErrorsLogged++;
			var ctx = new System.Collections.Generic.Dictionary<string, string>
			{
				{ "folder", contextFolder ?? string.Empty },
				{ "phase", phase ?? string.Empty }
			};
			SessionLog.Error("Split phase failed", ex, "PhaseError", ctx);
			SessionLog.AppendDetailLine(DateTime.UtcNow.ToString("o") + "\t" + phase + "\t" + (contextFolder ?? "") + "\t" + ex.Message);
		}

		private void MaybeLogProgress(string modeTag)
		{
			// Fires only when incrTOTAL is a positive multiple of 500. The failed figure adds item
			// and structural failures together.
			if (incrTOTAL <= 0 || (incrTOTAL % ProgressLogInterval) != 0) return;
			var p = new System.Collections.Generic.Dictionary<string, string>
			{
				{ "processed", incrTOTAL.ToString(CultureInfo.InvariantCulture) },
				{ "failed", (_itemFailCount + _structuralIssueCount).ToString(CultureInfo.InvariantCulture) },
				{ "skipped", _itemSkipCount.ToString(CultureInfo.InvariantCulture) },
				{ "mode", modeTag ?? string.Empty }
			};
			SessionLog.Info("Progress milestone", "Progress", p);
		}

		private void BumpProcessedAndShow(string folderDisplay)
		{
			// Size mode's per-item success path. It bumps incrTOTAL, records the export, and sends
			// the cap notice again when exactly 10 trial items have been copied in this run. The
			// status label gains a suffix once the trial cap is reached.
			incrTOTAL++;
			LegacyRecordSuccessfulExport();
			if (Program.isDemo && Program.DemoItemsCopiedThisRun == 10)
				Program.NotifyDemoExportCapReached(null);
			string capSuffix = (Program.isDemo && Program.DemoSplitCapReached()) ? " (trial export limit reached)" : string.Empty;
			ShowFolder("Total messages processed:- " + incrTOTAL.ToString() + " [" + folderDisplay + "]" + capSuffix);
			MaybeLogProgress(Program.isDemo ? "SizeTrial" : "Size");
		}

		private IList<MessageInfo> GetContentsPaged(FolderInfo folder)
		{
			var all = new List<MessageInfo>();
			// A null folder or one reporting no content returns an empty list, not null.
			if (folder == null || folder.ContentCount <= 0) return all;
			int start = 0;
			// Pages through the folder 500 items at a time. 1,234 items take three calls of 500,
			// 500 and 234, and the short last page ends the loop. Exactly 1,000 items need a third
			// call, which returns an empty page.
			while (true)
			{
				MessageInfoCollection page = folder.GetContents(start, ProgressLogInterval);
				if (page == null || page.Count == 0) break;
				for (int i = 0; i < page.Count; i++) all.Add(page[i]);
				start += page.Count;
				if (page.Count < ProgressLogInterval) break;
			}
			return all;
		}

		private void ReadEncodedLicenceRead()
		{
			  // Reads Config.txt from the working directory, XORs every byte with the key through
			  // EncryptDecryptLicense, and passes the result to Aspose as a license stream. Any
			  // failure is appended to the scratch log, and processing goes on without a license.
			  try
				{	 
					
					byte[] ff = File.ReadAllBytes("Config.txt");
					int i = 94;
					byte[] by = EncryptDecryptLicense(File.ReadAllBytes("Config.txt"),  i);
					MemoryStream mem=new MemoryStream(by);
					Aspose.Email.License lic=new Aspose.Email.License();
					lic.SetLicense(mem);
		}catch(Exception e)
			{
					try{ mySB.AppendLine(e.ToString());
					PersistSplitScratchToDisk();}catch{}
		}
		}

		public byte[] EncryptDecryptLicense(byte[] licBytes, int key)
{
	   // XORs each byte with the key. Applying the same key twice restores the input, so one
	   // routine both encodes and decodes. The key must keep every result within 0 to 255, because
	   // Convert.ToByte throws OverflowException otherwise.
	   byte[] bytes = new byte[licBytes.Length];
		for (int i = 0; i < licBytes.Length; i++)
	   {
		 bytes[i] = Convert.ToByte(licBytes[i] ^ key);
	   }
	   return bytes;
}	
		
		/// <summary>Case-insensitive prefix test on an Outlook <c>IPF.*</c> container class.</summary>
		private static bool ContainerClassStartsWith(string containerClass, string prefix)
		{
			// A prefix match, so a subclass such as "IPF.Appointment.Birthday" still counts as an
			// appointment folder. Null or empty classes never match.
			return !string.IsNullOrEmpty(containerClass)
			       && containerClass.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
		}

		private static StandardIpmFolder? MapContainerClassToStandardKind(string containerClass)
		{
			// Mail folders use "IPF.Note", which does not start with the longer "IPF.Notes", so
			// mail maps to null and is treated as a plain mirrored folder.
			if (ContainerClassStartsWith(containerClass, "IPF.Contact")) return StandardIpmFolder.Contacts;
			if (ContainerClassStartsWith(containerClass, "IPF.Appointment")) return StandardIpmFolder.Appointments;
			if (ContainerClassStartsWith(containerClass, "IPF.Task")) return StandardIpmFolder.Tasks;
			if (ContainerClassStartsWith(containerClass, "IPF.Notes")) return StandardIpmFolder.Notes;
			if (ContainerClassStartsWith(containerClass, "IPF.Journal")) return StandardIpmFolder.Journal;
			return null;
		}

		private static string LegacyStandardLeafName(StandardIpmFolder kind)
		{
			// Appointments become "Calendar"; every other kind uses its own name, and unknown
			// kinds fall back to "Items".
			switch (kind)
			{
				case StandardIpmFolder.Contacts: return "Contacts";
				case StandardIpmFolder.Appointments: return "Calendar";
				case StandardIpmFolder.Tasks: return "Tasks";
				case StandardIpmFolder.Notes: return "Notes";
				case StandardIpmFolder.Journal: return "Journal";
				default: return "Items";
			}
		}

		private static FolderInfo TryNavigateFolderPathFromRoot(FolderInfo root, string pathBackslashSeparated)
		{
			// Walks one GetSubFolder call per backslash-separated segment, ignoring empty
			// segments. "Inbox\Contacts" takes two calls. A missing segment or an exception
			// returns null instead of a partial folder.
			if (root == null || string.IsNullOrEmpty(pathBackslashSeparated)) return null;
			string[] segs = pathBackslashSeparated.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			FolderInfo cur = root;
			foreach (string seg in segs)
			{
				var next = default(FolderInfo);
				try { next = cur.GetSubFolder(seg); }
				catch { return null; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		private static FolderInfo EnsureLegacyTypedFolderPath(PersonalStorage pst, string pathFromRoot, StandardIpmFolder kind)
		{
			// Reuses a folder that already exists at the path. Otherwise it asks the store to
			// create a predefined folder of the given kind along the path. If creation throws, it
			// looks the path up again so a folder created earlier is still returned.
			if (pst == null || string.IsNullOrEmpty(pathFromRoot)) return null;
			FolderInfo existing = TryNavigateFolderPathFromRoot(pst.RootFolder, pathFromRoot);
			if (existing != null) return existing;
			try
			{
				return pst.CreatePredefinedFolder(pathFromRoot, kind, true);
			}
			catch (InvalidOperationException)
			{
				// Create race: another pass may have created the leaf first.
				return TryNavigateFolderPathFromRoot(pst.RootFolder, pathFromRoot);
			}
			catch
			{
				return TryNavigateFolderPathFromRoot(pst.RootFolder, pathFromRoot);
			}
		}

		private void SplitByFolderALL()
		{
			// Folder-mode worker. Each top-level folder is split into its own new PST by
			// SplitPSTFolder, which returns 1 for written, 0 for failed and 2 for skipped. Skipped
			// folders are in neither folder total.
			long foldersWrittenOK = 0;
			long foldersWriteFailed = 0;
			try
			{
				ResetSessionItemCounters();
				_legacySplitStartUtc = DateTime.UtcNow;
				SetProgressBar(true);

				if (StaticClass.SelectedFolder == "All Folders")
				{
					// With "Ignore Empty Folders" the loop uses the non-empty list, otherwise the
					// full list. Both loops skip entries that look like deleted items when that
					// option is on, and entries that ShouldProcessFolderListEntry rejects.
					if (IsIgnoreEmpty)
					{
						foreach (object objvalue in StaticClass.arrNoEmptyFolders)
						{
							string strValue = (string)objvalue;
							if (IsIgnoreDeleted &&
							    StaticClass.LegacyPathLooksLikeDeletedItems(strValue))
								continue;
							if (!StaticClass.ShouldProcessFolderListEntry(strValue))
								continue;
							// SplitPSTFolder reads the folder to split from
							// StaticClass.SelectedFolder, so it must be set before each call.
							// After the loop it holds the last processed entry.
							StaticClass.SelectedFolder = strValue;
							int splitResult = SplitPSTFolder(StaticClass.SourceFileName, StaticClass.TargetLocation);
							if (splitResult == 1) foldersWrittenOK++;
							else if (splitResult == 0) foldersWriteFailed++;
						}
					}
					else
					{
						foreach (object objvalue in StaticClass.arrAllFolders)
						{
							string strValue = (string)objvalue;
							if (IsIgnoreDeleted &&
							    StaticClass.LegacyPathLooksLikeDeletedItems(strValue))
								continue;
							if (!StaticClass.ShouldProcessFolderListEntry(strValue))
								continue;
							StaticClass.SelectedFolder = strValue;
							int splitResult = SplitPSTFolder(StaticClass.SourceFileName, StaticClass.TargetLocation);
							if (splitResult == 1) foldersWrittenOK++;
							else if (splitResult == 0) foldersWriteFailed++;
						}
					}
				}
				else
				{
					if (StaticClass.ShouldProcessFolderListEntry(StaticClass.SelectedFolder))
					{
						int splitResult = SplitPSTFolder(StaticClass.SourceFileName, StaticClass.TargetLocation);
						if (splitResult == 1) foldersWrittenOK++;
						else if (splitResult == 0) foldersWriteFailed++;
					}
				}

				// The finish sequence is fixed: flush the scratch log, close the session, log
				// integrity, write the report, then show the dialog. The report must exist before
				// the dialog so it can offer to open it.
				SetProgressBar(false);
				SetMessage("PST has been split.");
				try
				{
					mySB.AppendLine("End logs");
					PersistSplitScratchToDisk();
				}
				catch { }

				try
				{
					if (mySB != null && mySB.Length > 0) SessionLog.WriteDetailAndNote(mySB.ToString());
					SessionLog.Info("Folder split completed.", "SplitComplete");
					SessionLog.CompleteSession(new SessionSummary
					{
						Success = true,
						Processed = foldersWrittenOK,
						Failed = foldersWriteFailed + _itemFailCount + _structuralIssueCount,
						Skipped = _itemSkipCount,
						ItemsSeen = _legacyItemsSeen,
						ItemsExported = _legacyItemsExported,
						FoldersProcessed = foldersWrittenOK
					});
				}
				catch { }

				long skipped = _itemSkipCount;
				long failed = foldersWriteFailed + _itemFailCount + _structuralIssueCount;
				// Every seen item must end up exported, failed at item level or skipped. Example:
				// 120 seen, 110 exported, 4 item failures and 6 skips balance. Folder and
				// structural failures stay out of the equation but are in the reported failed
				// total.
				bool accountingOk = _legacyItemsSeen == _legacyItemsExported + _itemFailCount + _itemSkipCount;
				LogLegacyIntegrity(_legacyItemsSeen, _legacyItemsExported, foldersWrittenOK, skipped, failed, accountingOk);
				WriteLegacySplitReport(_legacyItemsExported, skipped, failed, _legacyItemsSeen, accountingOk, foldersWrittenOK);
				ShowLegacyCompletionDialogAndMaybeOpenReport();
				QueueReturnToOwnerForm();
			}
			catch (Exception exe)
			{
				// The failed total adds 1 for the exception that ended the run, on top of the
				// folder and item failures so far.
				try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
				try
				{
					SessionLog.Error("Folder split failed.", exe, "SplitComplete");
					if (mySB != null && mySB.Length > 0) SessionLog.WriteDetailAndNote(mySB.ToString());
					SessionLog.CompleteSession(new SessionSummary
					{
						Success = false,
						Processed = foldersWrittenOK,
						Failed = foldersWriteFailed + _itemFailCount + 1L,
						Skipped = _itemSkipCount,
						ErrorSummary = exe.Message,
						ItemsSeen = _legacyItemsSeen,
						ItemsExported = _legacyItemsExported,
						FoldersProcessed = foldersWrittenOK
					});
				}
				catch { }
			}
		}

		public int SplitPSTFolder(string SourceFile,string TargetFolder)//select all
		{
			// Source paths not ending in .pst or .ost (case-insensitive), and top-level folders
			// missing by name, count as skips and return 2. Any exception is logged and returns 0,
			// after a best-effort dispose of the source store.
			PersonalStorage FromPST = null;
			try
			{
				string sourceFile = SourceFile.ToString();
				if (!sourceFile.ToLower().EndsWith(".pst") && !sourceFile.ToLower().EndsWith(".ost"))
				{
					_itemSkipCount++;
					return 2;
				}

				FromPST = PersonalStorage.FromFile(sourceFile);

				FolderInfo Folder = FromPST.RootFolder.GetSubFolder(StaticClass.SelectedFolder);
				if (Folder == null)
				{
					_itemSkipCount++;
					FromPST.Dispose();
					return 2;
				}

				#region create new pst folders

				string pstPrefix = Program.isDemo ? "Pst Storage_trial-" : "Pst Storage-";
				 //add random to avoid duplicate file issue
				string toPST = StaticClass.TargetLocation + "\\" + pstPrefix + BucketNameHelper.NormalizeBucketName(Folder.DisplayName, "Folder", 120).Trim() + "-" + Guid.NewGuid().ToString().Substring(0, 3) + ".pst";
				
				// Closes any previous output store and opens the new file as TargetPSTGlobal. If
				// creation fails, TargetPSTGlobal stays null, the next line throws, and the catch
				// returns 0.
				CreateFoldersPST(FromPST, "Folder", toPST);

				// The top-level mirror is title-cased, so "INBOX" becomes "Inbox". If adding it
				// throws, the raw display name is tried as a lookup.
				FolderInfo TargetReferenceFolder = TargetPSTGlobal.RootFolder.GetSubFolder(UpperBoth(Folder.DisplayName));
				try
				{
					if (TargetReferenceFolder == null)
						TargetReferenceFolder = TargetPSTGlobal.RootFolder.AddSubFolder(UpperBoth(Folder.DisplayName));
				}
				catch
				{
					try { TargetReferenceFolder = TargetPSTGlobal.RootFolder.GetSubFolder(Folder.DisplayName); }
					catch { }
				}

				SplitFolderManualWD(sourceFile, TargetReferenceFolder, Folder, FromPST, 2);
				
				#endregion
				// Both stores are closed after every top-level folder, so each folder's output
				// file is complete before the next one is created.
				FromPST.Dispose();
				try
				{
					TargetPSTGlobal.Dispose();
					TargetPSTGlobal = null;
				}
				catch { }
				return 1;
			}
			catch (Exception exe)
			{
				LogSplitPhaseFailure(exe, "SplitPSTFolder", StaticClass.SelectedFolder ?? string.Empty);
				try { FromPST?.Dispose(); } catch { }
				return 0;
			}
		}

		private void SplitFolderManualWD(string fileName, FolderInfo TargetFolder, FolderInfo SourceFolder, PersonalStorage SourcePST, int Type)//select all
		{
			try
			{
				// The destination is found again by the title-cased name of the folder passed in,
				// then created under the output root if it is missing. If it cannot be found or
				// created, this folder and its subtree are skipped.
				string fname = UpperBoth(TargetFolder.DisplayName);
				string name = returnFileName(fileName);
				SetMessage("Processing " + name + "  [" + fname + "]");

				string pstRel = StaticClass.GetPstRelativePath(SourceFolder);
				// The restriction applies only when enabled and the list is non-empty. Folders not
				// on the path to any selection are skipped with their subtree. Folders on such a
				// path but not selected themselves are walked without exporting their own items.
				bool hasFolderSelection =
					StaticClass.RestrictSplitToSelectedFolders &&
					StaticClass.IncludedFolderPaths != null &&
					StaticClass.IncludedFolderPaths.Count > 0;

				if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(pstRel))
					return;

				bool exportItemsInThisFolder = !hasFolderSelection ||
					StaticClass.ShouldExportFolderContents(pstRel);

				if (IsIgnoreDeleted && StaticClass.LegacyPathLooksLikeDeletedItems(pstRel))
					return;

				FolderInfo destFolder = TargetPSTGlobal.RootFolder.GetSubFolder(fname);
				if (destFolder == null)
				{
					try { destFolder = TargetPSTGlobal.RootFolder.AddSubFolder(fname); }
					catch { }
				}
				if (destFolder == null) return;
				IList<MessageInfo> contents = null;
				if (SourceFolder.ContentCount > 0 && exportItemsInThisFolder)
				{
					contents = GetContentsPaged(SourceFolder);
				}
				if (contents != null)
				{
					
					// The bucket is the top-level selection, so every item copied into one output
					// file, subfolders included, tallies under a single key.
					string bucketKey = StaticClass.SelectedFolder ?? SourceFolder.DisplayName;
					string containerClass = SourceFolder.ContainerClass;
					StandardIpmFolder? standardKind = MapContainerClassToStandardKind(containerClass);
					string typedPath = null;
					FolderInfo exportDest = destFolder;
					// Typed folders get a predefined folder below the mirror. A Contacts-class
					// folder mirrored as "Contacts" goes to "Contacts\Contacts". If that cannot be
					// created, items fall back to the plain mirror folder.
					if (standardKind.HasValue)
					{
						typedPath = fname + "\\" + LegacyStandardLeafName(standardKind.Value);
						FolderInfo typedFolder = EnsureLegacyTypedFolderPath(TargetPSTGlobal, typedPath, standardKind.Value);
						if (typedFolder != null) exportDest = typedFolder;
					}
					for (int p = 0; p < contents.Count; p++)
					{
						var info = contents[p];
						BumpLegacyItemSeen();
						LegacyBucketInc(bucketKey);
						// Despite its name, cap is true while copying is still allowed. Items past
						// the cap are still counted as seen and bucketed, which is what
						// LegacyTrialDeferredEstimate measures.
						bool cap = !Program.DemoSplitCapReached();
						if (ContainerClassStartsWith(containerClass, "IPF.Contact"))
						{
							if (!cap) continue;
							try
							{												
								// Kept as object because TryLegacyFolderWrite picks the store call
								// from the runtime type.
								object item = SourcePST.ExtractMessage(info).ToMapiMessageItem();

								if (TryLegacyFolderWrite(exportDest, item, pstRel, info))
								{
									// Only a completed write is recorded as an export. Write
									// failures were counted inside TryLegacyFolderWrite, and
									// extract failures are counted by the catch below.
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Appointment"))
						{
							if (!cap) continue;
							try
							{
								// If the extracted item is not the expected typed class, the cast
								// throws InvalidCastException, which is recorded as an Extract
								// failure for that item.
								MapiCalendar calendar = (MapiCalendar)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(exportDest, calendar, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Task"))
						{
							if (!cap) continue;
							try
							{
								MapiTask task = (MapiTask)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(exportDest, task, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Notes"))
						{
							if (!cap) continue;
							try
							{
								MapiNote note = (MapiNote)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(exportDest, note, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Journal"))
						{
							if (!cap) continue;
							try
							{
								MapiJournal journal = (MapiJournal)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(exportDest, journal, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else
						{
							if (!cap) continue;
							try
							{
								MapiMessage mail = SourcePST.ExtractMessage(info);
								if (TryLegacyFolderWrite(exportDest, mail, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
					}
				}
				// Subfolders receive the typed path of this folder, if any, so typed children nest
				// under the typed folder instead of the plain mirror.
				if (SourceFolder.GetSubFolders().Count > 0)
				{
					string containerClass = SourceFolder.ContainerClass;
					StandardIpmFolder? standardKind = MapContainerClassToStandardKind(containerClass);
					string typedPath = standardKind.HasValue
						? (fname + "\\" + LegacyStandardLeafName(standardKind.Value))
						: null;
					foreach (FolderInfo subFolder in SourceFolder.GetSubFolders())
					{
						string subRel = StaticClass.GetPstRelativePath(subFolder);
						if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(subRel))
							continue;
						if (IsIgnoreDeleted &&
						    StaticClass.LegacyPathLooksLikeDeletedItems(subRel))
							continue;
						SplitSubFolder(subFolder, TargetPSTGlobal, SourcePST, destFolder, fname, typedPath);
					}
				}
			}
			catch (Exception exe)
			{
				// A structural failure ends this folder's walk, including items and subfolders not
				// yet reached. Counters already bumped stay as they are.
				RecordStructuralFailure(exe, "SplitFolderManualWD", SourceFolder.DisplayName ?? string.Empty);
			}
		}

		public void SplitSubFolder(FolderInfo Subfolder, PersonalStorage TargetPST, PersonalStorage SourcePST, FolderInfo mirrorParent, string bucketDisplayName, string typedParentPathFromRoot)
		{
			// Recursive step of folder mode. The same selection and deleted-items filters as the
			// top level decide whether this subfolder is walked and whether its items are
			// exported.
			string pstRel = StaticClass.GetPstRelativePath(Subfolder);
			bool hasFolderSelection =
				StaticClass.RestrictSplitToSelectedFolders &&
				StaticClass.IncludedFolderPaths != null &&
				StaticClass.IncludedFolderPaths.Count > 0;
			if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(pstRel))
				return;
			bool exportItemsInThisFolder = !hasFolderSelection ||
				StaticClass.ShouldExportFolderContents(pstRel);
			if (IsIgnoreDeleted &&
			    StaticClass.LegacyPathLooksLikeDeletedItems(pstRel))
				return;

			StandardIpmFolder? standardKind = MapContainerClassToStandardKind(Subfolder.ContainerClass);
			FolderInfo destFolder = null;
			string typedParentForChildren = typedParentPathFromRoot;
			// Untyped subfolders are mirrored under their parent with title-cased names, falling
			// back to the raw name if that throws.
			if (!standardKind.HasValue)
			{
				try
				{
					destFolder = mirrorParent.GetSubFolder(UpperBoth(Subfolder.DisplayName));
					if (destFolder == null)
						destFolder = mirrorParent.AddSubFolder(UpperBoth(Subfolder.DisplayName));
				}
				catch
				{
					try { destFolder = mirrorParent.GetSubFolder(Subfolder.DisplayName); }
					catch { }
				}
			}
			else
			{
				string subName = UpperBoth(Subfolder.DisplayName);
				string pathFromRoot;
				// Typed subfolders nest under the parent's typed path, or else start one at
				// bucket\Leaf. A contacts subfolder "Team" under an untyped parent in bucket
				// "Inbox" becomes "Inbox\Contacts\Team".
				if (!string.IsNullOrEmpty(typedParentPathFromRoot))
					pathFromRoot = typedParentPathFromRoot + "\\" + subName;
				else
					pathFromRoot = bucketDisplayName + "\\" + LegacyStandardLeafName(standardKind.Value) + "\\" + subName;
				destFolder = EnsureLegacyTypedFolderPath(TargetPST, pathFromRoot, standardKind.Value);
				if (destFolder != null)
					typedParentForChildren = pathFromRoot;
			}

			// With no destination, the whole subtree below this folder is skipped, since children
			// need it as their parent.
			if (destFolder == null)
				return;

			IList<MessageInfo> contents = null;
			if (Subfolder.ContentCount > 0 && exportItemsInThisFolder)
			{
				contents = GetContentsPaged(Subfolder);
			}
			if (contents != null)
			{
				SetMessage("Merging Subfolder " + Subfolder.DisplayName + " within " + mirrorParent.DisplayName);
				// Tallies under the top-level selection, not the subfolder, so a whole output file
				// is one bucket.
				string bucketKey = StaticClass.SelectedFolder ?? Subfolder.DisplayName;
				foreach (MessageInfo info in contents)
				{
					BumpLegacyItemSeen();
					LegacyBucketInc(bucketKey);
					bool cap = !Program.DemoSplitCapReached();
					try
					{
						string containerClass = Subfolder.ContainerClass;
						if (ContainerClassStartsWith(containerClass, "IPF.Contact"))
						{
							if (!cap) continue;
							try
							{
								object item = SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(destFolder, item, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Appointment"))
						{
							if (!cap) continue;
							try
							{
								MapiCalendar calendar = (MapiCalendar)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(destFolder, calendar, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Task"))
						{
							if (!cap) continue;
							try
							{
								MapiTask task = (MapiTask)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(destFolder, task, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Notes"))
						{
							if (!cap) continue;
							try
							{
								MapiNote note = (MapiNote)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(destFolder, note, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Journal"))
						{
							if (!cap) continue;
							try
							{
								MapiJournal journal = (MapiJournal)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(destFolder, journal, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else
						{
							if (!cap) continue;
							try
							{
								MapiMessage mail = SourcePST.ExtractMessage(info);
								if (TryLegacyFolderWrite(destFolder, mail, pstRel, info))
								{
									LegacyRecordSuccessfulExport();
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
					}
					catch (Exception ex)
					{
						try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
					}
				}
			}
			// Children receive this folder's typed path only when it is typed and its folder was
			// created. Otherwise the parent's typed path is passed on unchanged.
			if (Subfolder.GetSubFolders().Count > 0)
			{
				foreach (FolderInfo subFolder in Subfolder.GetSubFolders())
				{
					string subRel = StaticClass.GetPstRelativePath(subFolder);
					if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(subRel))
						continue;
					if (IsIgnoreDeleted && StaticClass.LegacyPathLooksLikeDeletedItems(subRel))
						continue;
					SplitSubFolder(subFolder, TargetPST, SourcePST, destFolder, bucketDisplayName, typedParentForChildren);
				}
			}
		}

		private static bool IsReasonableSplitYear(int y)
		{
			// Accepts 1900 up to one year past the current UTC year. If the clock is in year Y,
			// Y+1 passes and Y+2 fails.
			return y >= 1900 && y <= DateTime.UtcNow.Year + 1;
		}

		private static int? TryGetYearFromCalendar(MapiCalendar c)
		{
			// Start date first, then end date. A default end date is ignored, and exceptions from
			// reading either property are swallowed so the next candidate is tried.
			if (c == null) return null;
			try
			{
				if (IsReasonableSplitYear(c.StartDate.Year))
					return c.StartDate.Year;
			}
			catch
			{
			}
			try
			{
				if (c.EndDate != default(DateTime) && IsReasonableSplitYear(c.EndDate.Year))
					return c.EndDate.Year;
			}
			catch
			{
			}
			return null;
		}

		private static int? TryGetYearFromTask(MapiTask t)
		{
			// Start date first, then due date when it is set; otherwise null.
			if (t == null) return null;
			try
			{
				if (IsReasonableSplitYear(t.StartDate.Year))
					return t.StartDate.Year;
			}
			catch
			{
			}
			try
			{
				if (t.DueDate != default(DateTime) && IsReasonableSplitYear(t.DueDate.Year))
					return t.DueDate.Year;
			}
			catch
			{
			}
			return null;
		}

		private static int? TryGetYearFromNote(MapiNote n)
		{
			// Notes use only their creation date.
			if (n == null) return null;
			try
			{
				if (IsReasonableSplitYear(n.CreationDate.Year))
					return n.CreationDate.Year;
			}
			catch
			{
			}
			return null;
		}

		private static int? TryGetYearFromJournal(MapiJournal j)
		{
			// Journal entries use only their start time.
			if (j == null) return null;
			try
			{
				if (IsReasonableSplitYear(j.StartTime.Year))
					return j.StartTime.Year;
			}
			catch
			{
			}
			return null;
		}

		private static int? TryGetYearFromMail(MapiMessage msg)
		{
			// Delivery time wins over submit time. The first candidate that is set and within
			// range is used, and null means neither qualifies.
			if (msg == null) return null;
			try
			{
				DateTime[] cands = new[] { msg.DeliveryTime, msg.ClientSubmitTime };
				for (int i = 0; i < cands.Length; i++)
				{
					if (cands[i] != default(DateTime) && IsReasonableSplitYear(cands[i].Year))
						return cands[i].Year;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// When <see cref="StaticClass.YearSplitIncludeNoDate"/> is true, buckets missing/invalid years under 1900;
		/// when false, returns false so the item is skipped.
		/// </summary>
		private static bool TryNormalizeYearForSplit(int? rawYear, out int normalizedYear)
		{
			normalizedYear = 0;
			if (rawYear.HasValue && IsReasonableSplitYear(rawYear.Value))
			{
				normalizedYear = rawYear.Value;
				return true;
			}
			if (StaticClass.YearSplitIncludeNoDate)
			{
				normalizedYear = StaticClass.YearSplitUndatedBucketYear;
				return true;
			}
			return false;
		}

		private void AddPSTYear(int year, PersonalStorage SourcePST)
		{
			// With a year filter in place, years outside it are refused without creating a file,
			// except the undated bucket year. Callers then find no entry in listPst and count the
			// item as skipped.
			if (StaticClass.arrYear.Count > 0 && year != StaticClass.YearSplitUndatedBucketYear)
			{
				if (!StaticClass.arrYear.Contains(year))
					return;
			}

			// MAXYEAR grows only for years that passed the filter, so "Latest" contacts target an
			// accepted year.
			if (year > MAXYEAR)
				MAXYEAR = year;
			
			string toPST;
			string yearlabel = Program.isDemo ? year.ToString() + "_trial__" : year.ToString() + "__";
			toPST = StaticClass.TargetLocation + "\\" + yearlabel + Guid.NewGuid().ToString().Substring(0, 3) + ".pst";
			var existing = listPst.Find(p => p.year == year);
			// Returns early when the year already has a file, so each year is created at most once
			// per run.
			if (existing != null)
				return;
			CreateFoldersPST(SourcePST, "Year", toPST);

			PSTName tmpPST = new PSTName();
			tmpPST.FileName = toPST;
			tmpPST.year = year;
			listPst.Add(tmpPST);

			// The new store is closed at once. Item writers reopen the file by name for each item
			// and close it again after writing.
			try
			{
				if (TargetPSTGlobal != null)
				{
					TargetPSTGlobal.Dispose();
					TargetPSTGlobal = null;
				}
			}
			catch (Exception exe)
			{
				try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private void SplitByYear()
		{
			// Year-mode worker. It walks every entry of the full folder list, skipping
			// deleted-items paths when asked and entries ShouldProcessFolderListEntry rejects.
			// Each folder's items are split into per-year files.
			long foldersWrittenOK = 0;
			long foldersWriteFailed = 0;
			try
			{
				ResetSessionItemCounters();
				_legacySplitStartUtc = DateTime.UtcNow;
				foreach (string folder in StaticClass.arrAllFolders)
				{
					if (IsIgnoreDeletedYear &&
					    StaticClass.LegacyPathLooksLikeDeletedItems(folder))
						continue;
					if (!StaticClass.ShouldProcessFolderListEntry(folder))
						continue;

					StaticClass.SelectedFolder = folder;

					// An empty name selects the ordinary folder path of SplitPSTFolderYear, which
					// reads the folder from StaticClass.SelectedFolder.
					int splitResult = SplitPSTFolderYear(StaticClass.SourceFileName, "");
					if (splitResult == 1) foldersWrittenOK++;
					else if (splitResult == 0) foldersWriteFailed++;
				}
				// Contacts run last, after all folders, so the "Latest" and "All" options see the
				// final set of year files and MAXYEAR. A filtered-out Contacts entry counts as
				// skipped with result 2.
				int contactsResult = StaticClass.ShouldProcessFolderListEntry("Contacts")
					? SplitPSTFolderYear(StaticClass.SourceFileName, "Contacts")
					: 2;
				if (contactsResult == 1) foldersWrittenOK++;
				else if (contactsResult == 0) foldersWriteFailed++;
				
				SetProgressBar(false);
				SetMessage("PST has been split.");
				try { mySB.AppendLine("End logs"); PersistSplitScratchToDisk(); } catch { }

				try
				{
					if (mySB != null && mySB.Length > 0) SessionLog.WriteDetailAndNote(mySB.ToString());
					SessionLog.Info("Year split completed.", "SplitComplete");
					SessionLog.CompleteSession(new SessionSummary
					{
						Success = true,
						Processed = foldersWrittenOK,
						Failed = foldersWriteFailed + _itemFailCount + _structuralIssueCount,
						Skipped = _itemSkipCount,
						ItemsSeen = _legacyItemsSeen,
						ItemsExported = _legacyItemsExported,
						FoldersProcessed = foldersWrittenOK
					});
				}
				catch { }
				long skipped = _itemSkipCount;
				long failed = foldersWriteFailed + _itemFailCount + _structuralIssueCount;
				// Same balance as folder mode. Contacts copied into several year files each count
				// as exports, so the "All" option can raise exports above seen items.
				bool accountingOk = _legacyItemsSeen == _legacyItemsExported + _itemFailCount + _itemSkipCount;
				LogLegacyIntegrity(_legacyItemsSeen, _legacyItemsExported, foldersWrittenOK, skipped, failed, accountingOk);
				WriteLegacySplitReport(_legacyItemsExported, skipped, failed, _legacyItemsSeen, accountingOk, foldersWrittenOK);
				ShowLegacyCompletionDialogAndMaybeOpenReport();
				QueueReturnToOwnerForm();
			}
			catch (Exception exe)
			{
				try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
				try
				{
					SessionLog.Error("Year split failed.", exe, "SplitComplete");
					if (mySB != null && mySB.Length > 0) SessionLog.WriteDetailAndNote(mySB.ToString());
					SessionLog.CompleteSession(new SessionSummary
					{
						Success = false,
						Processed = foldersWrittenOK,
						Failed = foldersWriteFailed + _itemFailCount + 1L,
						Skipped = _itemSkipCount,
						ErrorSummary = exe.Message,
						ItemsSeen = _legacyItemsSeen,
						ItemsExported = _legacyItemsExported,
						FoldersProcessed = foldersWrittenOK
					});
				}
				catch { }
			}
		}

		private static FolderInfo FindDefaultContactsFolder(FolderInfo root)
		{
			// Prefers a root child named exactly "Contacts". Otherwise it takes the first root
			// child whose container class starts with IPF.Contact, and returns null when neither
			// exists.
			if (root == null) return null;
			try
			{
				FolderInfo ipm = root.GetSubFolder("Contacts");
				if (ipm != null) return ipm;
			}
			catch { }
			try
			{
				foreach (FolderInfo f in root.GetSubFolders())
				{
					string cc = f?.ContainerClass;
					if (!string.IsNullOrEmpty(cc) && cc.StartsWith("IPF.Contact", StringComparison.OrdinalIgnoreCase))
						return f;
				}
			}
			catch { }
			return null;
		}

		public int SplitPSTFolderYear(string SourceFile, string FName)//select all
		{
			PersonalStorage FromPST = null;
			try
			{
				// The Contacts path opens the source itself and returns 1 even when no contacts
				// folder is found. It does not check the file extension.
				if (FName == "Contacts")
				{
					FromPST = PersonalStorage.FromFile(SourceFile);
					FolderInfo Folder = FindDefaultContactsFolder(FromPST.RootFolder);
					if (Folder != null)
						SplitFolderYearOnlyContacts(SourceFile, Folder, FromPST, 2);
					FromPST.Dispose();
					return 1;
				}
				else
				{
					string sourceFile = SourceFile.ToString();
					// The extension check and the missing-folder check both count a skip and
					// return 2, mirroring SplitPSTFolder.
					if (!sourceFile.ToLower().EndsWith(".pst") && !sourceFile.ToLower().EndsWith(".ost"))
					{
						_itemSkipCount++;
						return 2;
					}

					FromPST = PersonalStorage.FromFile(sourceFile);
					FolderInfo Folder = FromPST.RootFolder.GetSubFolder(StaticClass.SelectedFolder);
					if (Folder == null)
					{
						FromPST.Dispose();
						_itemSkipCount++;
						return 2;
					}

					#region create new pst folders
					SplitFolderYear(sourceFile, Folder, FromPST, 2);
					#endregion
					FromPST.Dispose();
					return 1;
				}
			}
			catch (Exception exe)
			{
				LogSplitPhaseFailure(exe, "SplitPSTFolderYear", (StaticClass.SelectedFolder ?? string.Empty) + "|" + (FName ?? string.Empty));
				try { FromPST?.Dispose(); } catch { }
				return 0;
			}
		}

		private void SplitFolderYear(string fileName, FolderInfo SourceFolder, PersonalStorage SourcePST, int Type)
		{
			// Year mode for one top-level folder. Each item's year is derived from its dates, the
			// year file is created on first use, and the item is written into a top-level folder
			// named after the source folder's raw display name. Subfolders are handed to
			// SplitSubFolderYear.
			try
			{
				string fname = UpperBoth(SourceFolder.DisplayName);
				string name = returnFileName(fileName);
				SetMessage("Processing " + name + "  [" + fname + "]");

				string pstRel = StaticClass.GetPstRelativePath(SourceFolder);
				bool hasFolderSelection =
					StaticClass.RestrictSplitToSelectedFolders &&
					StaticClass.IncludedFolderPaths != null &&
					StaticClass.IncludedFolderPaths.Count > 0;

				if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(pstRel))
					return;

				bool exportItemsInThisFolder = !hasFolderSelection ||
					StaticClass.ShouldExportFolderContents(pstRel);

				if (IsIgnoreDeletedYear &&
				    StaticClass.LegacyPathLooksLikeDeletedItems(pstRel))
					return;

				IList<MessageInfo> contents = null;
				if (SourceFolder.ContentCount > 0 && exportItemsInThisFolder)
				{
					contents = GetContentsPaged(SourceFolder);
				}
				if (contents != null)
				{
					for (int i = 0; i < contents.Count; i++)
					{
						var info = contents[i];
						if (!ContainerClassStartsWith(SourceFolder.ContainerClass, "IPF.Contact"))
							BumpLegacyItemSeen();
						string containerClass = SourceFolder.ContainerClass;
						// Contact folders are left empty here (and not counted). SplitFolderYearOnlyContacts
						// handles and counts them once all folders are done.
						if (ContainerClassStartsWith(containerClass, "IPF.Contact"))
						{
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Appointment"))
						{
							try
							{
								int year;
								MapiCalendar calendar = (MapiCalendar)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (!TryNormalizeYearForSplit(TryGetYearFromCalendar(calendar), out year))
								{
									_itemSkipCount++;
									continue;
								}
								// The year is tallied before the cap check, so years of items held
								// back by the trial cap still appear in the report buckets.
								LegacyBucketInc(year.ToString(CultureInfo.InvariantCulture));
								if (!Program.DemoSplitCapReached())
								{
									// Typed branches call AddPSTYear for each item, and the early
									// return keeps this cheap once the year exists. The mail
									// branch calls it only when the lookup misses; either way each
									// year ends with one file.
									AddPSTYear(year, SourcePST);
									PersonalStorage TargetPST = null;
									try
									{
										PSTName tmpPST = listPst.Find(p => p.year == year);
										// This continue skips the dispose and progress lines
										// below, and the skip counter records the item.
										if (tmpPST == null) { _itemSkipCount++; continue; }
										TargetPST = PersonalStorage.FromFile(tmpPST.FileName);

										FolderInfo subFolder = TargetPST.RootFolder.GetSubFolder(SourceFolder.DisplayName);
										if (subFolder == null)
											subFolder = TargetPST.RootFolder.AddSubFolder(SourceFolder.DisplayName);
										if (TryLegacyFolderWrite(subFolder, calendar, pstRel, info))
											LegacyRecordSuccessfulExport();
									}
									catch (Exception exec)
									{
										RecordItemFailure(exec, "YearTarget", pstRel, LegacyFormatEntryId(info));
									}
									// When FromFile failed, TargetPST is still null and the empty
									// catch absorbs the resulting exception.
									try { TargetPST.Dispose(); } catch { }

									// Advances for each item that got past the cap check, whether
									// or not its write succeeded.
									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Task"))
						{
							try
							{
								int year;
								MapiTask task = (MapiTask)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (!TryNormalizeYearForSplit(TryGetYearFromTask(task), out year))
								{
									_itemSkipCount++;
									continue;
								}
								LegacyBucketInc(year.ToString(CultureInfo.InvariantCulture));
								if (!Program.DemoSplitCapReached())
								{
									AddPSTYear(year, SourcePST);
									PersonalStorage TargetPST = null;
									try
									{
										PSTName tmpPST = listPst.Find(p => p.year == year);
										if (tmpPST == null) { _itemSkipCount++; continue; }
										TargetPST = PersonalStorage.FromFile(tmpPST.FileName);

										FolderInfo subFolder = TargetPST.RootFolder.GetSubFolder(SourceFolder.DisplayName);
										if (subFolder == null)
											subFolder = TargetPST.RootFolder.AddSubFolder(SourceFolder.DisplayName);
										if (TryLegacyFolderWrite(subFolder, task, pstRel, info))
											LegacyRecordSuccessfulExport();
									}
									catch (Exception exec)
									{
										RecordItemFailure(exec, "YearTarget", pstRel, LegacyFormatEntryId(info));
									}
									try { TargetPST.Dispose(); } catch { }

									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Notes"))
						{
							try
							{
								int year;
								MapiNote note = (MapiNote)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (!TryNormalizeYearForSplit(TryGetYearFromNote(note), out year))
								{
									_itemSkipCount++;
									continue;
								}
								LegacyBucketInc(year.ToString(CultureInfo.InvariantCulture));
								if (!Program.DemoSplitCapReached())
								{
									AddPSTYear(year, SourcePST);
									PersonalStorage TargetPST = null;
									try
									{
										PSTName tmpPST = listPst.Find(p => p.year == year);
										if (tmpPST == null) { _itemSkipCount++; continue; }
										TargetPST = PersonalStorage.FromFile(tmpPST.FileName);

										FolderInfo subFolder = TargetPST.RootFolder.GetSubFolder(SourceFolder.DisplayName);
										if (subFolder == null)
											subFolder = TargetPST.RootFolder.AddSubFolder(SourceFolder.DisplayName);
										if (TryLegacyFolderWrite(subFolder, note, pstRel, info))
											LegacyRecordSuccessfulExport();
									}
									catch (Exception exec)
									{
										RecordItemFailure(exec, "YearTarget", pstRel, LegacyFormatEntryId(info));
									}
									try { TargetPST.Dispose(); } catch { }

									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Journal"))
						{
							try
							{
								int year;
								MapiJournal journal = (MapiJournal)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (!TryNormalizeYearForSplit(TryGetYearFromJournal(journal), out year))
								{
									_itemSkipCount++;
									continue;
								}
								LegacyBucketInc(year.ToString(CultureInfo.InvariantCulture));
								if (!Program.DemoSplitCapReached())
								{
									AddPSTYear(year, SourcePST);
									PersonalStorage TargetPST = null;
									try
									{
										PSTName tmpPST = listPst.Find(p => p.year == year);
										if (tmpPST == null) { _itemSkipCount++; continue; }
										TargetPST = PersonalStorage.FromFile(tmpPST.FileName);

										FolderInfo subFolder = TargetPST.RootFolder.GetSubFolder(SourceFolder.DisplayName);
										if (subFolder == null)
											subFolder = TargetPST.RootFolder.AddSubFolder(SourceFolder.DisplayName);
										if (TryLegacyFolderWrite(subFolder, journal, pstRel, info))
											LegacyRecordSuccessfulExport();
									}
									catch (Exception exec)
									{
										RecordItemFailure(exec, "YearTarget", pstRel, LegacyFormatEntryId(info));
									}
									try { TargetPST.Dispose(); } catch { }

									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else
						{
							try
							{
								int year;
								MapiMessage mail = SourcePST.ExtractMessage(info);
								// A null extraction is counted as a skip instead of a failure.
								if (mail == null)
								{
									_itemSkipCount++;
									continue;
								}
								if (!TryNormalizeYearForSplit(TryGetYearFromMail(mail), out year))
								{
									_itemSkipCount++;
									continue;
								}
								LegacyBucketInc(year.ToString(CultureInfo.InvariantCulture));
								if (!Program.DemoSplitCapReached())
								{
									PersonalStorage TargetPST = null;
									try
									{
										PSTName tmpPST = listPst.Find(p => p.year == year);
										if (tmpPST == null)
										{
											AddPSTYear(year, SourcePST);
											tmpPST = listPst.Find(p => p.year == year);
										}
										if (tmpPST == null)
										{
											_itemSkipCount++;
											continue;
										}
										TargetPST = PersonalStorage.FromFile(tmpPST.FileName);

										FolderInfo subFolder = TargetPST.RootFolder.GetSubFolder(SourceFolder.DisplayName);
										if (subFolder == null)
											subFolder = TargetPST.RootFolder.AddSubFolder(SourceFolder.DisplayName);
										if (TryLegacyFolderWrite(subFolder, mail, pstRel, info))
											LegacyRecordSuccessfulExport();
									}
									catch (Exception exec)
									{
										RecordItemFailure(exec, "YearTarget", pstRel, LegacyFormatEntryId(info));
									}
									try { TargetPST.Dispose(); } catch { }

									int ct = ++count;
									if (ct == 1)
										SetSubMessage(ct.ToString() + " message processed");
									else
										SetSubMessage(ct.ToString() + " messages processed");
								}
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
					}
				}
				if (SourceFolder.GetSubFolders().Count > 0)
				{
					foreach (FolderInfo subFolder in SourceFolder.GetSubFolders())
					{
						string subRel = StaticClass.GetPstRelativePath(subFolder);
						if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(subRel))
							continue;
						if (IsIgnoreDeletedYear &&
						    StaticClass.LegacyPathLooksLikeDeletedItems(subRel))
							continue;
						// subfolderPath carries the path segments of the child about to be split.
						// SplitSubFolderYear rebuilds that chain under the root of each yearly
						// file. It must be refilled right before every recursive call, because the
						// call overwrites it for its own children.
						subfolderPath.Clear();
						// Segment 0 of the full path is dropped, so a path of the form
						// A\Inbox\Work leaves the segments Inbox and Work.
						string[] pathParts = subFolder.RetrieveFullPath().Split('\\');
						for (int i = 1; i < pathParts.Length; i++)
							subfolderPath.Add(pathParts[i].Trim());
						SplitSubFolderYear(subFolder, SourcePST);
					}
				}
			}
			catch (Exception exe)
			{
				RecordStructuralFailure(exe, "SplitFolderYear", SourceFolder.DisplayName ?? string.Empty);
			}
		}

		public void SplitSubFolderYear(FolderInfo Subfolder, PersonalStorage SourcePST)
		{
			// Recursive step of year mode. Every item is first extracted as a message so its year
			// comes from mail delivery or submit times, whatever the folder type. The item is then
			// written into the subfolderPath chain rebuilt inside that year's file.
			string pstRel = StaticClass.GetPstRelativePath(Subfolder);
			bool hasFolderSelection =
				StaticClass.RestrictSplitToSelectedFolders &&
				StaticClass.IncludedFolderPaths != null &&
				StaticClass.IncludedFolderPaths.Count > 0;
			if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(pstRel))
				return;
			bool exportItemsInThisFolder = !hasFolderSelection ||
				StaticClass.ShouldExportFolderContents(pstRel);
			if (IsIgnoreDeletedYear &&
			    StaticClass.LegacyPathLooksLikeDeletedItems(pstRel))
				return;

			int year = 0;
			IList<MessageInfo> contents = null;
			if (Subfolder.ContentCount > 0 && exportItemsInThisFolder)
			{
				contents = GetContentsPaged(Subfolder);
			}
			SetMessage("Merging Subfolder " + Subfolder.DisplayName);
			if (contents != null)
			{
				foreach (MessageInfo info in contents)
				{
					BumpLegacyItemSeen();
					// Reset for each item so a failed extraction cannot reuse the previous item's
					// year.
					year = 0;
					MapiMessage mail = null;
					try
					{
						mail = SourcePST.ExtractMessage(info);
						if (mail == null)
						{
							_itemSkipCount++;
							continue;
						}
						int y;
						if (!TryNormalizeYearForSplit(TryGetYearFromMail(mail), out y))
						{
							_itemSkipCount++;
							continue;
						}
						year = y;
					}
					catch (Exception exec)
					{
						RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
						continue;
					}

					if (year > 0)
						LegacyBucketInc(year.ToString(CultureInfo.InvariantCulture));
					if (Program.DemoSplitCapReached()) continue;
					PersonalStorage TargetPST = null;
					try
					{
						PSTName tmpPST = listPst.Find(p => p.year == year);
						if (tmpPST == null)
						{
							AddPSTYear(year, SourcePST);
							tmpPST = listPst.Find(p => p.year == year);
						}
						if (tmpPST == null)
						{
							_itemSkipCount++;
							continue;
						}
						TargetPST = PersonalStorage.FromFile(tmpPST.FileName);

						// Recreates the caller-supplied chain one segment at a time, reusing
						// existing folders. An empty subfolderPath makes this index throw, and the
						// item is recorded as a YearTarget failure.
						FolderInfo parentFolder = TargetPST.RootFolder.GetSubFolder(subfolderPath[0].ToString());
						if (parentFolder == null)
							parentFolder = TargetPST.RootFolder.AddSubFolder(subfolderPath[0].ToString());
						for (int i = 1; i < subfolderPath.Count; i++)
						{
							if (parentFolder.GetSubFolder(subfolderPath[i].ToString()) == null)
								parentFolder = parentFolder.AddSubFolder(subfolderPath[i].ToString());
							else
								parentFolder = parentFolder.GetSubFolder(subfolderPath[i].ToString());
						}

						string containerClass = Subfolder.ContainerClass;
						if (ContainerClassStartsWith(containerClass, "IPF.Contact"))
						{
							try
							{
								// Typed folders extract the item a second time to get its typed
								// form. The year already came from the message extracted above.
								MapiContact contact = (MapiContact)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(parentFolder, contact, pstRel, info))
									LegacyRecordSuccessfulExport();
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Appointment"))
						{
							try
							{
								MapiCalendar calendar = (MapiCalendar)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(parentFolder, calendar, pstRel, info))
									LegacyRecordSuccessfulExport();
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Task"))
						{
							try
							{
								MapiTask task = (MapiTask)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(parentFolder, task, pstRel, info))
									LegacyRecordSuccessfulExport();
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Notes"))
						{
							try
							{
								MapiNote note = (MapiNote)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(parentFolder, note, pstRel, info))
									LegacyRecordSuccessfulExport();
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else if (ContainerClassStartsWith(containerClass, "IPF.Journal"))
						{
							try
							{
								MapiJournal journal = (MapiJournal)SourcePST.ExtractMessage(info).ToMapiMessageItem();
								if (TryLegacyFolderWrite(parentFolder, journal, pstRel, info))
									LegacyRecordSuccessfulExport();
							}
							catch (Exception exec)
							{
								RecordItemFailure(exec, "Extract", pstRel, LegacyFormatEntryId(info));
							}
						}
						else
						{
							// Mail reuses the message extracted for the year check instead of
							// extracting it again.
							if (TryLegacyFolderWrite(parentFolder, mail, pstRel, info))
								LegacyRecordSuccessfulExport();
						}
					}
					catch (Exception ex)
					{
						RecordItemFailure(ex, "YearTarget", pstRel, LegacyFormatEntryId(info));
					}
					try
					{
						// Closes the year file after every item. A null store from a failed open
						// throws here and is absorbed.
						TargetPST.Dispose();
					}
					catch { }

					try
					{
						// Counts every item that reached the write step, including items whose
						// write failed.
						int ct = ++count;
						if (ct == 1)
							SetSubMessage(ct.ToString() + " message processed");
						else
							SetSubMessage(ct.ToString() + " messages processed");
					}
					catch (Exception exe)
					{
						try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
					}
				}
			}

			if (Subfolder.GetSubFolders().Count > 0)
			{
				foreach (FolderInfo subFolder in Subfolder.GetSubFolders())
				{
					string subRel = StaticClass.GetPstRelativePath(subFolder);
					if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(subRel))
						continue;
					if (IsIgnoreDeletedYear &&
					    StaticClass.LegacyPathLooksLikeDeletedItems(subRel))
						continue;
					// Refilled before each recursive call, because the call overwrites it for its
					// own children.
					subfolderPath.Clear();
					string[] pathParts = subFolder.RetrieveFullPath().Split('\\');
					for (int i = 1; i < pathParts.Length; i++)
						subfolderPath.Add(pathParts[i].Trim());
					SplitSubFolderYear(subFolder, SourcePST);
				}
			}
		}

		private void SplitFolderYearOnlyContacts(string fileName, FolderInfo SourceFolder, PersonalStorage SourcePST, int Type)
		{
			// Runs once after all folders. Every contact is counted as seen. "Latest" copies each
			// contact into the MAXYEAR file, "All" copies it into every year file, and any other
			// option writes nothing.
			string fname = UpperBoth(SourceFolder.DisplayName);
			string name = returnFileName(fileName);
			SetMessage("Processing " + name + "  [" + fname + "]");

			string pstRel = StaticClass.GetPstRelativePath(SourceFolder);
			bool hasFolderSelection =
				StaticClass.RestrictSplitToSelectedFolders &&
				StaticClass.IncludedFolderPaths != null &&
				StaticClass.IncludedFolderPaths.Count > 0;

			if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(pstRel))
				return;

			bool exportItemsInThisFolder = !hasFolderSelection ||
				StaticClass.ShouldExportFolderContents(pstRel);

			if (IsIgnoreDeletedYear &&
			    StaticClass.LegacyPathLooksLikeDeletedItems(pstRel))
				return;

			IList<MessageInfo> contents = null;
			if (SourceFolder.ContentCount > 0 && exportItemsInThisFolder)
			{
				contents = GetContentsPaged(SourceFolder);
			}
			if (contents != null)
			{
				for (int i = 0; i < contents.Count; i++)
				{
					var info = contents[i];
					BumpLegacyItemSeen();
					string containerClass = SourceFolder.ContainerClass;
					if (ContainerClassStartsWith(containerClass, "IPF.Contact"))
					{
						try
						{
							MapiContact contact = (MapiContact)SourcePST.ExtractMessage(info).ToMapiMessageItem();

							// Latest: a single target PST, the one for MAXYEAR.
							if (StaticClass.ContactsAddedType == "Latest")
							{
								// If no year file exists yet, one is created for EndYear so the
								// contacts have a target.
								if (listPst.Count == 0)
								{
									AddPSTYear(StaticClass.EndYear, SourcePST);
								}

								// Tallied as MAXYEAR plus "_contacts", keeping contact counts
								// apart from the year's other items in the report.
								LegacyBucketInc(MAXYEAR.ToString(CultureInfo.InvariantCulture) + "_contacts");
								PersonalStorage TargetPST = null;
								try
								{
									if (!Program.DemoSplitCapReached())
									{
										// If MAXYEAR has no entry, tmpPST is null, and reading
										// FileName throws into the catch as a YearContacts
										// failure.
										PSTName tmpPST = listPst.Find(p => p.year == MAXYEAR);
										TargetPST = PersonalStorage.FromFile(tmpPST.FileName);

										FolderInfo subFolder = TargetPST.RootFolder.GetSubFolder(SourceFolder.DisplayName);
										if (subFolder == null)
											subFolder = TargetPST.RootFolder.AddSubFolder(SourceFolder.DisplayName);
										if (TryLegacyFolderWrite(subFolder, contact, pstRel, info))
											LegacyRecordSuccessfulExport();
									}
								}
								catch (Exception exec)
								{
									RecordItemFailure(exec, "YearContacts", pstRel, LegacyFormatEntryId(info));
								}
								try { TargetPST?.Dispose(); } catch (Exception exe) { try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { } }
							}
							else if (StaticClass.ContactsAddedType == "All")
							{
								// One PST per year in the user range so every year gets a copy of the contacts.
								if (listPst.Count == 0)
								{
									// Creates a file for each year in the user's range, but only
									// when no year file exists yet. AddPSTYear still applies its
									// year filter.
									for (int year = StaticClass.StartYear; year <= StaticClass.EndYear; year++)
									{
										AddPSTYear(year, SourcePST);
									}
								}

								// Each contact is written once per year file. With three year
								// files and 10 contacts this makes 30 writes and 30 bucket
								// increments spread over three "_contacts" keys.
								foreach (PSTName tmpPST in listPst)
								{
									LegacyBucketInc(tmpPST.year.ToString(CultureInfo.InvariantCulture) + "_contacts");
									PersonalStorage TargetPST = null;
									try
									{
										if (!Program.DemoSplitCapReached())
										{
											TargetPST = PersonalStorage.FromFile(tmpPST.FileName);

											FolderInfo subFolder = TargetPST.RootFolder.GetSubFolder(SourceFolder.DisplayName);
											if (subFolder == null)
												subFolder = TargetPST.RootFolder.AddSubFolder(SourceFolder.DisplayName);
											if (TryLegacyFolderWrite(subFolder, contact, pstRel, info))
												LegacyRecordSuccessfulExport();
										}
									}
									catch (Exception exec)
									{
										RecordItemFailure(exec, "YearContacts", pstRel, LegacyFormatEntryId(info));
									}
									try { TargetPST?.Dispose(); } catch (Exception exe) { try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { } }
								}
							}

							// Advances once per contact, not once per copy.
							int ct = ++count;
							if (ct == 1)
								SetSubMessage(ct.ToString() + " message processed");
							else
								SetSubMessage(ct.ToString() + " messages processed");
						}
						catch (Exception exe)
						{
							try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
						}
					}
				}
			}
		}
		
		
		private void SetProgressBar(bool show)
		{
			// Called from worker threads. Invoke re-enters the method on the UI thread and blocks
			// the worker until the property is set. SetMessage, SetSubMessage and SetListBox
			// follow the same pattern.
			try
			{
				if (progressBar2.InvokeRequired)
				{
					_SetProgressBar d = new _SetProgressBar(SetProgressBar);
					this.Invoke(d, new object[] { show });
				}
				else
				{
					if (show)
						progressBar2.Visible = true;
					else
						progressBar2.Visible = false;
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private delegate void _SetProgressBar(bool show);

		private void SetMessage(string Text)
		{
			try
			{
				if (lblMessage.InvokeRequired)
				{
					_SetMessage d = new _SetMessage(SetMessage);
					this.Invoke(d, new object[] { Text });
				}
				else
				{
					lblMessage.Text = Text;
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private delegate void _SetMessage(string Text);

		private void SetSubMessage(string Text)
		{
			try
			{
				if (lblSubMessage.InvokeRequired)
				{
					_SetSubMessage d = new _SetSubMessage(SetSubMessage);
					this.Invoke(d, new object[] { Text });
				}
				else
				{
					lblSubMessage.Text = Text;
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private delegate void _SetSubMessage(string Text);


		private void SetListBox(string Text)
		{
			try
			{
				if (listBox1.InvokeRequired)
				{
					_SetListBox d = new _SetListBox(SetListBox);
					this.Invoke(d, new object[] { Text });
				}
				else
				{
					// Appends, so the list grows with each output file path reported during the
					// run.
					listBox1.Items.Add(Text);
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private delegate void _SetListBox(string Text);
		
		private string returnFileName(string path)
		{
			// Returns the text after the last backslash, so "C:\a\b.pst" gives "b.pst". A path
			// without a backslash is returned whole, and a null path ends in the catch and returns
			// an empty string.
			try
			{
				int lastSlash = path.LastIndexOf("\\");
				if (lastSlash == -1)
					return path;
				return path.Substring(lastSlash + 1, path.Length - lastSlash - 1);
			}
			catch (Exception exe)
			{
				try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
			return string.Empty;
		}

		//MD5 Hash
		public static string GetMD5Hash(string TextToHash)
		{
			// Hashes the text's bytes in Encoding.Default and returns them as uppercase hex pairs
			// joined by hyphens, 47 characters for the 16-byte digest. Null or empty input gives
			// an empty string, and an exception returns the input unchanged.
			try
			{
				if (TextToHash == null || TextToHash.Length == 0)
				{
					return string.Empty;
				}

				MD5 md5 = new MD5CryptoServiceProvider();

				byte[] textToHashBytes = Encoding.Default.GetBytes(TextToHash);

				byte[] result = md5.ComputeHash(textToHashBytes);

				return BitConverter.ToString(result);
			}
			catch { }
			return TextToHash;
		}

		private string UpperBoth(string text)
		{
			// Lowercases, then title-cases in the current culture, so "SENT ITEMS" becomes "Sent
			// Items". Null input throws inside the try and is returned as null.
			try
			{
				return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
			}
			catch { }
			return text;
		}

		private void CreateFoldersPST(PersonalStorage FromPST, string TYPE, string TargetFileName)
		{
			// Closes the previous output store first, so only one TargetPSTGlobal is open at a
			// time.
			try
			{
				if (TargetPSTGlobal != null)
				{
					TargetPSTGlobal.Dispose();
					TargetPSTGlobal = null;
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
			try
			{
				string to = TargetFileName;
				// An empty name falls back to the prefix plus filecount. filecount is bumped even
				// when a name is given.
				if (to == "")
				{
					string outPrefix = Program.isDemo ? "Pst Storage_trial" : "Pst Storage";
					to = StaticClass.TargetLocation + "\\" + outPrefix + this.filecount.ToString() + ".pst";
				}
				SetListBox(to);
				this.filecount++;
				// Creates a new Unicode-format store. A failure leaves TargetPSTGlobal null, which
				// callers meet on their next access.
				TargetPSTGlobal = PersonalStorage.Create(to, FileFormatVersion.Unicode);
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private void AddSubFolderPST(FolderInfo SourceFolder, FolderInfo TargetFolder)
		{
			// Recreates the source subtree below the target using raw display names. One try wraps
			// the loop, so the first failure stops the remaining siblings at that level.
			try
			{
				foreach (FolderInfo subfolder in SourceFolder.GetSubFolders())
				{
					FolderInfo td = TargetFolder.AddSubFolder(subfolder.DisplayName);
					if (subfolder.HasSubFolders)
					{
						AddSubFolderPST(subfolder, td);
					}
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private int EstimateDateRangeBucketCount()
		{
			try
			{
				// Counts output buckets from the chosen range and interval, counting both ends of
				// the range. An end before the start, or any exception, gives 1.
				var start = StaticClass.DateRangeStart.Date;
				var end = StaticClass.DateRangeEnd.Date;
				if (end < start) return 1;
				int buckets;
				string interval = StaticClass.DateRangeInterval ?? "Daily";
				if (interval == "Weekly")
				{
					// A 10-day range gives Ceiling(10 / 7) = 2 weekly buckets.
					buckets = (int)Math.Ceiling(((end - start).TotalDays + 1d) / 7d);
				}
				else if (interval == "Monthly")
				{
					// Counts calendar months touched. Month 11 of one year to month 2 of the next
					// gives 12 + (2 - 11) + 1 = 4.
					buckets = ((end.Year - start.Year) * 12) + (end.Month - start.Month) + 1;
				}
				else if (interval == "Quarterly")
				{
					// Months 2 and 8 of the same year fall in quarters 1 and 3, which gives 3
					// buckets.
					int q1 = (start.Month - 1) / 3 + 1;
					int q2 = (end.Month - 1) / 3 + 1;
					buckets = ((end.Year - start.Year) * 4) + (q2 - q1) + 1;
				}
				else if (interval == "Custom")
				{
					// A custom length below 1 day is raised to 1, so division by zero cannot
					// occur.
					int days = Math.Max(1, StaticClass.DateRangeCustomDays);
					buckets = (int)Math.Ceiling(((end - start).TotalDays + 1d) / days);
				}
				else
				{
					buckets = (int)((end - start).TotalDays + 1d);
				}
				// The undated bucket adds one more, and a result below 1 is raised to 1.
				if (StaticClass.DateRangeIncludeNoDate) buckets += 1;
				if (buckets < 1) buckets = 1;
				return buckets;
			}
			catch
			{
				return 1;
			}
		}

		private void PstSplit_OnStorageProcessed(object sender, StorageProcessedEventArgs e)
		{
			// Reports the batched count for the last folder before resetting, then shows the
			// finished chunk file and lists it.
			try
			{
				if (currentFolder != null)
				{
					SetMessage("Added " + messageCount.ToString() + " messages" + " to " + currentFolder);
				}
				messageCount = 0;
				currentFolder = null;
				SetMessage("*** The chunk is processed:  " + e.FileName);
				SetListBox(e.FileName);
			}
			catch { }
		}

		private void PstSplit_OnItemMoved(object sender, ItemMovedEventArgs e)
		{
			// Batches consecutive moves by destination path. When the destination changes, the
			// previous folder's count is reported and the counter restarts for the new folder.
			try
			{
				if (currentFolder == null)
				{
					currentFolder = e.DestinationFolder.RetrieveFullPath();
				}
				string newFolder = e.DestinationFolder.RetrieveFullPath();

				if (currentFolder != newFolder)
				{
					SetMessage("    Added " + messageCount.ToString() + " messages" + " to " + currentFolder);
					messageCount = 0;
					currentFolder = newFolder;
				}
				messageCount++;
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private void btnTarget_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The chosen path goes to the text box, which Split Now copies into
				// StaticClass.TargetLocation, and also to Program.outputDirectory, where
				// StartNewSizeOutputPart creates size parts. Cancelling copies whatever
				// SelectedPath already holds.
				folderBrowserDialog1.ShowDialog();
				txtFolder.Text = folderBrowserDialog1.SelectedPath;
				Program.outputDirectory = folderBrowserDialog1.SelectedPath;
				this.OutputLocationLogs = folderBrowserDialog1.SelectedPath;
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private void SecondForm_Load(object sender, System.EventArgs e)
		{
			// Lays out the screen for the chosen split type and writes a summary of the expected
			// output. In trial mode, the trial banner line is appended.
			try
			{
				listBox1.Location = new Point(13, 297);
				lblList.Location = new Point(13, 274);
				listBox1.Height = 186;
				pnlFolder.Visible = false;
				pnlYear.Visible = false;
				pnlDate.Visible = false;
				if (StaticClass.SplitType == "Size")
				{
					lblList.Location = new Point(13, 209);
					listBox1.Height = 251;
					listBox1.Location = new Point(13, 232);
					// Bytes are converted to whole megabytes by integer division, so 1,572,864
					// bytes shows as 1 MB.
					long size = StaticClass.SplitFileSize;
					size = size / 1024;
					size = size / 1024;
					int sizeMb = Convert.ToInt32(size);
					lblMess.Text = "Multiple PST files will get created of " + sizeMb.ToString() + " MB size at the selected location";
				}
				else if (StaticClass.SplitType == "Folder")
				{
					// The planned file count uses the folder selection when one is active,
					// otherwise every folder in the source.
					if (StaticClass.SelectedFolder == "All Folders")
					{
						// If user restricted to specific folders for split, show that count
						// instead of total folders in PST.
						int planned =
							StaticClass.RestrictSplitToSelectedFolders &&
							StaticClass.IncludedFolderPaths.Count > 0
								? StaticClass.IncludedFolderPaths.Count
								: StaticClass.arrAllFolders.Count;
						lblMess.Text = planned.ToString() + " PST files will get created based on the folders in Source File at the selected location.  Further options are available as follow.";
						pnlFolder.Location = new Point(258, 216);
						pnlFolder.Visible = true;
					}
					else
					{
						lblMess.Text = "One PST files will get created based on the folders in Source File at the selected location.";
						pnlFolder.Visible = false;
					}
				}
				else if (StaticClass.SplitType == "Year")
				{
					StaticClass.arrYear.Clear();
					int total = StaticClass.EndYear - StaticClass.StartYear;
					// An EndYear of 0 leaves the year filter empty, so AddPSTYear accepts any year
					// and the YEAR panel is shown.
					if (StaticClass.EndYear == 0)
					{
						lblMess.Text = "PST files will get created at the selected location. Contacts can't be split based on date. So, select any of the following option.";
						pnlYear.Location = new Point(258, 180);
						pnlYear.Visible = true;
						SplitYearType = "YEAR";
					}
					else
					{
						for (int i = StaticClass.StartYear; i <= StaticClass.EndYear; i++)
						{
							StaticClass.arrYear.Add(i);
						}
						// The range counts both ends. StartYear equal to EndYear gives a total of
						// 1, which selects the DATE panel with its two contact options.
						total = total + 1;
						
						lblMess.Text = "PST files will get created at the selected location. Contacts can't be split based on date. So, select any of the following option.";
						if (total == 1)
						{
							SplitYearType = "DATE";
							pnlDate.Visible = true;

							pnlDate.Location = new Point(258, 216);
						}
						else
						{
							pnlYear.Location = new Point(258, 180);
							pnlYear.Visible = true;
							SplitYearType = "YEAR";
						}
					}
				}
				else if (StaticClass.SplitType == "DateRange")
				{
					// One PST per bucket is assumed, so the same estimate is shown for buckets and
					// files.
					int estimate = EstimateDateRangeBucketCount();
					lblMess.Text = "Mail-class messages will be split into PST files by the date interval you chose on the previous screen. Estimated buckets: " +
					               estimate.ToString(CultureInfo.InvariantCulture) +
					               ", estimated PST files: " + estimate.ToString(CultureInfo.InvariantCulture) +
					               ". Choose output folder below, then click Split Now.";
					listBox1.Location = new Point(13, 232);
					listBox1.Height = 251;
					lblList.Location = new Point(13, 209);
				}
				else if (StaticClass.SplitType == "SenderRecipient")
				{
					lblMess.Text = "Messages will be split by sender/recipient rules selected on the previous screen. Choose output folder and click Split Now.";
					listBox1.Location = new Point(13, 232);
					listBox1.Height = 251;
					lblList.Location = new Point(13, 209);
				}
				else if (StaticClass.SplitType == "Attachment")
				{
					lblMess.Text = "Messages will be split by attachment conditions selected on the previous screen. Choose output folder and click Split Now.";
					listBox1.Location = new Point(13, 232);
					listBox1.Height = 251;
					lblList.Location = new Point(13, 209);
				}
				else if (StaticClass.SplitType == "CategoryTag")
				{
					lblMess.Text = "Messages will be split by category/tag options selected on the previous screen. Choose output folder and click Split Now.";
					listBox1.Location = new Point(13, 232);
					listBox1.Height = 251;
					lblList.Location = new Point(13, 209);
				}
				else if (StaticClass.SplitType == "SearchFilter")
				{
					lblMess.Text = "Messages will be split by search filter rules selected on the previous screen. Choose output folder and click Split Now.";
					listBox1.Location = new Point(13, 232);
					listBox1.Height = 251;
					lblList.Location = new Point(13, 209);
				}
				else if (StaticClass.SplitType == "ItemType")
				{
					lblMess.Text = "Messages will be split by item type selections selected on the previous screen. Choose output folder and click Split Now.";
					listBox1.Location = new Point(13, 232);
					listBox1.Height = 251;
					lblList.Location = new Point(13, 209);
				}
				if (Program.isDemo)
				{
					string trialTail = Program.DemoTrialBannerLine();
					if (!string.IsNullOrEmpty(trialTail))
						lblMess.Text = (lblMess.Text ?? string.Empty).TrimEnd() + Environment.NewLine + Environment.NewLine + trialTail;
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private void chkIgnoreDeleted_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Both checkboxes share this handler, which rebuilds both flags and the predicted
				// file count. With both ticked, the count is the non-empty folders, minus one if
				// any of them looks like deleted items. With only ignore-deleted ticked, the count
				// is all folders minus one.
				int cnt = 0;
				this.IsIgnoreDeleted = false;
				this.IsIgnoreEmpty = false;
				if (chkIgnoreDeleted.Checked == true && chkRemoveEmpty.Checked == true)
				{
					this.IsIgnoreDeleted = true;
					this.IsIgnoreEmpty = true;
					cnt = StaticClass.arrNoEmptyFolders.Count;
					foreach (object objvalue in StaticClass.arrNoEmptyFolders)
					{
						if (StaticClass.LegacyPathLooksLikeDeletedItems(Convert.ToString(objvalue)))
						{
							cnt--;
							break;
						}
					}
				}
				else if (chkIgnoreDeleted.Checked == true)
				{
					cnt = StaticClass.arrAllFolders.Count - 1;
					this.IsIgnoreDeleted = true;
				}
				else if (chkRemoveEmpty.Checked == true)
				{
					cnt = StaticClass.arrNoEmptyFolders.Count;
					this.IsIgnoreEmpty = true;
				}
				else
					cnt = StaticClass.arrAllFolders.Count;

				lblMess.Text = cnt.ToString() + " PST files will get created based on the folders in Source File at the selected location";
				if (Program.isDemo)
				{
					string trialTail = Program.DemoTrialBannerLine();
					if (!string.IsNullOrEmpty(trialTail))
						lblMess.Text = (lblMess.Text ?? string.Empty).TrimEnd() + Environment.NewLine + Environment.NewLine + trialTail;
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			try
			{
				ReturnToOwnerForm();
			}
			catch { }
		}

		delegate void _ShowMessage(int counter, string DFolder);

		private void ShowMessage(int counter, string DFolder)
		{
			try
			{
				// Counter values carry meaning: 0 shows loading and the progress bar, 1 shows the
				// singular text, and -2 shows completion and hides the bar. Any other value is
				// shown as a count, followed by the folder name when one is given.
				if (lblMessage.InvokeRequired)
				{
					_ShowMessage d = new _ShowMessage(ShowMessage);
					this.Invoke(d, new object[] { counter, DFolder });
				}
				else
				{
					if (counter == 0)
					{
						lblMessage.Text = "Loading...please wait...";
						progressBar2.Visible = true;
					}
					else if (counter == 1)
					{
						lblMessage.Text = "1 message processed";
					}
					else if (counter == -2)
					{
						lblMessage.Text = "All messages processed";
						progressBar2.Visible = false;
					}
					else
					{
						string mssg = counter.ToString() + " messages processed";
						if (DFolder != string.Empty)
							mssg = mssg + "(" + DFolder + ")";
						lblMessage.Text = mssg;
					}
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		private void StartNewSizeOutputPart()
		{
			string prefix = Program.isDemo ? "split_trial_" : "split_";
			// Size parts go to Program.outputDirectory, set by the Browse button, not to
			// StaticClass.TargetLocation.
			string dir = Program.outputDirectory ?? string.Empty;
			if (string.IsNullOrWhiteSpace(dir))
				throw new InvalidOperationException("Output directory is not set.");

			dir = dir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			const int maxAttempts = 200;
			// Tries up to 200 fresh names, skipping names that already exist. An IOException while
			// creating also moves on to a new name, while other exceptions propagate.
			for (int attempt = 0; attempt < maxAttempts; attempt++)
			{
				// Each part gets a unique name: split_<guid>.pst.
				string fileName = prefix + Guid.NewGuid().ToString("N") + ".pst";
				string path = Path.Combine(dir, fileName);
				if (File.Exists(path)) continue;

				try
				{
					SetListBox(path);
					Topst = PersonalStorage.Create(path, FileFormatVersion.Unicode);
					// The path is recorded only after the store opens, so RotateSizePartIfNeeded
					// always measures the part that Topst writes to.
					_sizeCurrentOutputPath = path;
				}
				catch (IOException)
				{
					continue;
				}
				return;
			}

			throw new InvalidOperationException("Could not create a unique output PST file after " + maxAttempts.ToString(CultureInfo.InvariantCulture) + " attempts.");
		}

		private FolderInfo EnsureMirroredFolderInCurrentOutput(FolderInfo sourceFolder)
		{
			// Rebuilds the source folder's relative path, title-cased, inside the current part,
			// reusing folders that exist. "Inbox\Projects" resolves to root, then Inbox, then
			// Projects. An empty relative path maps to the root.
			if (Topst == null || sourceFolder == null) return null;
			string pstRel = StaticClass.GetPstRelativePath(sourceFolder);
			if (string.IsNullOrWhiteSpace(pstRel)) return Topst.RootFolder;

			string[] parts = pstRel.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			FolderInfo cur = Topst.RootFolder;
			foreach (string part in parts)
			{
				string title = ToTitleCase(part);
				FolderInfo next = null;
				try { next = cur.GetSubFolder(title); } catch { }
				if (next == null)
				{
					try { next = cur.AddSubFolder(title); } catch { }
				}
				// If a segment can neither be found nor added, the deepest folder reached so far
				// is returned instead of null.
				if (next == null) return cur;
				cur = next;
			}
			return cur;
		}

		private FolderInfo EnsureSpecialFolderInCurrentOutput(StandardIpmFolder kind, string displayName)
		{
			// Looks for the folder at the part root, then tries to create it as a predefined
			// folder of the given kind. If neither works, it adds a plain folder with the same
			// name, and returns null only when all three fail.
			if (Topst == null) return null;
			FolderInfo existing = null;
			try { existing = Topst.RootFolder.GetSubFolder(displayName); } catch { }
			if (existing != null) return existing;
			try
			{
				Topst.CreatePredefinedFolder(displayName, kind);
			}
			catch
			{
				// tries AddSubFolder below
			}

			try { existing = Topst.RootFolder.GetSubFolder(displayName); } catch { }
			if (existing != null) return existing;
			try { existing = Topst.RootFolder.AddSubFolder(displayName); } catch { }
			return existing;
		}

		private void RotateSizePartIfNeeded(FolderInfo sourceFolder, ref FolderInfo targetFolder, StandardIpmFolder? specialKind, string specialName)
		{
			// Size mode only, and only with an open part, a known path and a positive limit. It
			// runs before each item is written, so the item that pushes a part past the limit
			// stays in that part.
			if (!string.Equals(StaticClass.SplitType, "Size", StringComparison.OrdinalIgnoreCase)) return;
			if (Topst == null) return;
			if (string.IsNullOrWhiteSpace(_sizeCurrentOutputPath)) return;

			long limit = StaticClass.SplitFileSize;
			if (limit <= 0) return;

			long currentLength = 0;
			try { if (File.Exists(_sizeCurrentOutputPath)) currentLength = new FileInfo(_sizeCurrentOutputPath).Length; } catch { }
			// Compares the part's current length on disk with the limit. With a 50 MB limit, a
			// file at 50.1 MB triggers a new part before the next item.
			if (currentLength < limit) return;

			// Finalize current file and start a new one.
			try { Topst.Dispose(); } catch { }
			Topst = null;
			Exception startPartErr = null;
			// Up to three attempts to open a new part. Each StartNewSizeOutputPart call makes up
			// to 200 name attempts of its own.
			for (int attempt = 0; attempt < 3; attempt++)
			{
				try
				{
					StartNewSizeOutputPart();
					startPartErr = null;
				}
				catch (Exception ex)
				{
					startPartErr = ex;
					continue;
				}
				break;
			}
			// If every attempt fails, Topst stays null and the last error propagates to the
			// caller's region catch, ending the current folder's loop.
			if (startPartErr != null)
				throw startPartErr;

			// Rebuild a matching folder context in the new output file.
			if (specialKind.HasValue)
				targetFolder = EnsureSpecialFolderInCurrentOutput(specialKind.Value, specialName);
			else
				targetFolder = EnsureMirroredFolderInCurrentOutput(sourceFolder);
		}

		/// <summary>
		/// Writes the split report for the legacy split modes into <see cref="StaticClass.TargetLocation"/>.
		/// </summary>
		private void WriteLegacySplitReport(
			long itemsExported,
			long skipped,
			long failed,
			long itemsSeen,
			bool? itemAccountingConsistent,
			long? foldersProcessed)
		{
			// Nothing is written without a target location. Missing accounting information counts
			// as consistent.
			if (string.IsNullOrWhiteSpace(StaticClass.TargetLocation))
				return;
			bool accountingOk = itemAccountingConsistent ?? true;
			SplitReportWriter.PreflightValidationSummary vs = null;
			// Validation counts are included only when the pre-split snapshot recorded data.
			// Blocked is false because the split was allowed to run.
			if (SplitValidationSnapshot.HasData)
			{
				vs = new SplitReportWriter.PreflightValidationSummary
				{
					Errors = SplitValidationSnapshot.ErrorCount,
					Warnings = SplitValidationSnapshot.WarningCount,
					Blocked = false
				};
			}
			// Buckets are copied so the report does not share the live dictionary. An empty tally
			// is reported as null.
			IDictionary<string, int> buckets = _legacyBucketCounts.Count > 0
				? new System.Collections.Generic.Dictionary<string, int>(_legacyBucketCounts)
				: null;

			var pl = new SplitReportWriter.Payload
			{
				Mode = StaticClass.SplitType ?? string.Empty,
				StartedUtc = _legacySplitStartUtc,
				EndedUtc = DateTime.UtcNow,
				Processed = itemsExported,
				Skipped = skipped,
				Failed = failed,
				Buckets = buckets,
				ItemsTraversed = itemsSeen,
				ItemAccountingConsistent = accountingOk,
				PreflightValidation = vs,
				SummaryItemsSeen = itemsSeen,
				SummaryItemsExported = itemsExported,
				SummaryFoldersProcessed = foldersProcessed
			};
			if (Program.isDemo)
			{
				pl.IsTrial = true;
				// The limit of 10 written here matches the count at which BumpProcessedAndShow
				// repeats the cap notice.
				pl.TrialLimit = 10;
				pl.ProcessedInTrial = itemsExported;
				pl.TrialFullScan = true;
				long deferred = LegacyTrialDeferredEstimate(itemsSeen, itemsExported, skipped, failed);
				pl.NotExportedDueToTrial = deferred > 0 ? (long?)deferred : null;
				// The classified count is raised to zero if skips and failures exceed items seen.
				pl.ItemsClassified = itemsSeen - skipped - failed;
				if (pl.ItemsClassified < 0 && pl.ItemsClassified.HasValue) pl.ItemsClassified = 0;
			}
			SplitReportWriter.TryWrite(StaticClass.TargetLocation, pl);
		}

		private void CreatePST()//select all
		{
			// Size-mode worker. It opens the source and the first part, then walks the top-level
			// folders. Tasks, notes, journal and calendar folders feed single typed folders at
			// each part's root, and the rest are mirrored by relative path. Subfolders go to
			// ProcessSubFolders.
			try
			{
				HideMSG();
				ResetSessionItemCounters();
				_legacySplitStartUtc = DateTime.UtcNow;
				Frompst = PersonalStorage.FromFile(StaticClass.SourceFileName);
				StartNewSizeOutputPart();
				foreach (FolderInfo folder in Frompst.RootFolder.GetSubFolders())
				{
					FolderInfo IPMsubtree = null;
					// Shortcut folders, matched by class or by a name containing "shortcuts" in
					// any case, are never copied.
					if (folder.ContainerClass == "IPF.Shortcut" || folder.DisplayName.ToLower().Contains("shortcuts"))
					{
						continue;
					}

					// Map Outlook root buckets (any language) to list keys used by checkboxes / folder count.
					string listKey = StaticClass.MapPstRootFolderDisplayToListKey(folder.DisplayName);
					// Root folders with no list key are left out entirely, subfolders included.
					if (listKey == null)
						continue;

					string pstRel = StaticClass.GetPstRelativePath(folder);
					if (StaticClass.RestrictSplitToSelectedFolders &&
					    StaticClass.IncludedFolderPaths != null &&
					    StaticClass.IncludedFolderPaths.Count > 0 &&
					    !StaticClass.IsFolderOnPathToAnySelection(pstRel))
					{
						continue;
					}

					// Same test as hasFolderSelection elsewhere: items are exported when no
					// selection applies or when this folder is selected itself.
					bool exportItemsInThisFolder = !(
						StaticClass.RestrictSplitToSelectedFolders &&
						StaticClass.IncludedFolderPaths != null &&
						StaticClass.IncludedFolderPaths.Count != 0) ||
						StaticClass.ShouldExportFolderContents(pstRel);

					// Container classes are compared for exact equality here, unlike the prefix
					// checks in the other modes, so a subclassed class such as
					// "IPF.Appointment.Birthday" takes the mirrored mail branch.
					if (folder.ContainerClass == "IPF.Task")
					{
						try
						{
							if (folder.ContentCount > 0 && exportItemsInThisFolder)
							{
								IList<MessageInfo> contents = GetContentsPaged(folder);
								// The typed folder is resolved once per source folder. Rotation
								// swaps it through ref when a new part starts.
								FolderInfo typedFolder = EnsureSpecialFolderInCurrentOutput(StandardIpmFolder.Tasks, "Tasks");
								foreach (MessageInfo info in contents)
								{
									BumpLegacyItemSeen();
									LegacyBucketIncForCurrentSplit(folder.DisplayName);
									// The cap is checked before rotation, so no new part is opened
									// once copying has stopped.
									if (Program.DemoSplitCapReached()) continue;
									RotateSizePartIfNeeded(folder, ref typedFolder, StandardIpmFolder.Tasks, "Tasks");
									try
									{
										MapiTask task = (MapiTask)Frompst.ExtractMessage(info).ToMapiMessageItem();
										typedFolder.AddMapiMessageItem(task);
										BumpProcessedAndShow(folder.DisplayName);
									}
									catch (Exception exec) { RecordItemFailure(exec, "CreatePST-item", folder.DisplayName); }
								}
							}
						}
						catch (Exception exec) { RecordItemFailure(exec, "CreatePST-TaskRegion", folder.DisplayName); }
					}
					else if (folder.ContainerClass == "IPF.Notes")
					{
						try
						{
							if (folder.ContentCount > 0 && exportItemsInThisFolder)
							{
								IList<MessageInfo> contents = GetContentsPaged(folder);
								FolderInfo typedFolder = EnsureSpecialFolderInCurrentOutput(StandardIpmFolder.Notes, "Notes");
								foreach (MessageInfo info in contents)
								{
									BumpLegacyItemSeen();
									LegacyBucketIncForCurrentSplit(folder.DisplayName);
									if (Program.DemoSplitCapReached()) continue;
									RotateSizePartIfNeeded(folder, ref typedFolder, StandardIpmFolder.Notes, "Notes");
									try
									{
										MapiNote note = (MapiNote)Frompst.ExtractMessage(info).ToMapiMessageItem();
										typedFolder.AddMapiMessageItem(note);
										BumpProcessedAndShow(folder.DisplayName);
									}
									catch (Exception exec) { RecordItemFailure(exec, "CreatePST-item", folder.DisplayName); }
								}
							}
						}
						catch (Exception exec) { RecordItemFailure(exec, "CreatePST-NotesRegion", folder.DisplayName); }
					}
					else if (folder.ContainerClass == "IPF.Journal")
					{
						try
						{
							if (folder.ContentCount > 0 && exportItemsInThisFolder)
							{
								IList<MessageInfo> contents = GetContentsPaged(folder);
								FolderInfo typedFolder = EnsureSpecialFolderInCurrentOutput(StandardIpmFolder.Journal, "Journal");
								foreach (MessageInfo info in contents)
								{
									BumpLegacyItemSeen();
									LegacyBucketIncForCurrentSplit(folder.DisplayName);
									if (Program.DemoSplitCapReached()) continue;
									RotateSizePartIfNeeded(folder, ref typedFolder, StandardIpmFolder.Journal, "Journal");
									try
									{
										MapiJournal journal = (MapiJournal)Frompst.ExtractMessage(info).ToMapiMessageItem();
										typedFolder.AddMapiMessageItem(journal);
										BumpProcessedAndShow(folder.DisplayName);
									}
									catch (Exception exec) { RecordItemFailure(exec, "CreatePST-item", folder.DisplayName); }
								}
							}
						}
						catch (Exception exec) { RecordItemFailure(exec, "CreatePST-JournalRegion", folder.DisplayName); }
					}
					else if (folder.ContainerClass == "IPF.Appointment")
					{
						try
						{
							if (folder.ContentCount > 0 && exportItemsInThisFolder)
							{
								IList<MessageInfo> contents = GetContentsPaged(folder);
								FolderInfo typedFolder = EnsureSpecialFolderInCurrentOutput(StandardIpmFolder.Appointments, "Calendar");

								foreach (MessageInfo info in contents)
								{
									BumpLegacyItemSeen();
									LegacyBucketIncForCurrentSplit(folder.DisplayName);
									if (Program.DemoSplitCapReached()) continue;
									RotateSizePartIfNeeded(folder, ref typedFolder, StandardIpmFolder.Appointments, "Calendar");
									try
									{
										MapiCalendar calendar = (MapiCalendar)Frompst.ExtractMessage(info).ToMapiMessageItem();
										typedFolder.AddMapiMessageItem(calendar);
										BumpProcessedAndShow(folder.DisplayName);
									}
									catch (Exception exec) { RecordItemFailure(exec, "CreatePST-item", folder.DisplayName); }
								}
							}
						}
						catch (Exception exec) { RecordItemFailure(exec, "CreatePST-AppointmentRegion", folder.DisplayName); }

					}
					else
					{
						try
						{
							// Kept for log context when ProcessSubFolders fails before it has a
							// subfolder name.
							this.folderInUse = folder.DisplayName;
							int contentCount = folder.ContentCount;
							// Mirrored even when the folder is empty or not exported, so its
							// subfolders have a parent to nest under.
							IPMsubtree = EnsureMirroredFolderInCurrentOutput(folder);
							if (contentCount > 0 && exportItemsInThisFolder)
							{
								try
								{
									IList<MessageInfo> contents = null;
									try
									{
										contents = GetContentsPaged(folder);
									}
									catch (Exception ex)
									{
										RecordItemFailure(ex, "CreatePST-GetContents", folder.DisplayName);
									}

									if (contents != null)
									{
										foreach (MessageInfo info in contents)
										{
											BumpLegacyItemSeen();
											LegacyBucketIncForCurrentSplit(folder.DisplayName);
											if (Program.DemoSplitCapReached()) continue;
											RotateSizePartIfNeeded(folder, ref IPMsubtree, null, null);
											try
											{
												if (IPMsubtree != null)
												{
													try
													{
														MapiMessage mail = Frompst.ExtractMessage(info);
														// Written directly, without TryLegacyFolderWrite.
														// Any failure is counted once by the catch as a
														// CreatePST-item failure.
														IPMsubtree.AddMessage(mail);
														BumpProcessedAndShow(folder.DisplayName);
													}
													catch (Exception ex)
													{
														RecordItemFailure(ex, "CreatePST-item", folder.DisplayName);
													}
												}
											}
											catch (Exception ex)
											{
												RecordItemFailure(ex, "CreatePST-itemLoop", folder.DisplayName);
											}
										}
									}
								}
								catch (Exception exe)
								{
									RecordItemFailure(exe, "CreatePST-ElseBlock", folder.DisplayName);
								}
							}
						}
						catch (Exception ex)
						{
							RecordItemFailure(ex, "CreatePST-ElseRegion", folder.DisplayName);
						}
					}
					// Typed branches leave IPMsubtree null, so a mirror folder is created here.
					// Subfolders of a typed folder therefore nest under the mirrored path, not
					// under the typed folder.
					if (folder.GetSubFolders().Count > 0)
					{
						try
						{
							if (IPMsubtree == null)
								IPMsubtree = EnsureMirroredFolderInCurrentOutput(folder);
							ProcessSubFolders(folder.GetSubFolders(), IPMsubtree);
						}
						catch (Exception ex)
						{
							RecordStructuralFailure(ex, "CreatePST-ProcessSubFolders", folder.DisplayName);
						}
					}
				}
				try
				{
					// Disposing Topst finishes the last part. A failure here is handled by the
					// finalize catch below, not the outer one.
					Frompst.Dispose();
					Topst.Dispose();
					ShowMessage(-2, string.Empty);
					try
					{
						if (mySB != null && mySB.Length > 0) SessionLog.WriteDetailAndNote(mySB.ToString());
						SessionLog.Info(((Program.isDemo ? "Trial" : "Full") + " size split finished. Items processed: " + incrTOTAL.ToString()), "SplitComplete");
						SessionLog.CompleteSession(new SessionSummary
						{
							Success = true,
							Processed = incrTOTAL,
							Failed = _itemFailCount + _structuralIssueCount,
							Skipped = _itemSkipCount,
							ItemsSeen = _legacyItemsSeen,
							ItemsExported = _legacyItemsExported,
							FoldersProcessed = null
						});
					}
					catch { }
					long skipped = _itemSkipCount;
					long failed = _itemFailCount + _structuralIssueCount;
					bool accountingOk = _legacyItemsSeen == _legacyItemsExported + _itemFailCount + _itemSkipCount;
					LogLegacyIntegrity(_legacyItemsSeen, _legacyItemsExported, null, skipped, failed, accountingOk);
					WriteLegacySplitReport(_legacyItemsExported, skipped, failed, _legacyItemsSeen, accountingOk, null);
					ShowLegacyCompletionDialogAndMaybeOpenReport();
					QueueReturnToOwnerForm();

				}
				catch (Exception exe)
				{
					// Finalization failed after the walk; the failed total adds 1 for this
					// exception.
					try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
					try
					{
						SessionLog.Error("Size split finalize failed.", exe, "SplitComplete");
						if (mySB != null && mySB.Length > 0) SessionLog.WriteDetailAndNote(mySB.ToString());
						SessionLog.CompleteSession(new SessionSummary
						{
							Success = false,
							Processed = incrTOTAL,
							Failed = _itemFailCount + _structuralIssueCount + 1L,
							Skipped = _itemSkipCount,
							ErrorSummary = exe.Message,
							ItemsSeen = _legacyItemsSeen,
							ItemsExported = _legacyItemsExported,
							FoldersProcessed = null
						});
					}
					catch { }
				}
			}
			catch (Exception ex)
			{
				// Setup or walk failures end here. Both stores are closed on a best-effort basis
				// so no file stays locked.
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
				try { Frompst?.Dispose(); } catch { }
				try { Topst?.Dispose(); } catch { }
				try
				{
					SessionLog.Error("Size split failed.", ex, "SplitComplete");
					if (mySB != null && mySB.Length > 0) SessionLog.WriteDetailAndNote(mySB.ToString());
					SessionLog.CompleteSession(new SessionSummary
					{
						Success = false,
						Processed = incrTOTAL,
						Failed = _itemFailCount + _structuralIssueCount + 1L,
						Skipped = _itemSkipCount,
						ErrorSummary = ex.Message,
						ItemsSeen = _legacyItemsSeen,
						ItemsExported = _legacyItemsExported,
						FoldersProcessed = null
					});
				}
				catch { }
			}
		}

		delegate void _HideMSG();

		private void HideMSG()
		{
			// Marshals to the UI thread like the other setters and shows a generic processing
			// message. Errors are ignored without being logged.
			try
			{
				if (lblMessage.InvokeRequired)
				{
					_HideMSG d = new _HideMSG(HideMSG);
					this.Invoke(d, new object[] { });
				}
				else
				{
					lblMessage.Text = "Processing... please wait...";
				}
			}
			catch { }
		}

		private void AddSubFolderPSTFile(FolderInfo SourceFolder, FolderInfo TargetFolder)
		{
			// The first level is found or added with title-cased names, and deeper levels are
			// copied by AddSubFolderPST using raw names. A failure on one subfolder is logged and
			// the next is tried.
			try
			{
				foreach (FolderInfo subfolder in SourceFolder.GetSubFolders())
				{
					try
					{
						FolderInfo TargetTreeFolder = TargetFolder.GetSubFolder(ToTitleCase(subfolder.DisplayName));							
						if (TargetTreeFolder == null)
							TargetTreeFolder = TargetFolder.AddSubFolder(ToTitleCase(subfolder.DisplayName));
						if (subfolder.HasSubFolders)
						{
							AddSubFolderPST(subfolder, TargetTreeFolder);
						}
					}
					catch (Exception exe)
					{
						try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
					}
				}
			}
			catch (Exception exe)
			{
				try { mySB.AppendLine(exe.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		public string ToTitleCase(string str)
		{
			// Same casing as UpperBoth, but null or empty input returns an empty string instead of
			// null.
			if (string.IsNullOrEmpty(str)) return string.Empty;
			return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
		}

		private void ProcessSubFolders(FolderInfoCollection FromFolder, FolderInfo ToFolder)
		{
			// Size-mode recursion. It needs an open part and a parent folder in it, and logs a
			// structural failure and returns when either is missing. Each subfolder gets a
			// title-cased target under ToFolder, then the same filters and typed or mail branches
			// as CreatePST, then recursion.
			if (FromFolder == null || FromFolder.Count <= 0) return;
			if (Topst == null)
			{
				RecordStructuralFailure(
					new InvalidOperationException("Output PST is not open."),
					"ProcessSubFolders-NoTopst",
					folderInUse ?? string.Empty);
				return;
			}
			if (ToFolder == null)
			{
				RecordStructuralFailure(
					new InvalidOperationException("Target mirror folder is null."),
					"ProcessSubFolders-NoToFolder",
					folderInUse ?? string.Empty);
				return;
			}
			try
			{
				for (int i = 0; i < FromFolder.Count; i++)
				{
					var subFolder = FromFolder[i];
					if (subFolder == null)
						continue;
					FolderInfo targetFolder = null;
					try
					{
						// A subfolder without a name cannot be mirrored. It is logged and skipped
						// with its subtree.
						string dispName = subFolder.DisplayName ?? string.Empty;
						if (string.IsNullOrEmpty(dispName))
						{
							RecordStructuralFailure(new InvalidOperationException("Source subfolder has no display name."), "ProcessSubFolders-NoName", folderInUse ?? string.Empty);
							continue;
						}
						string pstLeafName = ToTitleCase(dispName);
						targetFolder = ToFolder.GetSubFolder(pstLeafName);
						if (targetFolder == null)
							targetFolder = ToFolder.AddSubFolder(pstLeafName);
					}
					catch (Exception subEx)
					{
						RecordStructuralFailure(subEx, "ProcessSubFolders-ResolveTarget", subFolder.DisplayName ?? string.Empty);
						// If resolving under ToFolder throws, the full relative path is rebuilt
						// from the part root instead. A null result skips this subfolder.
						targetFolder = EnsureMirroredFolderInCurrentOutput(subFolder);
						if (targetFolder == null)
						{
							continue;
						}
					}
					// The target is resolved before this check, so a shortcut folder leaves an
					// empty mirror folder but its contents are not copied.
					if (subFolder.DisplayName != null && subFolder.DisplayName.ToLower().Contains("shortcuts"))
					{
						continue;
					}

					string pstRel = StaticClass.GetPstRelativePath(subFolder);
					bool hasFolderSelection =
						StaticClass.RestrictSplitToSelectedFolders &&
						StaticClass.IncludedFolderPaths != null &&
						StaticClass.IncludedFolderPaths.Count > 0;

					if (hasFolderSelection && !StaticClass.IsFolderOnPathToAnySelection(pstRel))
					{
						continue;
					}

					bool exportItemsInThisFolder = !hasFolderSelection ||
						StaticClass.ShouldExportFolderContents(pstRel);

					if (subFolder.ContainerClass == "IPF.Task")
					{
						try
						{
							if (subFolder.ContentCount > 0 && exportItemsInThisFolder)
							{
								IList<MessageInfo> contents = GetContentsPaged(subFolder);
								FolderInfo typedFolder = EnsureSpecialFolderInCurrentOutput(StandardIpmFolder.Tasks, "Tasks");

								foreach (MessageInfo info in contents)
								{
									BumpLegacyItemSeen();
									LegacyBucketIncForCurrentSplit(subFolder.DisplayName);
									if (Program.DemoSplitCapReached()) continue;
									RotateSizePartIfNeeded(subFolder, ref typedFolder, StandardIpmFolder.Tasks, "Tasks");
									try
									{
										MapiTask task = (MapiTask)Frompst.ExtractMessage(info).ToMapiMessageItem();
										typedFolder.AddMapiMessageItem(task);
										BumpProcessedAndShow(subFolder.DisplayName);
									}
									catch (Exception exec) { RecordItemFailure(exec, "CreatePST-item", subFolder.DisplayName); }
								}
							}
						}
						catch (Exception exec) { RecordItemFailure(exec, "ProcessSubFolders-TaskRegion", subFolder.DisplayName); }
					}
					else if (subFolder.ContainerClass == "IPF.Notes")
					{
						try
						{
							if (subFolder.ContentCount > 0 && exportItemsInThisFolder)
							{
								IList<MessageInfo> contents = GetContentsPaged(subFolder);
								FolderInfo typedFolder = EnsureSpecialFolderInCurrentOutput(StandardIpmFolder.Notes, "Notes");

								foreach (MessageInfo info in contents)
								{
									BumpLegacyItemSeen();
									LegacyBucketIncForCurrentSplit(subFolder.DisplayName);
									if (Program.DemoSplitCapReached()) continue;
									RotateSizePartIfNeeded(subFolder, ref typedFolder, StandardIpmFolder.Notes, "Notes");
									try
									{
										MapiNote note = (MapiNote)Frompst.ExtractMessage(info).ToMapiMessageItem();
										typedFolder.AddMapiMessageItem(note);
										BumpProcessedAndShow(subFolder.DisplayName);
									}
									catch (Exception exec) { RecordItemFailure(exec, "CreatePST-item", subFolder.DisplayName); }
								}
							}
						}
						catch (Exception exec) { RecordItemFailure(exec, "ProcessSubFolders-NotesRegion", subFolder.DisplayName); }
					}
					else if (subFolder.ContainerClass == "IPF.Journal")
					{
						try
						{
							if (subFolder.ContentCount > 0 && exportItemsInThisFolder)
							{
								IList<MessageInfo> contents = GetContentsPaged(subFolder);
								FolderInfo typedFolder = EnsureSpecialFolderInCurrentOutput(StandardIpmFolder.Journal, "Journal");

								foreach (MessageInfo info in contents)
								{
									BumpLegacyItemSeen();
									LegacyBucketIncForCurrentSplit(subFolder.DisplayName);
									if (Program.DemoSplitCapReached()) continue;
									RotateSizePartIfNeeded(subFolder, ref typedFolder, StandardIpmFolder.Journal, "Journal");
									try
									{
										MapiJournal journal = (MapiJournal)Frompst.ExtractMessage(info).ToMapiMessageItem();
										typedFolder.AddMapiMessageItem(journal);
										BumpProcessedAndShow(subFolder.DisplayName);
									}
									catch (Exception exec) { RecordItemFailure(exec, "CreatePST-item", subFolder.DisplayName); }
								}
							}
						}
						catch (Exception exec) { RecordItemFailure(exec, "ProcessSubFolders-JournalRegion", subFolder.DisplayName); }
					}
					else if (subFolder.ContainerClass == "IPF.Appointment")
					{
						try
						{
							if (subFolder.ContentCount > 0 && exportItemsInThisFolder)
							{
								IList<MessageInfo> contents = GetContentsPaged(subFolder);
								FolderInfo typedFolder = EnsureSpecialFolderInCurrentOutput(StandardIpmFolder.Appointments, "Calendar");
								foreach (MessageInfo info in contents)
								{
									BumpLegacyItemSeen();
									LegacyBucketIncForCurrentSplit(subFolder.DisplayName);
									if (Program.DemoSplitCapReached()) continue;
									RotateSizePartIfNeeded(subFolder, ref typedFolder, StandardIpmFolder.Appointments, "Calendar");
									try
									{
										MapiCalendar calendar = (MapiCalendar)Frompst.ExtractMessage(info).ToMapiMessageItem();
										typedFolder.AddMapiMessageItem(calendar);
										BumpProcessedAndShow(subFolder.DisplayName);
									}
									catch (Exception exec) { RecordItemFailure(exec, "CreatePST-item", subFolder.DisplayName); }
								}
							}
						}
						catch (Exception exec) { RecordItemFailure(exec, "ProcessSubFolders-AppointmentRegion", subFolder.DisplayName); }
					}
					else
					{
						try
						{
							int contentCount = subFolder.ContentCount;
							if (contentCount > 0 && exportItemsInThisFolder)
							{
								try
								{
									IList<MessageInfo> contents = null;
									try
									{
										contents = GetContentsPaged(subFolder);
									}
									catch (Exception ex)
									{
										RecordItemFailure(ex, "CreatePST-GetContents", subFolder.DisplayName);
									}

									if (contents != null)
									{
										foreach (MessageInfo info in contents)
										{
											BumpLegacyItemSeen();
											LegacyBucketIncForCurrentSplit(subFolder.DisplayName);
											if (Program.DemoSplitCapReached()) continue;
											// Rotation updates targetFolder through ref. Later
											// items and the recursion below both use it, so after
											// a rotation the rest of the subtree lands in the new
											// part.
											RotateSizePartIfNeeded(subFolder, ref targetFolder, null, null);
											try
											{
												if (targetFolder == null)
												{
													// Defensive: rotation/rebuild paths should keep this non-null.
													RecordStructuralFailure(new InvalidOperationException("Target folder is null after size rotation."), "ProcessSubFolders-NullTarget", subFolder.DisplayName);
													continue;
												}
												MapiMessage mail = Frompst.ExtractMessage(info);
												// A null extraction is counted as a skip, which
												// keeps the seen total balanced.
												if (mail == null)
												{
													_itemSkipCount++;
													continue;
												}
												targetFolder.AddMessage(mail);
												BumpProcessedAndShow(subFolder.DisplayName);
											}
											catch (Exception ex)
											{
												RecordItemFailure(ex, "CreatePST-item", subFolder.DisplayName);
											}
										}
									}
								}
								catch (Exception ex)
								{
									RecordItemFailure(ex, "ProcessSubFolders-ElseBlock", subFolder.DisplayName);
								}
							}
						}
						catch (Exception ex)
						{
							RecordItemFailure(ex, "ProcessSubFolders-ElseRegion", subFolder.DisplayName);
						}
					}
					FolderInfoCollection deeper = null;
					try
					{
						// Reading children is guarded separately, so a failure here skips only the
						// recursion, not the items already copied.
						deeper = subFolder.GetSubFolders();
					}
					catch (Exception ex)
					{
						RecordStructuralFailure(ex, "ProcessSubFolders-GetSubFolders", subFolder.DisplayName ?? string.Empty);
					}
					// Recursion needs a target. If targetFolder is null, the subtree below is
					// skipped.
					if (deeper != null && deeper.Count > 0 && targetFolder != null)
					{
						try
						{
							ProcessSubFolders(deeper, targetFolder);
						}
						catch (Exception ex)
						{
							RecordStructuralFailure(ex, "ProcessSubFolders-Recurse", subFolder.DisplayName ?? string.Empty);
						}
					}
				}
			}
			catch (Exception ex)
			{
				RecordStructuralFailure(ex, "ProcessSubFolders-Top", folderInUse ?? string.Empty);
			}
		}

		delegate void _ShowFolder(string Mess);

		private void ShowFolder(string Mess)
		{
			// Writes a line to the main status label. Like the other setters, it marshals to the
			// UI thread when a worker calls it.
			try
			{
				if (lblMessage.InvokeRequired)
				{
					_ShowFolder d = new _ShowFolder(ShowFolder);
					this.Invoke(d, new object[] { Mess });
				}
				else
				{
					lblMessage.Text = Mess;
				}
			}
			catch (Exception ex)
			{
				try { mySB.AppendLine(ex.ToString()); PersistSplitScratchToDisk(); } catch { }
			}
		}

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer component container when disposing managed resources, then
			// lets the base form release its own.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label lblSubMessage;
		private System.Windows.Forms.TextBox lblMess;
		private System.Windows.Forms.Panel pnlFolder;
		private CheckBox chkIgnoreDeleted;
		private CheckBox chkRemoveEmpty;
		private Panel pnlYear;
		private RadioButton rdContactsEvery;
		private RadioButton rdContactsFirst;
		private RadioButton rdContactsIgnore;
		private CheckBox chkIgnoreDeletedYear;
		private Button button5;
		private RadioButton rdIgnoreContactsDate;
		private RadioButton rdContactsSingleDate;
		private CheckBox chkIgnoreDeletedDate;
		private Panel pnlDate;
		private Panel panel1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecondFormDemo));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.btnSplitNow = new System.Windows.Forms.Button();
			this.lblList = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.btnTarget = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblSubMessage = new System.Windows.Forms.Label();
			this.lblMess = new System.Windows.Forms.TextBox();
			this.pnlFolder = new System.Windows.Forms.Panel();
			this.chkIgnoreDeleted = new System.Windows.Forms.CheckBox();
			this.chkRemoveEmpty = new System.Windows.Forms.CheckBox();
			this.pnlYear = new System.Windows.Forms.Panel();
			this.chkIgnoreDeletedYear = new System.Windows.Forms.CheckBox();
			this.rdContactsEvery = new System.Windows.Forms.RadioButton();
			this.rdContactsFirst = new System.Windows.Forms.RadioButton();
			this.rdContactsIgnore = new System.Windows.Forms.RadioButton();
			this.button5 = new System.Windows.Forms.Button();
			this.rdIgnoreContactsDate = new System.Windows.Forms.RadioButton();
			this.rdContactsSingleDate = new System.Windows.Forms.RadioButton();
			this.chkIgnoreDeletedDate = new System.Windows.Forms.CheckBox();
			this.pnlDate = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.pnlFolder.SuspendLayout();
			this.pnlYear.SuspendLayout();
			this.pnlDate.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(683, 75);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// progressBar2
			// 
			this.progressBar2.Location = new System.Drawing.Point(12, 524);
			this.progressBar2.MarqueeAnimationSpeed = 1;
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(649, 17);
			this.progressBar2.Step = 1;
			this.progressBar2.TabIndex = 5;
			// 
			// btnSplitNow
			// 
			this.btnSplitNow.Location = new System.Drawing.Point(261, 4);
			this.btnSplitNow.Name = "btnSplitNow";
			this.btnSplitNow.Size = new System.Drawing.Size(146, 32);
			this.btnSplitNow.TabIndex = 6;
			this.btnSplitNow.Text = "Split Now";
			this.btnSplitNow.UseVisualStyleBackColor = true;
			this.btnSplitNow.Click += new System.EventHandler(this.btnSplitNow_Click);
			// 
			// lblList
			// 
			this.lblList.AutoSize = true;
			this.lblList.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblList.Location = new System.Drawing.Point(13, 228);
			this.lblList.Name = "lblList";
			this.lblList.Size = new System.Drawing.Size(100, 20);
			this.lblList.TabIndex = 7;
			this.lblList.Text = "List of files split";
			// 
			// listBox1
			// 
			this.listBox1.FormattingEnabled = true;
			this.listBox1.Location = new System.Drawing.Point(13, 251);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(641, 232);
			this.listBox1.TabIndex = 8;
			// 
			// btnTarget
			// 
			this.btnTarget.Location = new System.Drawing.Point(560, 122);
			this.btnTarget.Name = "btnTarget";
			this.btnTarget.Size = new System.Drawing.Size(94, 23);
			this.btnTarget.TabIndex = 19;
			this.btnTarget.Text = "Browse";
			this.btnTarget.UseVisualStyleBackColor = true;
			this.btnTarget.Click += new System.EventHandler(this.btnTarget_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.Location = new System.Drawing.Point(13, 120);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(104, 20);
			this.label7.TabIndex = 18;
			this.label7.Text = "Output Directory";
			// 
			// txtFolder
			// 
			this.txtFolder.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.txtFolder.Location = new System.Drawing.Point(123, 122);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.ReadOnly = true;
			this.txtFolder.Size = new System.Drawing.Size(424, 20);
			this.txtFolder.TabIndex = 17;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "(Pst Files) *.pst | *.pst";
			// 
			// lblMessage
			// 
			this.lblMessage.AutoSize = true;
			this.lblMessage.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMessage.ForeColor = System.Drawing.Color.Maroon;
			this.lblMessage.Location = new System.Drawing.Point(13, 78);
			this.lblMessage.MaximumSize = new System.Drawing.Size(640, 0);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(0, 16);
			this.lblMessage.TabIndex = 20;
			// 
			// lblSubMessage
			// 
			this.lblSubMessage.AutoSize = true;
			this.lblSubMessage.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSubMessage.ForeColor = System.Drawing.Color.Maroon;
			this.lblSubMessage.Location = new System.Drawing.Point(13, 98);
			this.lblSubMessage.MaximumSize = new System.Drawing.Size(640, 0);
			this.lblSubMessage.Name = "lblSubMessage";
			this.lblSubMessage.Size = new System.Drawing.Size(0, 16);
			this.lblSubMessage.TabIndex = 21;
			// 
			// lblMess
			// 
			this.lblMess.BackColor = System.Drawing.SystemColors.Control;
			this.lblMess.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblMess.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMess.ForeColor = System.Drawing.Color.Black;
			this.lblMess.Location = new System.Drawing.Point(13, 148);
			this.lblMess.Multiline = true;
			this.lblMess.Name = "lblMess";
			this.lblMess.ReadOnly = true;
			this.lblMess.Size = new System.Drawing.Size(646, 77);
			this.lblMess.TabIndex = 22;
			// 
			// pnlFolder
			// 
			this.pnlFolder.BackColor = System.Drawing.Color.Transparent;
			this.pnlFolder.Controls.Add(this.chkIgnoreDeleted);
			this.pnlFolder.Controls.Add(this.chkRemoveEmpty);
			this.pnlFolder.Location = new System.Drawing.Point(258, 315);
			this.pnlFolder.Name = "pnlFolder";
			this.pnlFolder.Size = new System.Drawing.Size(219, 55);
			this.pnlFolder.TabIndex = 25;
			this.pnlFolder.Visible = false;
			// 
			// chkIgnoreDeleted
			// 
			this.chkIgnoreDeleted.AutoSize = true;
			this.chkIgnoreDeleted.Location = new System.Drawing.Point(11, 29);
			this.chkIgnoreDeleted.Name = "chkIgnoreDeleted";
			this.chkIgnoreDeleted.Size = new System.Drawing.Size(128, 17);
			this.chkIgnoreDeleted.TabIndex = 26;
			this.chkIgnoreDeleted.Text = "Ignore Deleted Folder";
			this.chkIgnoreDeleted.UseVisualStyleBackColor = true;
			this.chkIgnoreDeleted.CheckedChanged += new System.EventHandler(this.chkIgnoreDeleted_CheckedChanged);
			// 
			// chkRemoveEmpty
			// 
			this.chkRemoveEmpty.AutoSize = true;
			this.chkRemoveEmpty.Location = new System.Drawing.Point(11, 6);
			this.chkRemoveEmpty.Name = "chkRemoveEmpty";
			this.chkRemoveEmpty.Size = new System.Drawing.Size(125, 17);
			this.chkRemoveEmpty.TabIndex = 25;
			this.chkRemoveEmpty.Text = "Ignore Empty Folders";
			this.chkRemoveEmpty.UseVisualStyleBackColor = true;
			this.chkRemoveEmpty.CheckedChanged += new System.EventHandler(this.chkIgnoreDeleted_CheckedChanged);
			// 
			// pnlYear
			// 
			this.pnlYear.BackColor = System.Drawing.Color.Transparent;
			this.pnlYear.Controls.Add(this.chkIgnoreDeletedYear);
			this.pnlYear.Controls.Add(this.rdContactsEvery);
			this.pnlYear.Controls.Add(this.rdContactsFirst);
			this.pnlYear.Controls.Add(this.rdContactsIgnore);
			this.pnlYear.Location = new System.Drawing.Point(258, 361);
			this.pnlYear.Name = "pnlYear";
			this.pnlYear.Size = new System.Drawing.Size(219, 84);
			this.pnlYear.TabIndex = 29;
			this.pnlYear.Visible = false;
			// 
			// chkIgnoreDeletedYear
			// 
			this.chkIgnoreDeletedYear.AutoSize = true;
			this.chkIgnoreDeletedYear.Location = new System.Drawing.Point(8, 63);
			this.chkIgnoreDeletedYear.Name = "chkIgnoreDeletedYear";
			this.chkIgnoreDeletedYear.Size = new System.Drawing.Size(128, 17);
			this.chkIgnoreDeletedYear.TabIndex = 27;
			this.chkIgnoreDeletedYear.Text = "Ignore Deleted Folder";
			this.chkIgnoreDeletedYear.UseVisualStyleBackColor = true;
			// 
			// rdContactsEvery
			// 
			this.rdContactsEvery.AutoSize = true;
			this.rdContactsEvery.Checked = true;
			this.rdContactsEvery.Location = new System.Drawing.Point(7, 3);
			this.rdContactsEvery.Name = "rdContactsEvery";
			this.rdContactsEvery.Size = new System.Drawing.Size(189, 17);
			this.rdContactsEvery.TabIndex = 5;
			this.rdContactsEvery.TabStop = true;
			this.rdContactsEvery.Text = "Merge all contacts in every split file";
			this.rdContactsEvery.UseVisualStyleBackColor = true;
			// 
			// rdContactsFirst
			// 
			this.rdContactsFirst.AutoSize = true;
			this.rdContactsFirst.Location = new System.Drawing.Point(7, 22);
			this.rdContactsFirst.Name = "rdContactsFirst";
			this.rdContactsFirst.Size = new System.Drawing.Size(188, 17);
			this.rdContactsFirst.TabIndex = 4;
			this.rdContactsFirst.Text = "Merge all contacts in latest split file";
			this.rdContactsFirst.UseVisualStyleBackColor = true;
			// 
			// rdContactsIgnore
			// 
			this.rdContactsIgnore.AutoSize = true;
			this.rdContactsIgnore.Location = new System.Drawing.Point(7, 42);
			this.rdContactsIgnore.Name = "rdContactsIgnore";
			this.rdContactsIgnore.Size = new System.Drawing.Size(160, 17);
			this.rdContactsIgnore.TabIndex = 3;
			this.rdContactsIgnore.Text = "Ignore Contacts to be added";
			this.rdContactsIgnore.UseVisualStyleBackColor = true;
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(29, 10);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(75, 24);
			this.button5.TabIndex = 32;
			this.button5.Text = "<<Back";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// rdIgnoreContactsDate
			// 
			this.rdIgnoreContactsDate.AutoSize = true;
			this.rdIgnoreContactsDate.Location = new System.Drawing.Point(3, 26);
			this.rdIgnoreContactsDate.Name = "rdIgnoreContactsDate";
			this.rdIgnoreContactsDate.Size = new System.Drawing.Size(160, 17);
			this.rdIgnoreContactsDate.TabIndex = 6;
			this.rdIgnoreContactsDate.Text = "Ignore Contacts to be added";
			this.rdIgnoreContactsDate.UseVisualStyleBackColor = true;
			// 
			// rdContactsSingleDate
			// 
			this.rdContactsSingleDate.AutoSize = true;
			this.rdContactsSingleDate.Checked = true;
			this.rdContactsSingleDate.Location = new System.Drawing.Point(3, 3);
			this.rdContactsSingleDate.Name = "rdContactsSingleDate";
			this.rdContactsSingleDate.Size = new System.Drawing.Size(198, 17);
			this.rdContactsSingleDate.TabIndex = 7;
			this.rdContactsSingleDate.TabStop = true;
			this.rdContactsSingleDate.Text = "Merge all contacts in Single PST File";
			this.rdContactsSingleDate.UseVisualStyleBackColor = true;
			// 
			// chkIgnoreDeletedDate
			// 
			this.chkIgnoreDeletedDate.AutoSize = true;
			this.chkIgnoreDeletedDate.Location = new System.Drawing.Point(3, 54);
			this.chkIgnoreDeletedDate.Name = "chkIgnoreDeletedDate";
			this.chkIgnoreDeletedDate.Size = new System.Drawing.Size(128, 17);
			this.chkIgnoreDeletedDate.TabIndex = 29;
			this.chkIgnoreDeletedDate.Text = "Ignore Deleted Folder";
			this.chkIgnoreDeletedDate.UseVisualStyleBackColor = true;
			// 
			// pnlDate
			// 
			this.pnlDate.BackColor = System.Drawing.Color.Transparent;
			this.pnlDate.Controls.Add(this.chkIgnoreDeletedDate);
			this.pnlDate.Controls.Add(this.rdContactsSingleDate);
			this.pnlDate.Controls.Add(this.rdIgnoreContactsDate);
			this.pnlDate.Location = new System.Drawing.Point(258, 235);
			this.pnlDate.Name = "pnlDate";
			this.pnlDate.Size = new System.Drawing.Size(216, 74);
			this.pnlDate.TabIndex = 30;
			this.pnlDate.Visible = false;
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel1.Controls.Add(this.btnSplitNow);
			this.panel1.Controls.Add(this.button5);
			this.panel1.Location = new System.Drawing.Point(-6, 547);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(689, 45);
			this.panel1.TabIndex = 33;
			// 
			// SecondFormDemo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(683, 585);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pnlDate);
			this.Controls.Add(this.pnlYear);
			this.Controls.Add(this.pnlFolder);
			this.Controls.Add(this.lblMess);
			this.Controls.Add(this.lblSubMessage);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnTarget);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.txtFolder);
			this.Controls.Add(this.lblList);
			this.Controls.Add(this.progressBar2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.listBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SecondFormDemo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Split PST Trial Version";
			this.Load += new System.EventHandler(this.SecondForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.pnlFolder.ResumeLayout(false);
			this.pnlFolder.PerformLayout();
			this.pnlYear.ResumeLayout(false);
			this.pnlYear.PerformLayout();
			this.pnlDate.ResumeLayout(false);
			this.pnlDate.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
