/*
 * Drives the main window, the pre-split validator, the session log, the trial cap and the
 * folder-selection filter through their real code, reaching private form members by reflection.
 * Each test writes small mailbox files as XML text into its own temp folder. That folder is also
 * set as XDG_DATA_HOME, so session logs land under it. StaticClass holds process-wide settings
 * (folder filter, split size, item-type ticks), so the constructor clears the filter and Dispose
 * restores the values the tests change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using SplitTool.Engine;
using Xunit;

namespace SplitTool.Tests
{
    /// <summary>Main window, pre-split check, session log and trial, through the program's own code.</summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A new directory for each test instance, named with a dash-free GUID, so one test's
        /// mailbox files and logs never meet another's. xUnit builds a new instance for every test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mainwin-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests()
        {
            Directory.CreateDirectory(_dir);
            // Session logs are placed under this variable's directory, as
            // EachRunKeepsThePreviousSessionLog checks with its path prefix.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dir);
            // The folder filter lives in static state that another test may have left set, so each
            // test starts unrestricted.
            StaticClass.ClearIncludedFolderFilter();
        }

        public void Dispose()
        {
            // Puts back the shared static settings the tests alter: no folder filter, split size 0
            // and every item type ticked. The next test then starts from these values.
            StaticClass.ClearIncludedFolderFilter();
            StaticClass.SplitFileSize = 0;
            StaticClass.ItemTypeIncludeEmails = StaticClass.ItemTypeIncludeContacts = StaticClass.ItemTypeIncludeCalendar = true;
            StaticClass.ItemTypeIncludeTasks = StaticClass.ItemTypeIncludeNotes = StaticClass.ItemTypeIncludeJournal = true;
            // Cleanup errors are swallowed, so a folder that cannot be removed never fails a test
            // that has already passed.
            try { Directory.Delete(_dir, true); } catch { }
        }

        /// <summary>
        /// Wraps the given folder markup in a single root folder with an empty class and saves it
        /// under the temp directory. The first test shows this root itself never appears in the
        /// grid. Returns the full path.
        /// </summary>
        private string Mailbox(string name, string folders)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, "<mailbox><folder name=\"Top of Personal Folders\" class=\"\">" + folders + "</folder></mailbox>");
            return path;
        }

        /// <summary>
        /// One mail item. Each copy placed in a folder adds one to that folder's message count.
        /// </summary>
        private const string Item = "<item class=\"IPM.Note\"><prop name=\"Subject\">s</prop></item>";

        /// <summary>
        /// Shared fixture: Inbox (2 items) holds Work (1 item), which holds an empty Old. Beside
        /// Inbox sit Sent Items (1 item) and Suggested Contacts (1 item, contact class).
        /// </summary>
        private string SampleMailbox()
        {
            return Mailbox("box.pst",
                "<folder name=\"Inbox\" class=\"IPF.Note\">" + Item + Item +
                "<folder name=\"Work\" class=\"IPF.Note\">" + Item + "<folder name=\"Old\" class=\"IPF.Note\"/></folder></folder>" +
                "<folder name=\"Sent Items\" class=\"IPF.Note\">" + Item + "</folder>" +
                "<folder name=\"Suggested Contacts\" class=\"IPF.Contact\">" + Item + "</folder>");
        }

        /// <summary>
        /// Finds a non-public instance method by name and runs it. A missing name gives null and
        /// then a NullReferenceException, and exceptions from the method arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// Reads a non-public instance field by name and casts it, used to reach the form's table
        /// and drop-down.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Reads one column of every row as strings, in row order. The cast throws if a cell holds
        /// DBNull or a non-string.
        /// </summary>
        private static string[] Column(DataTable dt, string name)
        {
            return dt.Rows.Cast<DataRow>().Select(r => (string)r[name]).ToArray();
        }

        [Fact]
        public void OpeningAMailboxListsEveryFolderDepthFirstAndTopFoldersInTheDropDown()
        {
            using (MainForm form = new MainForm())
            {
                // Loading lists folders depth-first with backslash-joined paths. Neither the root
                // wrapper nor Suggested Contacts is listed.
                Call(form, "FillDropDown", SampleMailbox());

                DataTable dt = Field<DataTable>(form, "dt");
                Assert.Equal(new[] { "Inbox", "Inbox\\Work", "Inbox\\Work\\Old", "Sent Items" }, Column(dt, "Folder Name"));
                // Counts are strings covering only each folder's own items: Inbox shows 2 even
                // though Work below it holds 1 more, and Old shows 0.
                Assert.Equal(new[] { "2", "1", "0", "1" }, Column(dt, "Number of Messages"));
                // The drop-down starts with All Folders and then lists top-level folders only, so
                // Work and Old are absent.
                Assert.Equal(new[] { "All Folders", "Inbox", "Sent Items" },
                    Field<ComboBox>(form, "drpFolder").Items.Cast<string>().ToArray());
            }
        }

        [Fact]
        public void AFileThatCannotBeReadLeavesTheGridEmpty()
        {
            string broken = Path.Combine(_dir, "broken.pst");
            File.WriteAllText(broken, "not a mailbox");
            using (MainForm form = new MainForm())
            using (var timer = new Timer { Interval = 100 })
            {
                // Loads a good mailbox first, so the test proves that a failed load removes the
                // four existing rows rather than merely never filling the grid.
                Call(form, "FillDropDown", SampleMailbox());
                // The message telling that the file cannot be read is closed.
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => f.Close());
                // Started just before the failing load. Every 100 ms, Tick closes every open form
                // other than the main window, so the message does not wait for a user.
                timer.Start();
                Call(form, "FillDropDown", broken);

                // No rows remain after the unreadable file, so the earlier load's folders are gone
                // too.
                Assert.Empty(Field<DataTable>(form, "dt").Rows);
            }
        }

        [Fact]
        public void ClearAllThenOneTickRestrictsTheSplitToThatFolderAndSelectAllLiftsIt()
        {
            using (MainForm form = new MainForm())
            {
                Call(form, "FillDropDown", SampleMailbox());
                // Clearing unticks every row. Ticking row 1, which is Inbox\Work in the sample's
                // order, leaves exactly one selected folder.
                Call(form, "linkClearFolders_LinkClicked", null, null);
                Field<DataTable>(form, "dt").Rows[1]["Include"] = true;

                // Returns true and copies the ticked path into StaticClass, turning the
                // restriction on with only Inbox\Work listed.
                Assert.True((bool)Call(form, "ApplyFolderSelectionFromGrid"));
                Assert.True(StaticClass.RestrictSplitToSelectedFolders);
                Assert.Equal(new[] { "Inbox\\Work" }, StaticClass.IncludedFolderPaths.ToArray());

                // With every row ticked again, applying still returns true but lifts the
                // restriction, so a full selection acts like no filter.
                Call(form, "linkSelectAllFolders_LinkClicked", null, null);
                Assert.True((bool)Call(form, "ApplyFolderSelectionFromGrid"));
                Assert.False(StaticClass.RestrictSplitToSelectedFolders);
            }
        }

        [Fact]
        public void AnOtherYearTypedInRangeIsTaken()
        {
            using (MainForm form = new MainForm())
            {
                ComboBox combo = new ComboBox();
                combo.Items.Add("Other");
                combo.SelectedIndex = 0;
                // Selecting Other makes the method read the text box. The last slot is the out
                // parameter, which reflection writes back into this array.
                object[] args = { combo, new TextBox { Text = " 1999 " }, "start year", 0 };

                Assert.True((bool)form.GetType().GetMethod("TryResolveYearFromSelection", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args));
                // The text with spaces around it is accepted and parsed to 1999.
                Assert.Equal(1999, args[3]);
            }
        }

        [Fact]
        public void APreSplitCheckWithoutIssuesLetsTheSplitStart()
        {
            // The output folder does not exist yet, and no issue is raised for it.
            List<ValidationIssue> issues = PreSplitValidator.Validate("Folder", SampleMailbox(), Path.Combine(_dir, "out"));

            Assert.Empty(issues);
            // Prompt returns true for an empty issue list, meaning the split may go ahead. After
            // these calls SplitValidationSnapshot reports data.
            Assert.True(PreSplitValidationUi.Prompt(null, issues));
            Assert.True(SplitValidationSnapshot.HasData);
        }

        /// <summary>
        /// Returns the codes at one severity, in the order Validate gave them. Tests compare whole
        /// arrays, so any extra issue of that severity fails them.
        /// </summary>
        private static string[] Codes(List<ValidationIssue> issues, ValidationSeverity severity)
        {
            return issues.Where(i => i.Severity == severity).Select(i => i.Code).ToArray();
        }

        [Fact]
        public void AnOutputFolderThatCannotBeMadeIsAnError()
        {
            string file = Mailbox("file.pst", "");
            // The output path lies beneath a regular file, so no directory can be made there. This
            // yields exactly one error, OUTPUT_DIR_INVALID.
            var issues = PreSplitValidator.Validate("Folder", file, Path.Combine(file, "out"));

            Assert.Equal(new[] { "OUTPUT_DIR_INVALID" }, Codes(issues, ValidationSeverity.Error));
        }

        [Fact]
        public void ASplitSizeLargerThanTheFileIsAnError()
        {
            // 5 × 1024 × 1024 = 5,242,880 bytes, far more than the few hundred bytes of the sample
            // file.
            StaticClass.SplitFileSize = 5L * 1024 * 1024;

            var issues = PreSplitValidator.Validate("Size", SampleMailbox(), _dir);

            Assert.Equal(new[] { "SPLIT_SIZE_EXCEEDS_PST" }, Codes(issues, ValidationSeverity.Error));
        }

        [Fact]
        public void EmptyFoldersWarnButAnEmptySelectionIsAnError()
        {
            // Inbox is empty and Sent Items holds one item. Selecting only Inbox for a year split
            // leaves nothing to export, which is an error.
            string box = Mailbox("empty.pst", "<folder name=\"Inbox\" class=\"IPF.Note\"/><folder name=\"Sent Items\" class=\"IPF.Note\">" + Item + "</folder>");
            StaticClass.SetIncludedFoldersFromMainGrid(new[] { "Inbox" });

            Assert.Equal(new[] { "INCLUDED_FOLDERS_EMPTY" }, Codes(PreSplitValidator.Validate("Year", box, _dir), ValidationSeverity.Error));

            StaticClass.ClearIncludedFolderFilter();
            // With no folder selection, a mailbox whose only folder is empty gives the warning
            // PST_TOP_LEVEL_ZERO_ITEMS but no error, so the split may still run.
            string none = Mailbox("none.pst", "<folder name=\"Inbox\" class=\"IPF.Note\"/>");
            var issues = PreSplitValidator.Validate("Folder", none, _dir);
            Assert.False(PreSplitValidator.HasErrors(issues));
            Assert.Equal(new[] { "PST_TOP_LEVEL_ZERO_ITEMS" }, Codes(issues, ValidationSeverity.Warning));
        }

        [Fact]
        public void ItemTypeWithNoTypeTickedIsAnError()
        {
            // Unticks all six item types. Dispose ticks them again for later tests.
            StaticClass.ItemTypeIncludeEmails = StaticClass.ItemTypeIncludeContacts = StaticClass.ItemTypeIncludeCalendar = false;
            StaticClass.ItemTypeIncludeTasks = StaticClass.ItemTypeIncludeNotes = StaticClass.ItemTypeIncludeJournal = false;

            var issues = PreSplitValidator.Validate("ItemType", SampleMailbox(), _dir);

            Assert.Equal(new[] { "ITEM_TYPE_NONE_SELECTED" }, Codes(issues, ValidationSeverity.Error));
        }

        [Fact]
        public void EachRunKeepsThePreviousSessionLog()
        {
            SessionLog.BeginNewRun("a.pst", "Folder", "out1");
            string first = SessionLog.CurrentSessionId;
            SessionLog.Info("first run");
            // The second run moves the first run's log into the previous-log file and starts a
            // fresh current file.
            SessionLog.BeginNewRun("a.pst", "Year", "out2");

            Assert.StartsWith(Path.Combine(_dir, "BellanoSplitTool", "Logs"), SessionLog.CurrentFilePath);
            // The previous file holds the first session id and its info line. The current file
            // holds only the new run, with its split type written as a JSON field.
            Assert.Contains(first, File.ReadAllText(SessionLog.PreviousFilePath));
            Assert.Contains("first run", File.ReadAllText(SessionLog.PreviousFilePath));
            Assert.DoesNotContain("first run", File.ReadAllText(SessionLog.CurrentFilePath));
            Assert.Contains("\"splitType\":\"Year\"", File.ReadAllText(SessionLog.CurrentFilePath));
            // After one rollover the archive directory holds exactly one file.
            Assert.Single(Directory.GetFiles(SessionLog.ArchiveDirectory));
        }

        /// <summary>
        /// Parses the last line of the current log as one JSON object. Each log line is a complete
        /// JSON record.
        /// </summary>
        private static Dictionary<string, object> LastLine()
        {
            string line = File.ReadAllLines(SessionLog.CurrentFilePath).Last();
            // JavaScriptSerializer returns nested objects as dictionaries and small whole numbers
            // as int, which the summary assertions compare against.
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(line);
        }

        [Fact]
        public void LogLinesEscapeQuotesBackslashesAndControlCharacters()
        {
            SessionLog.BeginNewRun("C:\\in \"x\".pst", "Folder", "out");
            // Holds quotes, backslashes, a newline, a tab and U+0001. The input path also has
            // quotes and a backslash.
            string message = "say \"hi\" C:\\dir\nnext\ttab\u0001";

            SessionLog.Info(message);

            // Parsing the line back gives the identical string, so every one of these characters
            // was escaped and the line stayed valid JSON.
            Assert.Equal(message, LastLine()["message"]);
        }

        [Fact]
        public void TheSessionEndTotalCountsEveryItemOnce()
        {
            SessionLog.BeginNewRun("a.pst", "Folder", "out");

            // 7 processed + 2 failed + 1 skipped = 10 items. FoldersProcessed is not part of that
            // sum.
            SessionLog.CompleteSession(new SessionSummary { Success = true, Processed = 7, Failed = 2, Skipped = 1, FoldersProcessed = 3 });

            var summary = (Dictionary<string, object>)LastLine()["summary"];
            // Both total and itemsSeen equal 10, so no item is counted twice.
            Assert.Equal(10, summary["total"]);
            Assert.Equal(10, summary["itemsSeen"]);
        }

        [Fact]
        public void ATrialRunExportsTenItemsAndAddsTheTrialLine()
        {
            // Starts the trial counter for a new run.
            Program.DemoBeginSplitRun();
            int copied = 0;
            for (int i = 0; i < 15; i++)
            {
                // The first 10 attempts register a copy. From the eleventh on the cap is reached,
                // so the other 5 are skipped and copied ends at 10.
                if (Program.DemoSplitCapReached()) continue;
                Program.DemoRegisterSuccessfulItemCopy();
                copied++;
            }

            Assert.Equal(10, copied);
            // AppendDemoNotice adds the trial sentence to the end of MESS.
            Assert.EndsWith("Only first 10 items exported.", Program.AppendDemoNotice(Program.MESS));
        }

        [Fact]
        public void SelectionsMatchTheirAncestorsAndDescendantsWhateverTheSlashes()
        {
            // Spaces and slashes at both ends are dropped, forward slashes become backslashes and
            // the doubled slash collapses into one separator.
            Assert.Equal("Inbox\\Work", StaticClass.NormalizeFolderPathForSelection(" /Inbox//Work/ "));
            // The blank entry is ignored, leaving Inbox\Work as the only selection.
            StaticClass.SetIncludedFoldersFromMainGrid(new[] { "Inbox/Work", " " });

            // Inbox is an ancestor of the selection, so it is on the path. The lower-case
            // descendant also matches, so matching ignores case.
            Assert.True(StaticClass.IsFolderOnPathToAnySelection("Inbox"));
            Assert.True(StaticClass.IsFolderOnPathToAnySelection("inbox\\work\\Old"));
            // Inbox2 shares the text prefix but not a whole path segment, so it does not match.
            Assert.False(StaticClass.IsFolderOnPathToAnySelection("Inbox2"));
            // An ancestor is walked but its own items are not exported, while a descendant's items
            // are.
            Assert.False(StaticClass.ShouldExportFolderContents("Inbox"));
            Assert.True(StaticClass.ShouldExportFolderContents("Inbox\\Work\\Old"));
            // A folder is processed only if it lies on a selected path, so Sent Items is left out.
            Assert.True(StaticClass.ShouldProcessFolderListEntry("Inbox"));
            Assert.False(StaticClass.ShouldProcessFolderListEntry("Sent Items"));
        }

        [Fact]
        public void ABlankSelectionDoesNotRestrictTheSplit()
        {
            // Entries that normalise to nothing, a space and a lone backslash, leave no selection.
            // The split stays unrestricted and every folder is exported.
            StaticClass.SetIncludedFoldersFromMainGrid(new[] { " ", "\\" });

            Assert.False(StaticClass.RestrictSplitToSelectedFolders);
            Assert.True(StaticClass.ShouldExportFolderContents("Sent Items"));
        }
    }
}
