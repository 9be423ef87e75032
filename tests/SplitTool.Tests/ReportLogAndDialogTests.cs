/*
 * Checks the split report files, the log viewer, the About box, the progress dialog's close
 * handling and the demo form's legacy folder write, reaching private members by reflection.
 * SplitReport.json is read back through the framework's JSON-to-XML reader. Every JSON value then
 * becomes an element, with its JSON type kept in a type attribute. Several tests set
 * StaticClass.TargetLocation or write session logs, which are static state shared with other test
 * classes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using SplitTool.Engine;
using Xunit;

namespace SplitTool.Tests
{
    public class ReportLogAndDialogTests
    {
        /// <summary>
        /// Makes a uniquely named folder under the system temp path and returns it.
        /// </summary>
        private static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "report_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Calls the runner's private static report writer. It returns the HTML report path, or
        /// null when nothing could be written.
        /// </summary>
        private static string RunnerReport(SplitEngineResult result)
        {
            MethodInfo m = typeof(StrategySplitRunner).GetMethod("TryWriteSplitReport", BindingFlags.NonPublic | BindingFlags.Static);
            return (string)m.Invoke(null, new object[] { result });
        }

        [Fact]
        public void RunnerReportCarriesTheRunFiguresInValidJsonAndHtml()
        {
            string dir = NewTempDir();
            // The report goes to TargetLocation, and its mode is taken from SplitType.
            StaticClass.TargetLocation = dir;
            StaticClass.SplitType = "DateRange";
            // ItemsSeen 15 = 10 processed + 5 held back by the trial.
            var result = new SplitEngineResult { Processed = 10, DeferredDueToTrial = 5, ItemsSeen = 15, Skipped = 0, Failed = 0 };
            result.BucketCounts["2024-01"] = 12;
            // A key holding a quote and a backslash, to test escaping in both output formats.
            result.BucketCounts["Q\"4\\x"] = 3;

            string path = RunnerReport(result);

            Assert.Equal(Path.Combine(dir, "SplitReport.html"), path);
            byte[] json = File.ReadAllBytes(Path.Combine(dir, "SplitReport.json"));
            // Loading throws if the JSON is malformed, so reaching the assertions proves the file
            // is valid.
            XElement root = XElement.Load(JsonReaderWriterFactory.CreateJsonReader(json, XmlDictionaryReaderQuotas.Max));
            Assert.Equal("DateRange", root.Element("mode").Value);
            Assert.Equal("10", root.Element("processed").Value);
            // itemsTraversed is filled from ItemsSeen.
            Assert.Equal("15", root.Element("itemsTraversed").Value);
            XElement buckets = root.Element("buckets");
            // Keys that are not XML names come back in an "item" attribute.
            Assert.Equal(new[] { "2024-01=12", "Q\"4\\x=3" }, buckets.Elements().Select(e => (string)e.Attribute("item") + "=" + e.Value));
            XElement trial = root.Element("trial");
            // This trial block appears when items were held back. In the next test, with none held
            // back, it is absent. The block reports the cap of 10, the 5 deferred items and 15
            // classified.
            Assert.Equal("10", trial.Element("limit").Value);
            Assert.Equal("5", trial.Element("notExportedDueToTrial").Value);
            Assert.Equal("15", trial.Element("itemsClassified").Value);
            string html = File.ReadAllText(path);
            // In HTML the quote becomes &quot; while the backslash stays as it is. Counts sit in
            // plain table cells.
            Assert.Contains("Q&quot;4\\x", html);
            Assert.Contains("<td>12</td>", html);
        }

        [Fact]
        public void RunnerReportIsNullWhenTheFolderCannotBeWritten()
        {
            // The target directory was never created, so the write fails and the runner returns
            // null rather than throwing.
            StaticClass.TargetLocation = Path.Combine(NewTempDir(), "missing");
            Assert.Null(RunnerReport(new SplitEngineResult { Processed = 1, ItemsSeen = 1 }));
        }

        [Fact]
        public void ReportWithEmptyBucketsAndNoTrialStaysValidJson()
        {
            string dir = NewTempDir();
            // A payload with no buckets, no trial figures and no items-seen value.
            bool ok = SplitReportWriter.TryWrite(dir, new SplitReportWriter.Payload
            {
                Mode = "Folder",
                Buckets = new System.Collections.Generic.Dictionary<string, int>(),
                PreflightValidation = new SplitReportWriter.PreflightValidationSummary { Errors = 0, Warnings = 2 },
                SummaryFoldersProcessed = 4,
            });
            Assert.True(ok);
            byte[] json = File.ReadAllBytes(Path.Combine(dir, "SplitReport.json"));
            XElement root = XElement.Load(JsonReaderWriterFactory.CreateJsonReader(json, XmlDictionaryReaderQuotas.Max));
            // An empty map still gives an empty buckets object, and no trial block is written.
            Assert.Empty(root.Element("buckets").Elements());
            Assert.Null(root.Element("trial"));
            // The unset itemsSeen is written as JSON null, not omitted and not 0.
            Assert.Equal("null", (string)root.Element("itemsSeen").Attribute("type"));
            Assert.Equal("4", root.Element("foldersProcessed").Value);
            Assert.Equal("2", root.Element("preflightValidation").Element("warnings").Value);
        }

        /// <summary>
        /// Opens the viewer on the current or previous log and returns the text of its one text
        /// box. Single throws if there is none or more than one.
        /// </summary>
        private static string ViewerText(bool current)
        {
            using (var form = current
                ? new LogViewerForm("Current session log", SessionLog.CurrentFilePath, true)
                : new LogViewerForm("Previous session log", SessionLog.PreviousFilePath, false))
            {
                return form.Controls.OfType<TextBox>().Single().Text;
            }
        }

        [Fact]
        public void LogViewerShowsCurrentAndPreviousSessions()
        {
            SessionLog.BeginNewRun("first.pst", "Folder", "/tmp/out1");
            string firstId = SessionLog.CurrentSessionId;
            // A second run makes the first run's log the previous one.
            SessionLog.BeginNewRun("second.pst", "Year", "/tmp/out2");
            SessionLog.AppendDetailLine("detail line for viewer");

            string current = ViewerText(true);
            Assert.Contains(SessionLog.CurrentSessionId, current);
            Assert.Contains("detail line for viewer", current);
            // The first session id appears only in the previous view, and the detail line only in
            // the current one.
            Assert.DoesNotContain(firstId, current);
            Assert.Contains(firstId, ViewerText(false));
        }

        [Fact]
        public void LogViewerSaysNoLogYetWhenEmpty()
        {
            // With no previous log file, the viewer shows its "No log yet." text in place of
            // content.
            if (File.Exists(SessionLog.PreviousFilePath)) File.Delete(SessionLog.PreviousFilePath);
            Assert.Contains("No log yet.", ViewerText(false));
        }

        [Fact]
        public void AboutShowsTheEditionCaption()
        {
            using (var about = new About())
            {
                // A label on the About box shows exactly the caption Program builds for the
                // edition.
                Assert.Contains(about.Controls.OfType<Label>(), l => l.Text == Program.GetEditionCaption());
            }
        }

        [Fact]
        public void TheProgressDialogIgnoresItsCloseBoxUntilTheSplitEnds()
        {
            using (var progress = new StrategyProgressForm())
            {
                bool stayedOpen = false;
                // Shown fires once the dialog's modal loop runs. Close is ignored there, so the
                // form stays visible.
                progress.Shown += delegate
                {
                    progress.Close();
                    stayedOpen = progress.Visible;
                    // SafeClose does end the dialog, which lets ShowDialog return and the test
                    // finish.
                    progress.SafeClose();
                };
                progress.ShowDialog();
                Assert.True(stayedOpen);
            }
        }

        /// <summary>
        /// Calls the demo form's private TryLegacyFolderWrite with the destination, the item, the
        /// folder name Inbox and a null last argument. It returns whether the item was stored.
        /// </summary>
        private static bool LegacyWrite(SecondFormDemo form, FolderInfo dest, object item)
        {
            MethodInfo m = typeof(SecondFormDemo).GetMethod("TryLegacyFolderWrite", BindingFlags.NonPublic | BindingFlags.Instance);
            return (bool)m.Invoke(form, new object[] { dest, item, "Inbox", null });
        }

        [Fact]
        public void LegacyFolderWriteStoresContactsAndMessages()
        {
            string pst = Path.Combine(NewTempDir(), "out.pst");
            using (var form = new SecondFormDemo())
            using (PersonalStorage store = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
            {
                FolderInfo dest = store.RootFolder.AddSubFolder("Inbox");
                Assert.True(LegacyWrite(form, dest, new MapiContact()));
                Assert.True(LegacyWrite(form, dest, new MapiMessage { Subject = "hello" }));
                // A plain string is not an item, so the method returns false and the folder ends
                // with 2 entries.
                Assert.False(LegacyWrite(form, dest, "not an item"));
                Assert.Equal(2, dest.ContentCount);
            }
            // After the store closes, the subject text is found in the file read as text, so the
            // message was written out.
            Assert.Contains("hello", File.ReadAllText(pst));
        }

        [Fact]
        public void LegacyFolderWriteFailureIsRecordedAndReturnsFalse()
        {
            string dir = NewTempDir();
            using (var form = new SecondFormDemo())
            using (PersonalStorage store = PersonalStorage.Create(Path.Combine(dir, "out.pst"), FileFormatVersion.Unicode))
            {
                FolderInfo dest = store.RootFolder.AddSubFolder("Inbox");
                // Deleting the directory under the open store makes the next write fail.
                Directory.Delete(dir, true);
                // The failure returns false instead of throwing, and the private failure counter
                // rises from 0 to 1.
                Assert.False(LegacyWrite(form, dest, new MapiMessage()));
                FieldInfo fails = typeof(SecondFormDemo).GetField("_itemFailCount", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal(1, (int)fails.GetValue(form));
            }
        }
    }
}
