/*
 * Runs one split from a WinForms window. It resolves the strategy for the current split type and
 * can run the preflight prompt. It then opens a session log and runs the engine on a background
 * thread while a modal progress dialog is shown. Inputs come from StaticClass (split type, source
 * file, target location) and from Program's demo flags. On success it completes the session,
 * writes a report into the target folder and offers to open it. On failure it records a failed
 * session and shows the error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SplitTool.Engine;

namespace SplitTool
{
    /// <summary>
    /// Runs the split using <see cref="ISplitStrategy"/>.
    /// </summary>
    internal static class StrategySplitRunner
    {
        /// <summary>
        /// Runs preflight validation via
        /// <see cref="PreSplitValidator.Validate(string, string, string)"/> and shows the result
        /// through <see cref="PreSplitValidationUi"/> before the split begins. When
        /// <paramref name="preflightAlreadyDone"/> is <c>true</c> the caller has already run the
        /// preflight and the runner skips its own call.
        /// </summary>
        public static bool Run(Form owner)
        {
            // Runs with preflight enabled, because it passes false for preflightAlreadyDone.
            return Run(owner, false);
        }

        /// <summary>
        /// Returns true only when the engine returned without throwing and the completion steps
        /// ran. It returns false for an unsupported split type, a declined preflight prompt, or any
        /// exception.
        /// </summary>
        public static bool Run(Form owner, bool preflightAlreadyDone)
        {
            ISplitStrategy strategy = null;
            // This check comes before any logging, so an unsupported type returns without opening
            // a session.
            if (!StrategyFactory.TryCreate(StaticClass.SplitType, out strategy))
            {
                MessageBox.Show(owner, "Unsupported split type: " + (StaticClass.SplitType ?? string.Empty), "Split", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!preflightAlreadyDone)
            {
                // A null split type is passed as an empty string. If Prompt returns false, the run
                // stops before a session log is begun.
                List<ValidationIssue> preflight = PreSplitValidator.Validate(StaticClass.SplitType ?? string.Empty, StaticClass.SourceFileName, StaticClass.TargetLocation);
                if (!PreSplitValidationUi.Prompt(owner, preflight))
                {
                    return false;
                }
            }

            // The session is started just before the try block, and that block ends it through
            // CompleteSession on both its success and failure paths.
            SessionLog.BeginNewRun(StaticClass.SourceFileName, StaticClass.SplitType ?? string.Empty, StaticClass.TargetLocation);
            SessionLog.Info("Split started (strategy engine: " + (StaticClass.SplitType ?? string.Empty) + ").", "SplitStart");

            // Guards the outer catch so it does not complete the session a second time. That
            // matters when report writing or the completion dialog throws after CompleteSession
            // has already run.
            bool sessionCompleted = false;
            try
            {
                // The split runs on a background thread while the progress dialog is shown.
                SplitEngineResult result = null;
                Exception splitError = null;
                Thread worker = null;
                using (StrategyProgressForm progress = new StrategyProgressForm())
                {
                    // The worker starts from Shown, so the dialog already exists when the engine
                    // reports status through SetMainStatus and SetSubStatus, or closes it through
                    // SafeClose.
                    progress.Shown += delegate
                    {
                        worker = new Thread(delegate ()
                        {
                            try
                            {
                                SplitEngine engine = new SplitEngine();
                                result = engine.Execute(
                                    strategy,
                                    StaticClass.SourceFileName,
                                    StaticClass.TargetLocation,
                                    progress.SetMainStatus,
                                    progress.SetSubStatus);
                            }
                            catch (Exception ex)
                            {
                                // The exception is stored rather than left to escape the thread,
                                // so it can be logged and shown on the UI thread after the dialog
                                // closes.
                                splitError = ex;
                            }
                            finally
                            {
                                // Closing in finally ends the modal ShowDialog loop whether the
                                // engine returned or threw.
                                progress.SafeClose();
                            }
                        });
                        // As a background thread, the worker does not keep the process alive if
                        // the application exits.
                        worker.IsBackground = true;
                        worker.Start();
                    };
                    // Blocks the UI thread until the worker closes the dialog.
                    progress.ShowDialog(owner);
                }

                // The dialog can close before the worker's finally block returns. Joining ensures
                // that the writes to result and splitError are done before they are read.
                if (worker != null && worker.IsAlive) worker.Join();

                if (splitError != null)
                {
                    SessionLog.Error("Strategy split failed.", splitError, "SplitComplete");
                    // A failed session is recorded as 0 processed, 0 skipped and 1 failed,
                    // together with the exception message.
                    SessionLog.CompleteSession(false, 0, 0, 1, splitError.Message);
                    sessionCompleted = true;
                    MessageBox.Show(owner, splitError.Message, "Split", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // A null result is replaced with an empty result so the logging and report code
                // below can read its counters.
                if (result == null) result = new SplitEngineResult();

                SessionLog.Info(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Strategy split finished. Processed={0}, Skipped={1}, Failed={2}",
                        result.Processed,
                        result.Skipped,
                        result.Failed),
                    "SplitComplete");

                // ItemsExported mirrors Processed. Success is set to true because the engine did
                // not throw.
                SessionSummary sessionCompleteSummary = new SessionSummary {
                    Success = true,
                    Processed = result.Processed,
                    Failed    = result.Failed,
                    Skipped   = result.Skipped,
                    ItemsSeen     = result.ItemsSeen,
                    ItemsExported = result.Processed,
                };
                // In demo mode the summary records a cap of 10, the items the engine deferred
                // because of the trial, and Program's running demo export count.
                if (Program.isDemo)
                {
                    sessionCompleteSummary.TrialExportCap = 10;
                    sessionCompleteSummary.TrialDeferredDueToCap = result.DeferredDueToTrial;
                    sessionCompleteSummary.TrialItemsExported = Program.DemoItemsExported;
                }
                SessionLog.CompleteSession(sessionCompleteSummary);

                sessionCompleted = true;
                // The report is written after the session is completed. A null path makes the
                // completion dialog offer no option to open a report.
                string reportPath = TryWriteSplitReport(result);
                ShowCompletionDialog(owner, reportPath);
                return true;
            }
            catch (Exception ex)
            {
                SessionLog.Error("Strategy split runner failed (fatal).", ex, "SplitComplete");
                if (!sessionCompleted)
                {
                    SessionLog.CompleteSession(false, 0, 0, 1, ex.Message);
                    sessionCompleted = true;
                }
                // The message box is wrapped so that a failure to show it still ends in the false
                // return.
                try
                {
                    MessageBox.Show(owner, ex.Message, "Split", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch { }
                return false;
            }
            finally
            {
                // Runs on every exit from the try block, including the early return at the engine
                // error.
                StaticClass.EngineWalkIgnoreDeletedFolders = false;
            }
        }

        /// <summary>
        /// Returns the path of the report to open, or null when there is no result, no target
        /// folder, or the writer reports failure.
        /// </summary>
        private static string TryWriteSplitReport(SplitEngineResult result)
        {
            if (result == null || string.IsNullOrWhiteSpace(StaticClass.TargetLocation)) return null;

            // Missing timestamps fall back: an unset end becomes now, and an unset start equals
            // the end, which gives a zero duration.
            DateTime ended = result.EndedUtc == default(DateTime) ? DateTime.UtcNow : result.EndedUtc;
            DateTime started = result.StartedUtc == default(DateTime) ? ended : result.StartedUtc;

            SplitReportWriter.PreflightValidationSummary preflightSummary = null;
            // Preflight counts are included only when the snapshot has data. Otherwise
            // PreflightValidation stays null.
            if (SplitValidationSnapshot.HasData)
            {
                preflightSummary = new SplitReportWriter.PreflightValidationSummary
                {
                    Errors = SplitValidationSnapshot.ErrorCount,
                    Warnings = SplitValidationSnapshot.WarningCount,
                    Blocked = false,
                };
            }

            SplitReportWriter.Payload payload = new SplitReportWriter.Payload
            {
                Mode = StaticClass.SplitType ?? string.Empty,
                StartedUtc = started,
                EndedUtc = ended,
                Processed = result.Processed,
                Skipped = result.Skipped,
                Failed = result.Failed,
                Buckets = result.BucketCounts,
                ItemsTraversed = result.ItemsSeen,
                ItemAccountingConsistent = result.ItemAccountingConsistent,
                PreflightValidation = preflightSummary,
                SummaryItemsSeen     = result.ItemsSeen,
                SummaryItemsExported = result.Processed,
                SummaryFoldersProcessed = null,
            };

            if (Program.isDemo)
            {
                payload.IsTrial = true;
                payload.TrialLimit = 10;
                payload.ProcessedInTrial = result.Processed;
                payload.NotExportedDueToTrial = result.DeferredDueToTrial;
                // Counts both exported and trial-deferred items. For example, 10 processed plus 25
                // deferred gives 35.
                payload.ItemsClassified = result.Processed + result.DeferredDueToTrial;
                payload.TrialFullScan = true;
            }

            bool wrote = SplitReportWriter.TryWrite(StaticClass.TargetLocation, payload);
            if (!wrote) return null;

            // Trimming trailing separators keeps the combined path clean, so "Out\" becomes
            // "Out\SplitReport.html". The HTML report is preferred when present. The JSON path is
            // returned without an existence check, and ShowCompletionDialog performs that check.
            string root = StaticClass.TargetLocation.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string html = Path.Combine(root, "SplitReport.html");
            if (File.Exists(html)) return html;
            return Path.Combine(root, "SplitReport.json");
        }

        private static void ShowCompletionDialog(Form owner, string reportPath)
        {
            // Restores and raises the owner window so the dialog appears over it. Any exceptions
            // here are ignored.
            if (owner != null && !owner.IsDisposed)
            {
                try
                {
                    if (owner.WindowState == FormWindowState.Minimized) owner.WindowState = FormWindowState.Normal;
                    owner.Activate();
                    owner.BringToFront();
                }
                catch { }
            }

            // Without an existing report file, the user gets a plain OK message with no offer to
            // open anything.
            if (string.IsNullOrEmpty(reportPath) || !File.Exists(reportPath))
            {
                MessageBox.Show(
                    owner,
                    Program.AppendDemoNotice("PST files were created in the selected folder."),
                    "Split",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            DialogResult dialogResult = MessageBox.Show(
                owner,
                Program.AppendDemoNotice("PST files were created in the selected folder.\r\n\r\nDo you want to open report now?"),
                "Split Completed",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button1);

            if (dialogResult != DialogResult.Yes) return;

            try
            {
                // Starting a file path opens it with its associated application. Failures are
                // ignored because the split itself has already completed.
                System.Diagnostics.Process.Start(reportPath);
            }
            catch { }
        }
    }
}
