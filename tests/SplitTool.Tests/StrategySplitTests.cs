/*
 * Runs each strategy split end to end through SplitEngine on a small PST built per test with
 * Aspose.Email, then checks each strategy's bucket rules by calling GetBucket or
 * EnumerateExportBuckets directly. Strategies read their options from static StaticClass fields,
 * so the constructor fixes every option and each test changes only what it examines. Runs are
 * checked by bucket name and item count, and output files are matched by name, each carrying a
 * _trial_ part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using SplitTool.Engine;
using Xunit;

namespace SplitTool.Tests
{
    /// <summary>
    /// The six strategy splits as SplitEngine runs them on a store made with the stand-in, then the
    /// rules they rest on. Every run stays under the trial cap of 10, so no trial notice shows.
    /// </summary>
    public class StrategySplitTests : IDisposable
    {
        /// <summary>
        /// A fresh directory per test instance, holding the source store, the out folder and the
        /// session logs.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "strategy-" + Guid.NewGuid().ToString("N"));

        public StrategySplitTests()
        {
            Directory.CreateDirectory(_dir);
            // Session logs written while the engine runs go under this test's directory.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dir);
            StaticClass.ClearIncludedFolderFilter();
            // Folders are walked without leaving deleted folders out.
            StaticClass.EngineWalkIgnoreDeletedFolders = false;
            // The date window is all of 2024, split by month, so mail dated 2023 or 2025 falls
            // outside it.
            StaticClass.DateRangeStart = new DateTime(2024, 1, 1);
            StaticClass.DateRangeEnd = new DateTime(2024, 12, 31);
            StaticClass.DateRangeInterval = "Monthly";
            StaticClass.DateRangeNaming = "Auto";
            // Undated mail goes to a NoDate bucket rather than being dropped.
            StaticClass.DateRangeIncludeNoDate = true;
            StaticClass.DateRangeFlattenFolders = false;
            StaticClass.DateRangeDateField = "DeliveryTime";
            StaticClass.SenderSelectionMode = "Sender";
            StaticClass.SenderInputMode = "AutoDetect";
            // How many detected senders may get their own bucket.
            // SenderAutoDetectCapsBucketsAndGroupsLaterSendersIntoOthers shows when the cap
            // applies.
            StaticClass.SenderAutoDetectTopCount = 20;
            StaticClass.SenderIncludeUnknownPst = true;
            StaticClass.SenderGroupSmallIntoOthers = false;
            StaticClass.SenderFileNaming = "SenderFile";
            StaticClass.CategorySource = "OutlookCategories";
            StaticClass.CategoryMultiMatchMode = "DuplicateEach";
            StaticClass.CategoryUncategorizedPst = true;
            StaticClass.AttachmentIncludeInline = false;
            StaticClass.AttachmentFilterByExtension = false;
            StaticClass.SearchFilterQueryMode = "Basic";
            StaticClass.SearchFilterOutputMode = "SinglePstPerFilter";
            StaticClass.SearchFilterSubjectContains = StaticClass.SearchFilterFrom = StaticClass.SearchFilterTo = string.Empty;
            StaticClass.SearchFilterUseDateRange = false;
            StaticClass.SearchFilterAttachment = "Any";
            // All six types ticked, other types left out, and one output file per type.
            StaticClass.ItemTypeIncludeEmails = StaticClass.ItemTypeIncludeContacts = StaticClass.ItemTypeIncludeCalendar = true;
            StaticClass.ItemTypeIncludeTasks = StaticClass.ItemTypeIncludeNotes = StaticClass.ItemTypeIncludeJournal = true;
            StaticClass.ItemTypeIncludeOtherTypes = false;
            StaticClass.ItemTypeBehavior = "SeparatePstPerType";
        }

        public void Dispose()
        {
            // Clears the split type so no later test inherits it. The other options are set afresh
            // by each constructor.
            StaticClass.SplitType = string.Empty;
            StaticClass.DateRangeFlattenFolders = false;
            try { Directory.Delete(_dir, true); } catch { }
        }

        /// <summary>
        /// Builds a mail with subject and sender. The date is set only when one is given, so
        /// undated mail leaves DeliveryTime unset. Categories are set only when some are passed.
        /// </summary>
        private static MapiMessage Mail(string subject, string from, DateTime? date = null, params string[] categories)
        {
            var m = new MapiMessage { Subject = subject, SenderSmtpAddress = from, DisplayTo = "Sam Owner" };
            if (date.HasValue) m.DeliveryTime = date.Value;
            if (categories.Length > 0) m.Categories = categories;
            return m;
        }

        /// <summary>
        /// Adds one attachment whose data is the given number of zero bytes. Its size is what the
        /// attachment strategy measures.
        /// </summary>
        private static MapiMessage WithAttachment(MapiMessage m, string name, int bytes, string mime = "application/octet-stream")
        {
            m.Attachments.Add(new MapiAttachment { FileName = name, LongFileName = name, MimeTag = mime, BinaryData = new byte[bytes] });
            return m;
        }

        /// <summary>
        /// Sets MessageClass on a fresh MessageInfo by reflection. This gives strategies only the
        /// class string they classify by.
        /// </summary>
        private static MessageInfo Info(string messageClass)
        {
            var info = new MessageInfo();
            typeof(MessageInfo).GetProperty("MessageClass").SetValue(info, messageClass);
            return info;
        }

        /// <summary>A store with the given mail in Inbox, written to disk and closed.</summary>
        private string Store(Action<PersonalStorage> more, params MapiMessage[] inbox)
        {
            // The path is always source.pst in the test folder. Disposing the store closes the
            // file so the engine can open it.
            string path = Path.Combine(_dir, "source.pst");
            using (var pst = PersonalStorage.Create(path, FileFormatVersion.Unicode))
            {
                FolderInfo folder = pst.RootFolder.AddSubFolder("Inbox");
                foreach (MapiMessage m in inbox) folder.AddMessage(m);
                // Lets a test add further folders or items before the store is closed.
                if (more != null) more(pst);
            }
            return path;
        }

        private SplitEngineResult Split(string splitType, string source)
        {
            // Strategies read SplitType from StaticClass, so it is set before the strategy is
            // built by name.
            StaticClass.SplitType = splitType;
            ISplitStrategy strategy;
            Assert.True(StrategyFactory.TryCreate(splitType, out strategy));
            // Writes output to the out folder. The final argument is null.
            return new SplitEngine().Execute(strategy, source, Path.Combine(_dir, "out"), null);
        }

        /// <summary>
        /// Takes name/count pairs, for example "Red","2","Work","1", and compares them with the
        /// result sorted by key. Bucket order is ignored, but a missing or extra bucket fails.
        /// </summary>
        private static void AssertBuckets(SplitEngineResult result, params string[] nameCountPairs)
        {
            var expected = new Dictionary<string, int>();
            for (int i = 0; i < nameCountPairs.Length; i += 2) expected[nameCountPairs[i]] = int.Parse(nameCountPairs[i + 1]);
            Assert.Equal(expected.OrderBy(p => p.Key), result.BucketCounts.OrderBy(p => p.Key));
        }

        private string[] OutputFiles()
        {
            // File names only, sorted, of the PSTs written to the out folder.
            return Directory.GetFiles(Path.Combine(_dir, "out"), "*.pst").Select(Path.GetFileName).OrderBy(f => f).ToArray();
        }

        // ---- one run per job ----

        [Fact]
        public void DateRangeMonthlyGivesAFilePerMonthANoDateFileAndFlattensMailIntoInbox()
        {
            // Flattening puts every item of a month file into one Inbox, including the January
            // mail from Sent Items.
            StaticClass.DateRangeFlattenFolders = true;
            string source = Store(pst => pst.RootFolder.AddSubFolder("Sent Items").AddMessage(Mail("sent", "me@x.example", new DateTime(2024, 1, 20))),
                Mail("jan", "a@x.example", new DateTime(2024, 1, 5)), Mail("mar", "a@x.example", new DateTime(2024, 3, 9)),
                Mail("old", "a@x.example", new DateTime(2023, 5, 1)), Mail("undated", "a@x.example"));

            SplitEngineResult result = Split("DateRange", source);

            // January holds jan and sent (2), March holds 1, and the undated mail fills NoDate.
            // The 2023 mail is outside the range and counted as Skipped.
            AssertBuckets(result, "2024_01", "2", "2024_03", "1", "NoDate", "1");
            Assert.Equal(1, result.Skipped);
            // The output name starts with the bucket label and then _trial_. The rest varies, so
            // the file is found by pattern.
            string jan = Directory.GetFiles(Path.Combine(_dir, "out"), "2024_01_trial_*.pst").Single();
            using (var pst = PersonalStorage.FromFile(jan))
            {
                Assert.Equal(new[] { "Inbox" }, pst.RootFolder.GetSubFolders().Select(f => f.DisplayName));
                Assert.Equal(2, pst.RootFolder.GetSubFolder("Inbox").ContentCount);
            }
        }

        [Fact]
        public void SenderDomainListWrittenAsTheFormHintsGivesADomainFilePlusUnknown()
        {
            StaticClass.SenderInputMode = "Domain";
            // The domain is written with a leading @ and in mixed case as the form suggests. Both
            // senders at that domain still match, one with the domain in capitals.
            StaticClass.SenderDomainList = "@Contoso.example";
            string source = Store(null, Mail("a", "alice@contoso.example"), Mail("b", "bob@fabrikam.example"), Mail("c", "carol@CONTOSO.example"));

            // The third sender falls into unknown_sender, and the two buckets give two files.
            AssertBuckets(Split("SenderRecipient", source), "domain_contoso.example", "2", "unknown_sender", "1");
            Assert.Equal(2, OutputFiles().Length);
        }

        [Fact]
        public void CategoryDuplicateEachWritesAMultiCategoryMailToEveryCategoryFile()
        {
            string source = Store(null, Mail("both", "a@x.example", null, "Red", "Work"), Mail("red", "a@x.example", null, "Red"), Mail("none", "a@x.example"));

            SplitEngineResult result = Split("CategoryTag", source);

            // The mail tagged Red and Work is written to both buckets, so Red has 2, Work 1 and
            // uncategorized 1.
            AssertBuckets(result, "Red", "2", "Work", "1", "uncategorized", "1");
            // 3 source mails give Processed 4, because each written copy counts.
            Assert.Equal(4, result.Processed);
            Assert.Equal(3, OutputFiles().Length);
        }

        [Fact]
        public void AttachmentGreaterThanPutsEachMailWhereItsAttachmentsSay()
        {
            StaticClass.AttachmentCondition = "GreaterThanMb";
            // Threshold 1 MB. The 2 × 1024 × 1024 = 2,097,152-byte zip is large and the 40-byte
            // text file small. The mail without attachments gets its own bucket.
            StaticClass.AttachmentSizeThresholdMb = 1;
            string source = Store(null, WithAttachment(Mail("big", "a@x.example"), "photos.zip", 2 * 1024 * 1024),
                WithAttachment(Mail("small", "a@x.example"), "notes.txt", 40), Mail("none", "a@x.example"));

            AssertBuckets(Split("Attachment", source), "attachments_large", "1", "attachments_small", "1", "no_attachments", "1");
        }

        [Fact]
        public void SearchFilterAdvancedQueryAsTheFormHintShowsSplitsMatchedFromOthers()
        {
            StaticClass.SearchFilterQueryMode = "Advanced";
            // Both terms must hold: a subject containing invoice (matched without regard to case)
            // and one given sender. Only the first mail meets both.
            StaticClass.SearchFilterAdvancedText = "subject:invoice AND from:client@company.com";
            string source = Store(null, Mail("Invoice 7", "client@company.com"), Mail("Invoice 8", "other@company.com"), Mail("Lunch", "client@company.com"));

            AssertBuckets(Split("SearchFilter", source), "matched", "1", "others", "2");
        }

        [Fact]
        public void ItemTypeGivesAFilePerTickedTypeWithItemsInTheirTypedFolder()
        {
            // With contacts unticked, the contact is left out and counted as Skipped, and each
            // other type gets a bucket of 1.
            StaticClass.ItemTypeIncludeContacts = false;
            string source = Store(pst =>
            {
                // Predefined folders give each item its typed folder in the source store.
                pst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts).AddMapiMessageItem(new MapiContact());
                pst.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointments).AddMapiMessageItem(new MapiCalendar());
                pst.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks).AddMapiMessageItem(new MapiTask());
                pst.CreatePredefinedFolder("Notes", StandardIpmFolder.Notes).AddMapiMessageItem(new MapiNote());
                pst.CreatePredefinedFolder("Journal", StandardIpmFolder.Journal).AddMapiMessageItem(new MapiJournal());
            }, Mail("m", "a@x.example"));

            SplitEngineResult result = Split("ItemType", source);

            AssertBuckets(result, "Emails", "1", "Calendar", "1", "Tasks", "1", "Notes", "1", "Journal", "1");
            Assert.Equal(1, result.Skipped);
            string tasks = Directory.GetFiles(Path.Combine(_dir, "out"), "Tasks_trial_*.pst").Single();
            using (var pst = PersonalStorage.FromFile(tasks))
                Assert.Equal("IPM.Task", pst.RootFolder.GetSubFolder("Tasks").GetContents()[0].MessageClass);
        }

        // ---- the rules the jobs rest on ----

        [Theory]
        [InlineData("Daily", "Auto", "2024-01-10", "2024_01_10")]
        [InlineData("Weekly", "Auto", "2024-01-01", "2024_W01")]
        [InlineData("Weekly", "MonthYear", "2024-05-20", "2024_05")]
        [InlineData("Quarterly", "Auto", "2024-05-20", "2024_Q2")]
        [InlineData("Monthly", "QuarterYear", "2024-11-02", "2024_Q4")]
        [InlineData("Custom", "Auto", "2024-01-10", "2024_01_08_+7d")]
        public void DateRangeIntervalLabels(string interval, string naming, string date, string expected)
        {
            // Daily gives year_month_day. Weekly on 2024-01-01 gives week 1, but named MonthYear
            // gives the month. May is quarter 2 and November, named QuarterYear, quarter 4. Custom
            // 7-day windows start on 1 January, so 10 January falls in the window starting 8
            // January (1 + 7), labelled with that start and +7d.
            StaticClass.DateRangeInterval = interval;
            StaticClass.DateRangeNaming = naming;
            StaticClass.DateRangeCustomDays = 7;
            var mail = Mail("s", "a@x.example", DateTime.Parse(date));
            Assert.Equal(expected, new DateRangeSplitStrategy().GetBucket(mail, Info("IPM.Note"), null, null));
        }

        [Fact]
        public void DateRangeLeavesOutOfRangeMailAndNonMailAndDropsUndatedWhenUnticked()
        {
            var strategy = new DateRangeSplitStrategy();
            // Mail from 2025 is past the range end and gets null.
            Assert.Null(strategy.GetBucket(Mail("s", "a@x.example", new DateTime(2025, 1, 1)), Info("IPM.Note"), null, null));
            // A contact class also gets null.
            Assert.Null(strategy.GetBucket(new MapiMessage(), Info("IPM.Contact"), null, null));
            var submittedOnly = new MapiMessage { ClientSubmitTime = new DateTime(2024, 2, 3) };
            // Mail with only a submit time is dated by it, February here.
            Assert.Equal("2024_02", strategy.GetBucket(submittedOnly, Info("IPM.Note"), null, null));
            StaticClass.DateRangeIncludeNoDate = false;
            // Undated mail gets null once the no-date option is off.
            Assert.Null(strategy.GetBucket(new MapiMessage(), Info("IPM.Note"), null, null));
        }

        [Fact]
        public void SenderAutoDetectCapsBucketsAndGroupsLaterSendersIntoOthers()
        {
            StaticClass.SenderAutoDetectTopCount = 1;
            var strategy = new SenderRecipientSplitStrategy();
            // Bucket names use the lower-cased address.
            Assert.Equal("sender_a@x.example", strategy.GetBucket(Mail("1", "A@X.example"), null, null, null));
            // With a top count of 1 and no grouping, a second sender still gets its own bucket.
            Assert.Equal("sender_b@x.example", strategy.GetBucket(Mail("2", "b@x.example"), null, null, null));
            StaticClass.SenderGroupSmallIntoOthers = true;
            // With grouping on, a new third sender goes to others. The already known first sender
            // keeps its bucket.
            Assert.Equal("others", strategy.GetBucket(Mail("3", "c@x.example"), null, null, null));
            Assert.Equal("sender_a@x.example", strategy.GetBucket(Mail("4", "a@x.example"), null, null, null));
            StaticClass.SenderFileNaming = "DomainFile";
            // A new strategy with DomainFile names the bucket after the sender's domain.
            Assert.Equal("domain_x.example", new SenderRecipientSplitStrategy().GetBucket(Mail("5", "z@x.example"), null, null, null));
        }

        [Fact]
        public void SenderManualListMatchesRecipientsAndSendsTheRestToUnknownOrNowhere()
        {
            StaticClass.SenderInputMode = "Manual";
            StaticClass.SenderSelectionMode = "Recipient";
            // The list is split on line breaks and matched without regard to case. The second
            // entry is never hit.
            StaticClass.SenderManualList = "Carol@Contoso.example\r\nnobody@x.example";
            var toCarol = Mail("1", "a@x.example");
            toCarol.Recipients.Add(new MapiRecipient { EmailAddress = "sam@mybox.example" });
            toCarol.Recipients.Add(new MapiRecipient { EmailAddress = "<carol@contoso.example>" });
            var strategy = new SenderRecipientSplitStrategy();

            // In recipient mode the angle brackets around a recipient address are ignored, and the
            // non-listed recipient is passed over.
            Assert.Equal("sender_carol@contoso.example", strategy.GetBucket(toCarol, null, null, null));
            // The listed address here is only the sender, which recipient mode does not check, so
            // the mail is unknown.
            Assert.Equal("unknown_sender", strategy.GetBucket(Mail("2", "carol@contoso.example"), null, null, null));
            StaticClass.SenderIncludeUnknownPst = false;
            // With the unknown bucket off, a contact with no match gives null.
            Assert.Null(strategy.GetBucket(new MapiContact(), null, null, null));
        }

        [Fact]
        public void SenderDomainMatchesTheWholeDomainOnly()
        {
            StaticClass.SenderInputMode = "Domain";
            StaticClass.SenderDomainList = "example.com";
            // A subdomain does not count as the listed domain, so the mail is unknown.
            Assert.Equal("unknown_sender", new SenderRecipientSplitStrategy().GetBucket(Mail("1", "a@sub.example.com"), null, null, null));
        }

        [Fact]
        public void CategoryFirstMatchAndCustomTagsKeepTheItemsOwnSpellingAndOrder()
        {
            var strategy = new CategorySplitStrategy();
            var mail = Mail("s", "a@x.example", null, "Blue", " work ", "Red");
            StaticClass.CategoryMultiMatchMode = "FirstMatchOnly";
            // FirstMatchOnly keeps only the item's first category.
            Assert.Equal(new[] { "Blue" }, strategy.EnumerateExportBuckets(mail, null, null, null));
            StaticClass.CategoryMultiMatchMode = "DuplicateEach";
            StaticClass.CategorySource = "CustomTags";
            StaticClass.CategoryCustomTagsList = "red; WORK\r\nHR";
            // Custom tags are split on semicolons and line breaks and matched after trimming and
            // without regard to case. Buckets keep the item's own trimmed spelling and order:
            // work, then Red. HR is never used.
            Assert.Equal(new[] { "work", "Red" }, strategy.EnumerateExportBuckets(mail, null, null, null));
            StaticClass.CategoryCustomTagsList = "HR";
            // When no tag matches, the item falls to uncategorized.
            Assert.Equal(new[] { "uncategorized" }, strategy.EnumerateExportBuckets(mail, null, null, null));
            StaticClass.CategoryUncategorizedPst = false;
            // With that bucket off, an unmatched item gives no bucket at all.
            Assert.Empty(strategy.EnumerateExportBuckets(new MapiCalendar(), null, null, null));
        }

        [Fact]
        public void AttachmentInlineAndExtensionRulesDecideWhatCounts()
        {
            var strategy = new AttachmentSplitStrategy();
            var mail = WithAttachment(Mail("s", "a@x.example"), "report.PDF", 10);
            // A 3 × 1024 × 1024-byte image with no file name. Only the inline setting makes it
            // count.
            mail.Attachments.Add(new MapiAttachment { MimeTag = "image/png", BinaryData = new byte[3 * 1024 * 1024] });

            StaticClass.AttachmentCondition = "LessThanMb";
            StaticClass.AttachmentSizeThresholdMb = 1;
            // Less than 1 MB with inline excluded: only the 10-byte PDF counts, so the mail is
            // small.
            Assert.Equal("attachments_small", strategy.GetBucket(mail, null, null, null));
            StaticClass.AttachmentIncludeInline = true;
            // Counting the image as well pushes the mail past 1 MB, making it large.
            Assert.Equal("attachments_large", strategy.GetBucket(mail, null, null, null));
            StaticClass.AttachmentFilterByExtension = true;
            StaticClass.AttachmentExtensionList = "docx, .zip";
            // Only docx and zip count, written with and without a dot. Neither is present, so the
            // mail has no counted attachments.
            Assert.Equal("no_attachments", strategy.GetBucket(mail, null, null, null));
            StaticClass.AttachmentCondition = "NoAttachments";
            StaticClass.AttachmentExtensionList = "pdf";
            // Asking for mail without attachments, while the PDF now counts (matched without
            // regard to case), gives null.
            Assert.Null(strategy.GetBucket(mail, null, null, null));
        }

        [Fact]
        public void SearchFilterBasicAndNeedsEveryFilterOrNeedsOne()
        {
            StaticClass.SearchFilterSubjectContains = "invoice";
            StaticClass.SearchFilterAttachment = "Has";
            var mail = Mail("Invoice 1042", "carol@contoso.example");
            var strategy = new SearchFilterSplitStrategy();

            StaticClass.SearchFilterBasicLogic = "And";
            // The subject filter matches but the mail has no attachment. And needs both filters,
            // so the mail goes to others.
            Assert.Equal("others", strategy.GetBucket(mail, null, null, null));
            StaticClass.SearchFilterBasicLogic = "Or";
            // Or needs only one, so the subject match is enough.
            Assert.Equal("matched", strategy.GetBucket(mail, null, null, null));
            StaticClass.SearchFilterOutputMode = "MultiplePstPerRule";
            // Per-rule output names the bucket after the rule that matched, here the subject rule.
            Assert.Equal("rule_subject", strategy.GetBucket(mail, null, null, null));
        }

        [Fact]
        public void SearchFilterAdvancedQueryParsing()
        {
            StaticClass.SearchFilterQueryMode = "Advanced";
            var strategy = new SearchFilterSplitStrategy();
            var mail = WithAttachment(Mail("Lunch on Friday", "bob@fabrikam.example"), "notes.txt", 5);

            StaticClass.SearchFilterAdvancedText = "from:bob AND hasattachment:yes";
            // A sender prefix matches part of the address, and hasattachment:yes holds for the
            // text file.
            Assert.Equal("matched", strategy.GetBucket(mail, null, null, null));
            StaticClass.SearchFilterAdvancedText = "from:bob and attachment:no";
            // The lower-case and and attachment:no are understood too. The attachment fails the
            // second term, so the mail goes to others.
            Assert.Equal("others", strategy.GetBucket(mail, null, null, null));
            StaticClass.SearchFilterAdvancedText = "subject:invoice OR friday";
            // A bare word is sought in the subject. It matches friday without regard to case, and
            // OR needs only that.
            Assert.Equal("matched", strategy.GetBucket(mail, null, null, null));
            StaticClass.SearchFilterOutputMode = "MultiplePstPerRule";
            StaticClass.SearchFilterAdvancedText = "invoice OR friday";
            // Per-rule output names the bucket after the term that matched. invoice fails, so
            // friday is used.
            Assert.Equal("rule_friday", strategy.GetBucket(mail, null, null, null));
        }

        [Theory]
        [InlineData("IPM.Note.SMIME", "Emails")]
        [InlineData("REPORT.IPM.Note.NDR", "Emails")]
        [InlineData("IPM.Contact", "Contacts")]
        [InlineData("IPM.Appointment", "Calendar")]
        [InlineData("IPM.Task", "Tasks")]
        [InlineData("IPM.StickyNote", "Notes")]
        [InlineData("IPM.Activity", "Journal")]
        [InlineData("IPM.Post", null)]
        public void ItemTypeClasses(string messageClass, string expected)
        {
            // Only MessageInfo's class is given, with a null mail. Subclasses such as
            // IPM.Note.SMIME and report classes count as Emails, IPM.StickyNote as Notes and
            // IPM.Activity as Journal. IPM.Post gets no bucket while other types are off.
            Assert.Equal(expected, new ItemTypeSplitStrategy().GetBucket(null, Info(messageClass), null, null));
        }

        [Fact]
        public void ItemTypeOtherAndCombinedFollowTheTicks()
        {
            var strategy = new ItemTypeSplitStrategy();
            StaticClass.ItemTypeIncludeOtherTypes = true;
            // With other types on, an unknown class goes to Other.
            Assert.Equal("Other", strategy.GetBucket(null, Info("IPM.Post"), null, null));
            StaticClass.ItemTypeBehavior = "CombineOnePst";
            StaticClass.ItemTypeIncludeTasks = false;
            // Combined mode sends every ticked type to one bucket.
            Assert.Equal("Combined_ItemTypes", strategy.GetBucket(null, Info("IPM.Note"), null, null));
            // An unticked type still gets null in combined mode.
            Assert.Null(strategy.GetBucket(null, Info("IPM.Task"), null, null));
        }

        [Theory]
        [InlineData("a/b\tc", "a_b_c")]
        [InlineData("Q1. ", "Q1")]
        [InlineData("", "fallback")]
        [InlineData(" ..", "fallback")]
        public void BucketNamesAreNormalised(string raw, string expected)
        {
            // Slash and tab become underscores, and a trailing dot and space are trimmed. A name
            // left empty, or only dots and spaces, takes the fallback. The last argument is the
            // length limit.
            Assert.Equal(expected, BucketNameHelper.NormalizeBucketName(raw, "fallback", 80));
        }

        [Fact]
        public void BucketNamesAreCutToTheLimitWithoutATrailingDot()
        {
            // A limit of 10 cuts nine x plus .yyy to its first 10 characters, nine x and a dot.
            // The trailing dot is then removed, leaving nine x.
            Assert.Equal(new string('x', 9), BucketNameHelper.NormalizeBucketName(new string('x', 9) + ".yyy", "f", 10));
        }

        // ---- the pre-split check on the form's own examples ----

        [Fact]
        public void PreCheckPassesADomainListAndAnAdvancedQueryWrittenAsTheFormsShowThem()
        {
            // Twenty invoice mails from one sender, enough for the queries below to find matches.
            string source = Store(null, Enumerable.Range(0, 20).Select(i => Mail("Invoice " + i, "client@company.com")).ToArray());
            string output = Path.Combine(_dir, "out");

            StaticClass.SenderInputMode = "Domain";
            StaticClass.SenderDomainList = "@company.com";
            // A domain written with a leading @ passes the check with no issues at all.
            Assert.Empty(PreSplitValidator.Validate("SenderRecipient", source, output));
            StaticClass.SearchFilterQueryMode = "Advanced";
            StaticClass.SearchFilterAdvancedText = "subject:invoice AND from:client@company.com";
            Assert.Empty(PreSplitValidator.Validate("SearchFilter", source, output));
            StaticClass.SearchFilterAdvancedText = "subject:receipt";
            // A query no item meets gives SEARCH_FILTER_NO_MATCH among the issues.
            Assert.Contains(PreSplitValidator.Validate("SearchFilter", source, output), i => i.Code == "SEARCH_FILTER_NO_MATCH");
        }
    }
}
