/*
 * xUnit tests that run SecondFormDemo's split methods by reflection against small mailbox files
 * built as XML strings. They then read back the output mailboxes and SplitReport.json. The
 * constructor resets the StaticClass settings that the splits read. Mailbox() writes the source
 * file and selects it, so each test builds its mailbox before starting a split. Root, Sub and
 * Subjects walk an output file's folder tree by name, and Report pulls one integer out of the JSON
 * report.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace SplitTool.Tests
{
    /// <summary>
    /// Size, folder and year splits through SecondFormDemo's own code. The form is created and
    /// disposed without being shown: its completion message box (MessageBox.Show(this, ...)) then
    /// throws ObjectDisposedException, which the split's own catch takes, instead of opening a
    /// modal dialog. The trial notice (also modal) is closed by a timer on the test thread.
    /// </summary>
    public class LegacySplitTests : IDisposable
    {
        /// <summary>
        /// Lets reflection reach SecondFormDemo's private and static members alike.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// xUnit creates a new instance of this class per test, so every test gets its own
        /// temporary folder and its own form.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "legacysplit-" + Guid.NewGuid().ToString("N"));
        private readonly SecondFormDemo _form = new SecondFormDemo();

        public LegacySplitTests()
        {
            Directory.CreateDirectory(Out);
            // StaticClass is process-wide state that the splits read. Each test therefore clears
            // the folder lists, the filter, the years and the output location left behind by
            // earlier tests.
            StaticClass.ClearIncludedFolderFilter();
            StaticClass.arrAllFolders.Clear();
            StaticClass.arrNoEmptyFolders.Clear();
            StaticClass.arrYear.Clear();
            StaticClass.StartYear = StaticClass.EndYear = 0;
            StaticClass.TargetLocation = Program.outputDirectory = Out;
            _form.Dispose();
            Set("mySB", new StringBuilder());
        }

        public void Dispose()
        {
            StaticClass.ClearIncludedFolderFilter();
            // Cleanup errors, such as a file that is still open, are ignored so that they cannot
            // fail a test.
            try { Directory.Delete(_dir, true); } catch { }
        }

        private string Out => Path.Combine(_dir, "out");

        /// <summary>
        /// Builds a mail delivered at 10:00 on the given date. A fill above zero adds an attachment
        /// of that many zero bytes through the stub's fill attribute; for example, 3 &lt;&lt; 20
        /// gives 3,145,728 bytes.
        /// </summary>
        private static string Mail(string subject, string date, int fill = 0) =>
            "<item class=\"IPM.Note\"><prop name=\"Subject\">" + subject + "</prop><prop name=\"DeliveryTime\">" + date + "T10:00:00</prop>" +
            (fill > 0 ? "<attachment name=\"a.bin\" fill=\"" + fill + "\" />" : "") + "</item>";

        /// <summary>
        /// extra is raw XML placed inside the item after its Subject, such as a StartDate prop or
        /// an attachment.
        /// </summary>
        private static string Item(string cls, string subject, string extra = "") =>
            "<item class=\"" + cls + "\"><prop name=\"Subject\">" + subject + "</prop>" + extra + "</item>";

        /// <summary>
        /// content is raw XML for the folder's items and subfolders, joined in the order given.
        /// </summary>
        private static string Folder(string name, string cls, params string[] content) =>
            "<folder name=\"" + name + "\" class=\"" + cls + "\">" + string.Concat(content) + "</folder>";

        /// <summary>
        /// Each call writes a new, uniquely named source file and points StaticClass.SourceFileName
        /// at it, so the last call made is the source a split reads.
        /// </summary>
        private string Mailbox(params string[] topFolders)
        {
            string path = Path.Combine(_dir, "source-" + Guid.NewGuid().ToString("N") + ".pst");
            // A mailbox element holding one root folder named Top of Personal Folders is the
            // layout PersonalStorage.FromFile accepts.
            File.WriteAllText(path, "<mailbox>" + Folder("Top of Personal Folders", "", topFolders) + "</mailbox>");
            StaticClass.SourceFileName = path;
            return path;
        }

        /// <summary>
        /// A misspelled field name makes GetField return null, and the call then throws
        /// NullReferenceException.
        /// </summary>
        private void Set(string field, object value) => typeof(SecondFormDemo).GetField(field, Any).SetValue(_form, value);

        private object Call(string method, params object[] args) => typeof(SecondFormDemo).GetMethod(method, Any).Invoke(_form, args);

        /// <summary>Runs a split on this thread, closing each trial notice it opens; gives how many opened.</summary>
        private int CallClosingTrialNotice(string method)
        {
            int shown = 0;
            // A WinForms timer fires only while this thread pumps messages. The modal trial notice
            // runs its own message loop, so the timer can close the notice while Call is still
            // blocked inside the split.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The matching forms are copied with ToList first, because closing one changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Trial limit reached").ToList())
                    {
                        shown++;
                        f.Close();
                    }
                };
                timer.Start();
                Call(method);
            }
            return shown;
        }

        private T Control<T>(string field) => (T)typeof(SecondFormDemo).GetField(field, Any).GetValue(_form);

        /// <summary>
        /// File names are sorted so that tests can index the files in year order.
        /// </summary>
        private string[] Outputs(string pattern) => Directory.GetFiles(Out, pattern).Select(Path.GetFileName).OrderBy(n => n).ToArray();

        /// <summary>
        /// Gives the output's root folder, Top of Personal Folders.
        /// </summary>
        private XElement Root(string fileName) => XDocument.Load(Path.Combine(Out, fileName)).Root.Element("folder");

        /// <summary>
        /// Walks a backslash path one level at a time. Single throws when a level is missing or
        /// appears twice.
        /// </summary>
        private static XElement Sub(XElement folder, string path) =>
            path.Split('\\').Aggregate(folder, (f, name) => f.Elements("folder").Single(e => (string)e.Attribute("name") == name));

        /// <summary>
        /// Returns the subjects of a folder's own items only, in file order; items in its
        /// subfolders are not included.
        /// </summary>
        private static string[] Subjects(XElement folder) =>
            folder.Elements("item").Select(i => i.Elements("prop").First(p => (string)p.Attribute("name") == "Subject").Value).ToArray();

        /// <summary>
        /// Matches an unsigned integer written straight after the key, with no space, as the report
        /// writer emits it. A null or missing value leaves the group empty, and long.Parse then
        /// throws.
        /// </summary>
        private long Report(string key) =>
            long.Parse(Regex.Match(File.ReadAllText(Path.Combine(Out, "SplitReport.json")), "\"" + key + "\":(\\d+)").Groups[1].Value);

        [Fact]
        public void SizeSplitRotatesPartsAtTheLimitAndMirrorsFolders()
        {
            // Each 3 MB attachment is written as 4 MB of base64: the part reaches 5 MB after two.
            Mailbox(Folder("Inbox", "IPF.Note", Mail("a", "2023-01-01", 3 << 20),
                Folder("Work", "IPF.Note", Mail("b", "2024-01-01", 3 << 20), Mail("c", "2025-01-01"))),
                Folder("Calendar", "IPF.Appointment", Folder("Holidays", "IPF.Appointment", Item("IPM.Appointment", "h"))));
            StaticClass.SplitType = "Size";
            // 5L << 20 is 5,242,880 bytes. After mail a (about 4 MB on disk) the part is still
            // under the limit; after b it is over. The test therefore expects c and h in the
            // second part.
            StaticClass.SplitFileSize = 5L << 20;

            Call("CreatePST");

            string[] parts = Outputs("split_trial_*.pst");
            Assert.Equal(2, parts.Length);
            // The two parts are told apart by their Inbox content, not by their file names.
            XElement first = parts.Select(Root).Single(p => Subjects(Sub(p, "Inbox")).Length == 1);
            XElement second = parts.Select(Root).Single(p => Subjects(Sub(p, "Inbox")).Length == 0);
            Assert.Equal(new[] { "b" }, Subjects(Sub(first, "Inbox\\Work")));
            Assert.Equal(new[] { "c" }, Subjects(Sub(second, "Inbox\\Work")));
            // The appointment from Calendar\Holidays is expected in Calendar itself, while the
            // Holidays folder exists but stays empty.
            Assert.Equal(new[] { "h" }, Subjects(Sub(second, "Calendar")));
            Assert.Empty(Subjects(Sub(second, "Calendar\\Holidays")));
            // The four exported items are a, b, c and h.
            Assert.Equal(4, Report("itemsExported"));
        }

        [Fact]
        public void FolderSplitWritesOneFilePerTopFolderLeavesDeletedOutAndCapsTheTrial()
        {
            // Inbox holds 11 mails plus one more in its subfolder, so the trial cap is reached
            // inside Inbox.
            Mailbox(Folder("Inbox", "IPF.Note", string.Concat(Enumerable.Range(1, 11).Select(i => Mail("m" + i, "2024-01-01"))),
                    Folder("Projects", "IPF.Note", Mail("p", "2024-02-01"))),
                Folder("Deleted Items", "IPF.Note", Mail("d", "2024-03-01")),
                Folder("Contacts", "IPF.Contact", Item("IPM.Contact", "Alice")));
            StaticClass.SplitType = "Folder";
            StaticClass.SelectedFolder = "All Folders";
            StaticClass.arrAllFolders.AddRange(new[] { "Inbox", "Deleted Items", "Contacts" });
            // With deleted items ignored, no file is written for Deleted Items and its mail is not
            // counted.
            Set("IsIgnoreDeleted", true);

            // Exactly one trial notice is expected for the whole run.
            Assert.Equal(1, CallClosingTrialNotice("SplitByFolderALL"));

            string[] files = Outputs("*.pst");
            // Two files are expected, one for Inbox and one for Contacts; Deleted Items gives
            // none.
            Assert.Equal(2, files.Length);
            Assert.All(files, f => Assert.StartsWith("Pst Storage_trial-", f));
            XElement inbox = Root(files.Single(f => f.Contains("-Inbox-")));
            Assert.Equal(10, Subjects(Sub(inbox, "Inbox")).Length);
            Assert.Empty(Subjects(Sub(inbox, "Inbox\\Projects")));
            // 13 is the 11 Inbox mails, the Projects mail and the contact; the deleted mail is
            // left out. Only 10 of them are expected to be exported, all from Inbox, with Projects
            // left empty.
            Assert.Equal(13, Report("itemsSeen"));
            Assert.Equal(10, Report("itemsExported"));
        }

        [Fact]
        public void YearSplitFromSplitNowWritesOneFilePerYearWithAllContactsInEach()
        {
            Mailbox(Folder("Inbox", "IPF.Note", Mail("m23", "2023-05-01"), Mail("m25", "2025-05-01")),
                Folder("Deleted Items", "IPF.Note", Mail("d24", "2024-05-01")),
                Folder("Contacts", "IPF.Contact", Item("IPM.Contact", "Alice"), Item("IPM.Contact", "Bob")),
                Folder("Calendar", "IPF.Appointment", Item("IPM.Appointment", "c24", "<prop name=\"StartDate\">2024-02-02T10:00:00</prop>")));
            StaticClass.SplitType = "Year";
            StaticClass.arrAllFolders.AddRange(new[] { "Inbox", "Deleted Items", "Contacts", "Calendar" });
            // The form is never shown, so its Load event never fires. The handler is invoked
            // directly to set up the controls before the test changes them.
            Call("SecondForm_Load", null, EventArgs.Empty);
            Control<TextBox>("txtFolder").Text = Out;
            Control<RadioButton>("rdContactsEvery").Checked = true;
            Control<CheckBox>("chkIgnoreDeletedYear").Checked = true;

            // The click handler starts the split on a worker thread stored in exportthread.
            // Joining that thread waits until the output files and the report exist.
            Call("btnSplitNow_Click", null, EventArgs.Empty);
            Control<Thread>("exportthread").Join();

            string[] files = Outputs("*.pst");
            // The sorted names begin with the year. The 2024 file comes from the appointment's
            // StartDate alone, because the deleted 2024 mail is ignored.
            Assert.Equal(new[] { "2023_trial__", "2024_trial__", "2025_trial__" }, files.Select(f => f.Substring(0, 12)));
            Assert.Equal(new[] { "m23" }, Subjects(Sub(Root(files[0]), "Inbox")));
            Assert.Equal(new[] { "c24" }, Subjects(Sub(Root(files[1]), "Calendar")));
            Assert.DoesNotContain(Root(files[1]).Elements("folder"), f => (string)f.Attribute("name") == "Deleted Items");
            // With rdContactsEvery, both contacts are copied into every year file.
            Assert.All(files, f => Assert.Equal(new[] { "Alice", "Bob" }, Subjects(Sub(Root(f), "Contacts"))));
            // The five items are m23, m25, c24 and the two contacts; d24 is not counted.
            Assert.Equal(5, Report("itemsSeen"));
        }

        [Fact]
        public void OneYearRangeRunsThroughTheDatePanelAndSkipsOtherYears()
        {
            // The subfolder's mail cannot be read (its attachment is damaged): one failure, not a skip too.
            Mailbox(Folder("Inbox", "IPF.Note", Mail("m23", "2023-05-01"), Mail("m24", "2024-05-01"),
                    Folder("Old", "IPF.Note", Item("IPM.Note", "bad", "<attachment name=\"a.bin\" fill=\"x\" />"))),
                Folder("Deleted Items", "IPF.Note", Mail("d24", "2024-05-01")),
                Folder("Contacts", "IPF.Contact", Item("IPM.Contact", "Alice")),
                Folder("Calendar", "IPF.Appointment", Item("IPM.Appointment", "c25", "<prop name=\"StartDate\">2025-02-02T10:00:00</prop>")));
            StaticClass.SplitType = "Year";
            // Setting the start and end year to the same value makes a one-year range, which takes
            // the date-panel path.
            StaticClass.StartYear = StaticClass.EndYear = 2024;
            StaticClass.arrAllFolders.AddRange(new[] { "Inbox", "Deleted Items", "Contacts", "Calendar" });
            Call("SecondForm_Load", null, EventArgs.Empty);
            Control<TextBox>("txtFolder").Text = Out;
            Control<RadioButton>("rdContactsSingleDate").Checked = false; // no handle: radios do not clear each other
            Control<RadioButton>("rdIgnoreContactsDate").Checked = true;
            Control<CheckBox>("chkIgnoreDeletedDate").Checked = true;

            Call("btnSplitNow_Click", null, EventArgs.Empty);
            Control<Thread>("exportthread").Join();

            XElement only = Root(Outputs("*.pst").Single(f => f.StartsWith("2024_trial__")));
            // Only Inbox has a 2024 item to export. Contacts are ignored through
            // rdIgnoreContactsDate, and Deleted Items through chkIgnoreDeletedDate.
            Assert.Equal(new[] { "Inbox" }, only.Elements("folder").Select(f => (string)f.Attribute("name")));
            Assert.Equal(new[] { "m24" }, Subjects(Sub(only, "Inbox")));
            // The two skipped items are m23 and c25, which fall outside 2024.
            Assert.Equal(2, Report("skipped"));
            // The one failure is the Old item. Its fill="x" cannot be read as a number in the
            // stub's ReadItem, so reading it throws.
            Assert.Equal(1, Report("failed"));
        }

        [Fact]
        public void BrowsingASecondMailboxReplacesTheNonEmptyFolderList()
        {
            // The using disposes MainForm, but the assertion reads StaticClass, which outlives the
            // form.
            using (MainForm main = new MainForm())
            {
                MethodInfo fill = typeof(MainForm).GetMethod("FillDropDown", Any);
                fill.Invoke(main, new object[] { Mailbox(Folder("Inbox", "IPF.Note", Mail("a", "2024-01-01"))) });
                fill.Invoke(main, new object[] { Mailbox(Folder("Notes", "IPF.Notes", Item("IPM.StickyNote", "n")), Folder("Drafts", "IPF.Note")) });
            }

            // Only Notes remains. The first mailbox's Inbox is gone, so the list was replaced
            // rather than extended, and Drafts is left out because it is empty.
            Assert.Equal(new object[] { "Notes" }, StaticClass.arrNoEmptyFolders.ToArray());
        }

        [Fact]
        public void YearComesFromDeliveryThenSubmitTimeAndUndatedItemsGoTo1900()
        {
            // Only ClientSubmitTime is set, so DeliveryTime reads back as the default and the year
            // must come from the submit time.
            var msg = new Aspose.Email.Mapi.MapiMessage { ClientSubmitTime = new DateTime(2022, 3, 4) };
            MethodInfo fromMail = typeof(SecondFormDemo).GetMethod("TryGetYearFromMail", Any);
            MethodInfo normalize = typeof(SecondFormDemo).GetMethod("TryNormalizeYearForSplit", Any);
            // The second parameter is passed by reference. Reflection writes its result back into
            // this array, which is why index 1 is read afterwards.
            object[] undated = { null, 0 };

            // Both methods are invoked with a null target, so they must be static.
            Assert.Equal(2022, fromMail.Invoke(null, new object[] { msg }));
            // A null mail with year 0 still returns true and is given the year 1900.
            Assert.True((bool)normalize.Invoke(null, undated));
            Assert.Equal(1900, undated[1]);
        }

        [Fact]
        public void SizeRotationOpensANewPartAndRebuildsTheTypedFolderThere()
        {
            StaticClass.SplitType = "Size";
            // A limit of 1 byte puts the existing part over the limit, because
            // PersonalStorage.Create has already written the file to disk. Rotation must therefore
            // happen.
            StaticClass.SplitFileSize = 1;
            string full = Path.Combine(Out, "full.pst");
            Set("Topst", PersonalStorage.Create(full, FileFormatVersion.Unicode));
            Set("_sizeCurrentOutputPath", full);
            // The first two arguments are passed by reference, and the rebuilt folder comes back
            // in args[1].
            object[] args = { null, null, StandardIpmFolder.Appointments, "Calendar" };

            Call("RotateSizePartIfNeeded", args);

            Assert.Single(Outputs("split_trial_*.pst"));
            // The folder is rebuilt directly under the root with the Appointments container class,
            // IPF.Appointment.
            Assert.Equal("Top of Personal Folders\\Calendar", ((FolderInfo)args[1]).RetrieveFullPath());
            Assert.Equal("IPF.Appointment", ((FolderInfo)args[1]).ContainerClass);
        }
    }
}
