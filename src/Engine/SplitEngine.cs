/*
 * Runs one split: Execute opens the source PST and walks its folder tree with WalkFolders.
 * ProcessMessagesInFolder pages each folder's messages, asks the strategy for target buckets, and
 * writes each message to every bucket through a PstBucketWriter, tallying outcomes in a
 * SplitEngineResult. Per-run fields live on the instance and are reset at the start of each
 * Execute. A background timer reads, under _stallSync, when an item last finished and warns once
 * per stall, so NoteItemCompleted must run after every item outcome. Status callbacks are
 * throttled, and any exception they throw is swallowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
    /// <summary>
    /// Bucket-based PST split
    /// </summary>
    public sealed class SplitEngine
    {
        /// <summary>Limit repeated MessageError log lines per run.</summary>
        private const int MaxLoggedStrategyItemErrors = 100;

        /// <summary>No per-item heartbeat for this long → UI + log hint (Aspose may still be busy).</summary>
        private const double StallWarningSeconds = 30;

        /// <summary>
        /// This is a shared counter for both failure loggers, capping how many failures are written
        /// to the log per run.
        /// </summary>
        private int _loggedStrategyItemFailures;
        /// <summary>
        /// This serial numbers the "noid_" labels used for messages without a usable entry id.
        /// </summary>
        private int _entryIdFallbackSerial;
        /// <summary>
        /// This lock guards _lastItemCompletedUtc and _stallTimerWarned, which are written by the
        /// walking thread and read by the timer callback.
        /// </summary>
        private readonly object _stallSync = new object();
        private DateTime _lastItemCompletedUtc;
        private bool _stallTimerWarned;
        /// <summary>
        /// The field is volatile so the timer thread sees the end of the run without taking the
        /// lock.
        /// </summary>
        private volatile bool _runCompleted;
        /// <summary>
        /// The callback is kept in a field because the timer callback receives no parameters.
        /// </summary>
        private Action<string> _stallSubStatus;

        public SplitEngineResult Execute(
            ISplitStrategy strategy,
            string sourcePstPath,
            string outputDirectory,
            Action<string> status)
        {
            // Without a subStatus callback, only folder-level status lines and logs are produced.
            return Execute(strategy, sourcePstPath, outputDirectory, status, null);
        }

        /// <param name="subStatus">Live detail: cumulative written / skipped / errors (may be null).</param>
        public SplitEngineResult Execute(
            ISplitStrategy strategy,
            string sourcePstPath,
            string outputDirectory,
            Action<string> status,
            Action<string> subStatus)
        {
            var result = new SplitEngineResult();
            result.StartedUtc = DateTime.UtcNow;
            Program.DemoBeginSplitRun();
            // These resets give a reused engine fresh log caps, fresh "noid_" numbering and fresh
            // stall state on each run.
            _loggedStrategyItemFailures = 0;
            _entryIdFallbackSerial = 0;
            _stallTimerWarned = false;
            _runCompleted = false;
            _stallSubStatus = subStatus;

            if (strategy == null) throw new ArgumentNullException("strategy");
            if (string.IsNullOrWhiteSpace(sourcePstPath) || !File.Exists(sourcePstPath))
            {
                throw new FileNotFoundException("Source PST not found.", sourcePstPath);
            }

            ReportSub(subStatus, "Opening PST… (large files may take a while before counts move)");

            System.Threading.Timer stallTimer = null;
            try
            {
                // Both using blocks are disposed, PST first and then the writer, before the
                // finally block runs. The timer therefore keeps ticking during disposal, and a
                // slow close can still raise a stall warning.
                using (var bucketWriter = new PstBucketWriter(outputDirectory))
                using (var inputPersonalStorage = PersonalStorage.FromFile(sourcePstPath))
                {
                    // Counts from this point — excludes long PST open.
                    NoteItemCompleted();
                    // The timer starts only after NoteItemCompleted has seeded the timestamp.
                    // Otherwise the first tick could compare against DateTime.MinValue or a
                    // previous run's value and warn at once. Ticks come every 10 s, so a stall is
                    // reported between 30 and 40 s after the last item.
                    stallTimer = new System.Threading.Timer(
                        StallTimerTick,
                        null,
                        10000,
                        10000);

                    bool isRootLevel = true;
                    WalkFolders(
                        inputPersonalStorage.RootFolder.GetSubFolders(),
                        inputPersonalStorage,
                        strategy,
                        bucketWriter,
                        result,
                        status,
                        subStatus,
                        isRootLevel);
                }
            }
            finally
            {
                // This is set before disposing the timer, so a tick already queued returns early.
                // Dispose errors are ignored so they cannot mask the run's own exception.
                _runCompleted = true;
                if (stallTimer != null)
                {
                    try { stallTimer.Dispose(); }
                    catch { }

                    stallTimer = null;
                }
            }

            var done = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "Done. Exported: {0} · Skipped: {1} · Errors: {2}",
                result.Processed,
                result.Skipped,
                result.Failed);
            if (Program.isDemo && result.DeferredDueToTrial > 0)
            {
                done += string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    " · Not exported (trial): {0} — full scan: {1} items",
                    result.DeferredDueToTrial,
                    result.ItemsSeen);
            }

            ReportSub(subStatus, done);

            result.EndedUtc = DateTime.UtcNow;
            var accounted = result.Processed + result.Skipped + result.Failed + result.DeferredDueToTrial;
            // Processed counts writes rather than messages: an item written to two buckets adds 2
            // here but only 1 to ItemsSeen. A GetContents failure adds to Failed with no item
            // seen. The check therefore flags only shortfalls, never surpluses.
            if (accounted < result.ItemsSeen)
            {
                SessionLog.Warn(
                    "Item accounting mismatch: fewer outcomes than items scanned (processed+skipped+failed+deferred < itemsSeen).",
                    "IntegrityWarning",
                    new Dictionary<string, string>
                    {
                        { "itemsSeen", result.ItemsSeen.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                        { "processed", result.Processed.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                        { "skipped", result.Skipped.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                        { "failed", result.Failed.ToString(System.Globalization.CultureInfo.InvariantCulture) },
                        { "deferredTrial", result.DeferredDueToTrial.ToString(System.Globalization.CultureInfo.InvariantCulture) }
                    });
            }

            return result;
        }

        private void WalkFolders(
            FolderInfoCollection folders,
            PersonalStorage pst,
            ISplitStrategy strategy,
            PstBucketWriter writer,
            SplitEngineResult result,
            Action<string> status,
            Action<string> subStatus,
            bool isRootLevel)
        {
            if (folders == null) return;

            foreach (var folder in folders)
            {
                if (folder == null)
                {
                    continue;
                }

                // The name test is a case-insensitive substring match, so any folder whose name
                // contains "shortcuts" is skipped along with its subtree.
                if (folder.DisplayName != null && folder.DisplayName.ToLowerInvariant().Contains("shortcuts"))
                {
                    continue;
                }

                if (isRootLevel)
                {
                    // Any root-level folder not present in at least one export list is skipped entirely (subtree).
                    var rootKey = StaticClass.MapPstRootFolderDisplayToListKey(folder.DisplayName);
                    if (rootKey == null)
                    {
                        continue;
                    }
                }

                var folderPath = StaticClass.GetPstRelativePath(folder);
                // When a selection is active, a folder that leads to no selected folder is skipped
                // with its subtree. An ancestor of a selection is still walked, but its own
                // messages are exported only if ShouldExportFolderContents accepts its path.
                if (StaticClass.RestrictSplitToSelectedFolders
                    && StaticClass.IncludedFolderPaths != null
                    && StaticClass.IncludedFolderPaths.Count > 0
                    && !StaticClass.IsFolderOnPathToAnySelection(folderPath))
                {
                    continue;
                }

                // When the setting is on, folders whose path looks like deleted items are skipped
                // together with everything beneath them.
                if (StaticClass.EngineWalkIgnoreDeletedFolders
                    && StaticClass.LegacyPathLooksLikeDeletedItems(folderPath))
                {
                    continue;
                }

                // The folder is reported before paging, so the UI names the folder during slow
                // reads.
                Report(status, folderPath);

                // Empty folders are never paged. Without an active selection, every folder that
                // reaches this point exports its contents.
                if (folder.ContentCount > 0
                    && (!StaticClass.RestrictSplitToSelectedFolders
                        || StaticClass.IncludedFolderPaths == null
                        || StaticClass.IncludedFolderPaths.Count == 0
                        || StaticClass.ShouldExportFolderContents(folderPath)))
                {
                    ProcessMessagesInFolder(folder, folderPath, pst, strategy, writer, result, subStatus);
                }

                if (folder.HasSubFolders)
                {
                    // The recursion passes false, so the root-key filter applies only to top-level
                    // folders. Recursion depth equals folder depth.
                    WalkFolders(folder.GetSubFolders(), pst, strategy, writer, result, status, subStatus, false);
                }
            }
        }

        /// <summary>
        /// Reads messages in pages of 200. A throwing GetContents ends this folder with one error
        /// counted and logged. A short or empty page marks the last one, so 450 items are read at
        /// offsets 0, 200 and 400, and the last page holds 50.
        /// </summary>
        private void ProcessMessagesInFolder(
            FolderInfo folder,
            string folderPath,
            PersonalStorage pst,
            ISplitStrategy strategy,
            PstBucketWriter writer,
            SplitEngineResult result,
            Action<string> subStatus)
        {
            int offset = 0;
            const int pageSize = 200;
            int lastReportedTotal = 0;
            DateTime lastReportUtc = DateTime.UtcNow;

            while (true)
            {
                MessageInfoCollection page = null;
                try
                {
                    page = folder.GetContents(offset, pageSize);
                }
                catch (Exception ex)
                {
                    // One error is counted for the rest of the folder, and ItemsSeen is not
                    // increased. The failure is logged with null info, so its id becomes a "noid_"
                    // serial.
                    result.Failed++;
                    LogStrategyItemFailure(ex, folderPath, null);
                    break;
                }

                if (page == null || page.Count == 0) break;

                for (int i = 0; i < page.Count; i++)
                {
                    var info = page[i];
                    // Each item is counted as seen before extraction, so items whose extraction
                    // fails are still counted.
                    result.ItemsSeen++;

                    try
                    {
                        var extracted = pst.ExtractMessage(info);
                        var mapiItem = extracted.ToMapiMessageItem();
                        // Extraction that yields no MapiMessageItem counts the item as skipped
                        // rather than failed.
                        if (mapiItem == null)
                        {
                            result.Skipped++;
                            NoteItemCompleted();
                            MaybeReportProgress(subStatus, result, ref lastReportedTotal, ref lastReportUtc);
                            continue;
                        }

                        var anyTarget = false;
                        // Buckets are produced lazily, so strategy code runs inside this try. An
                        // exception from it fails the item even if earlier buckets of the same
                        // item were already written and counted.
                        foreach (var bucket in EnumerateTargetBuckets(strategy, mapiItem, info, pst, folder))
                        {
                            if (string.IsNullOrEmpty(bucket)) continue;
                            anyTarget = true;
                            // Outside demo mode every bucket is written. Once the demo cap is
                            // reached, the bucket is still counted in BucketCounts and as deferred
                            // but is not written, so the scan keeps producing full bucket counts.
                            if (!Program.isDemo || !Program.DemoSplitCapReached())
                            {
                                try
                                {
                                    writer.AddMessageItem(bucket, folderPath, mapiItem);
                                    IncrementBucketCount(result, bucket);
                                    result.Processed++;
                                    Program.DemoRegisterSuccessfulItemCopy();
                                }
                                catch (Exception exW)
                                {
                                    // A write failure affects only this bucket: the item's other
                                    // buckets are still tried, and the failed bucket is not added
                                    // to BucketCounts.
                                    result.Failed++;
                                    LogBucketWriteFailure(exW, folderPath, bucket, info);
                                }
                            }
                            else
                            {
                                IncrementBucketCount(result, bucket);
                                result.DeferredDueToTrial++;
                                Program.NotifyDemoExportCapReached(null);
                            }
                        }

                        // An item for which the strategy produced no non-empty bucket counts as
                        // skipped.
                        if (!anyTarget)
                        {
                            result.Skipped++;
                            NoteItemCompleted();
                            MaybeReportProgress(subStatus, result, ref lastReportedTotal, ref lastReportUtc);
                            continue;
                        }

                        // NoteItemCompleted runs once per item, however many buckets the item went
                        // to.
                        NoteItemCompleted();
                        MaybeReportProgress(subStatus, result, ref lastReportedTotal, ref lastReportUtc);
                    }
                    catch (Exception ex)
                    {
                        // Strategy or extraction exceptions fail the whole item. NoteItemCompleted
                        // still runs so that a run of errors does not look like a stall.
                        result.Failed++;
                        LogStrategyItemFailure(ex, folderPath, info);
                        NoteItemCompleted();
                        MaybeReportProgress(subStatus, result, ref lastReportedTotal, ref lastReportUtc);
                    }
                }

                if (page.Count < pageSize) break;
                offset += pageSize;
            }
        }

        private static void MaybeReportProgress(
            Action<string> subStatus,
            SplitEngineResult result,
            ref int lastReportedTotal,
            ref DateTime lastReportUtc)
        {
            // Without a callback, the totals are not even computed.
            if (subStatus == null) return;

            var total = result.Processed + result.Skipped + result.Failed + result.DeferredDueToTrial;
            if (total == 0) return;

            var now = DateTime.UtcNow;
            // A report goes out once at least 15 new outcomes have accumulated or 1 s has passed.
            // For example, after a report at total 30, a total of 40 within 0.5 s is held back,
            // while a total of 45 is reported.
            if ((total - lastReportedTotal) < 15 && (now - lastReportUtc).TotalSeconds < 1.0)
                return;

            lastReportedTotal = total;
            lastReportUtc = now;
            string text;
            if (Program.isDemo)
            {
                // The trial line shows a literal 10 as the maximum and includes ItemsSeen, so scan
                // progress stays visible after the cap is reached.
                text = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "Trial: exported {0} of {1} max · skipped: {2} · errors: {3} · scanned: {4}",
                    result.Processed,
                    10,
                    result.Skipped,
                    result.Failed,
                    result.ItemsSeen);
                if (Program.DemoSplitCapReached() && result.DeferredDueToTrial > 0)
                {
                    text += " — export cap reached; scanning continues for full bucket counts";
                }
            }
            else
            {
                text = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "Working… exported: {0} · skipped: {1} · errors: {2}",
                    result.Processed,
                    result.Skipped,
                    result.Failed);
            }

            ReportSub(subStatus, text);
        }

        private static void Report(Action<string> status, string folderName)
        {
            if (status == null) return;
            try
            {
                // Callback exceptions are swallowed so a UI failure cannot abort the split. A null
                // or empty folder name shows "Processing…".
                status(string.IsNullOrEmpty(folderName) ? "Processing…" : "Scanning: " + folderName);
            }
            catch
            {
            }
        }

        private static void ReportSub(Action<string> subStatus, string text)
        {
            // Empty text is never sent, and callback exceptions are swallowed as in Report.
            if (subStatus == null || string.IsNullOrEmpty(text)) return;
            try
            {
                subStatus(text);
            }
            catch
            {
            }
        }

        private static IEnumerable<string> EnumerateTargetBuckets(
            ISplitStrategy strategy,
            object extracted,
            MessageInfo info,
            PersonalStorage pst,
            FolderInfo folder)
        {
            // A CategorySplitStrategy can yield several buckets per message. Every other strategy
            // yields at most one, through GetBucket.
            var category = strategy as CategorySplitStrategy;
            if (category != null)
            {
                foreach (var b in category.EnumerateExportBuckets(extracted, info, pst, folder))
                {
                    if (!string.IsNullOrEmpty(b))
                    {
                        yield return b;
                    }
                }
                yield break;
            }

            // Null or empty buckets are filtered here, and the caller filters them again.
            var one = strategy.GetBucket(extracted, info, pst, folder);
            if (!string.IsNullOrEmpty(one))
            {
                yield return one;
            }
        }

        private static void IncrementBucketCount(SplitEngineResult result, string bucket)
        {
            // BucketCounts compares keys case-insensitively, so "Inbox" and "INBOX" share one
            // count.
            if (result == null || string.IsNullOrEmpty(bucket)) return;
            int n;
            if (result.BucketCounts.TryGetValue(bucket, out n))
                result.BucketCounts[bucket] = n + 1;
            else
                result.BucketCounts[bucket] = 1;
        }

        /// <summary>Any outcome counts as progress (processed, skipped, or failed).</summary>
        private void NoteItemCompleted()
        {
            lock (_stallSync)
            {
                // Recording completion also re-arms the warning, so a later stall produces a new
                // warning.
                _lastItemCompletedUtc = DateTime.UtcNow;
                _stallTimerWarned = false;
            }
        }

        private void StallTimerTick(object state)
        {
            // This runs on a thread-pool thread. The whole body is wrapped in try/catch because an
            // unhandled exception there would terminate the process.
            try
            {
                if (_runCompleted)
                {
                    return;
                }

                DateTime last;
                lock (_stallSync)
                {
                    // The timestamp is copied under the lock and compared outside it.
                    last = _lastItemCompletedUtc;
                }

                if ((DateTime.UtcNow - last).TotalSeconds < StallWarningSeconds)
                {
                    return;
                }

                bool warn;
                lock (_stallSync)
                {
                    // The check and the set happen in one locked step, so even overlapping ticks
                    // produce only one warning per stall.
                    warn = !_stallTimerWarned;
                    if (warn)
                    {
                        _stallTimerWarned = true;
                    }
                }

                if (!warn)
                {
                    return;
                }

                SessionLog.Warn(
                    "No item completed for 30s (still running; may be slow extract or disk I/O).",
                    "StallWarning");
                ReportSub(
                    _stallSubStatus,
                    "Warning: no item finished in 30s — still working…");
            }
            catch
            {
            }
        }

        private void LogBucketWriteFailure(Exception ex, string folderPath, string bucket, MessageInfo info)
        {
            // This cap is shared with LogStrategyItemFailure: after 100 logged failures, both stop
            // logging, while result.Failed keeps counting.
            if (_loggedStrategyItemFailures >= MaxLoggedStrategyItemErrors) return;
            _loggedStrategyItemFailures++;
            var id = FormatMessageEntryIdForLog(info);
            var extra = new Dictionary<string, string>
            {
                { "folder", folderPath ?? string.Empty },
                { "entryId", id },
                { "bucket", bucket ?? string.Empty }
            };
            SessionLog.Error("Write failed", ex, "Write", extra);
            try
            {
                // The detail line is tab-separated: a UTC round-trip timestamp, "Write", the
                // folder, the bucket, and the exception message. Failures while appending it are
                // ignored.
                SessionLog.AppendDetailLine(
                    DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture) + "\tWrite\t"
                    + (folderPath ?? string.Empty) + "\t" + (bucket ?? string.Empty) + "\t" + (ex != null ? ex.Message : string.Empty));
            }
            catch
            {
            }
        }

        private void LogStrategyItemFailure(Exception ex, string folderPath, MessageInfo info)
        {
            if (_loggedStrategyItemFailures >= MaxLoggedStrategyItemErrors) return;
            _loggedStrategyItemFailures++;
            var id = FormatMessageEntryIdForLog(info);
            var extra = new Dictionary<string, string>
            {
                { "folder", folderPath ?? string.Empty },
                { "entryId", id }
            };
            SessionLog.Error("Item processing failed", ex, "ItemError", extra);
            try
            {
                // This uses the same layout as the write detail line, tagged "StrategyEngine" and
                // without a bucket column.
                SessionLog.AppendDetailLine(
                    DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture) + "\tStrategyEngine\t"
                    + (folderPath ?? string.Empty) + "\t" + (ex != null ? ex.Message : string.Empty));
            }
            catch
            {
            }
        }

        private string FormatMessageEntryIdForLog(MessageInfo info)
        {
            if (info == null)
            {
                // The serial advances only for failures that are actually logged, because callers
                // check the cap first. The first two id-less failures of a run get "noid_1" and
                // "noid_2".
                return "noid_" + (++_entryIdFallbackSerial).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            try
            {
                var bytes = info.EntryId;
                if (bytes != null && bytes.Length > 0)
                {
                    // A non-empty EntryId is logged as Base64. A null or empty id, or one that
                    // throws when read, falls through to a serial.
                    return System.Convert.ToBase64String(bytes);
                }
            }
            catch
            {
            }

            return "noid_" + (++_entryIdFallbackSerial).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
