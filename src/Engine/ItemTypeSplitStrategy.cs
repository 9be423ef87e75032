/*
 * Assigns each extracted item to an output bucket name based on its MAPI message class. GetBucket
 * maps the class to one of seven buckets with case-insensitive prefix tests. It returns null for
 * any bucket whose include flag in the shared StaticClass settings is off. In combine mode it
 * replaces every enabled bucket with one shared name. The flags and behavior it reads are the ones
 * FrmSplitByItemType writes before a run.
 */
using System;
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
    /// <summary>Split by MAPI item type (message class or known object format).</summary>
    public sealed class ItemTypeSplitStrategy : ISplitStrategy
    {
        public string GetBucket(
            object extractedItem,
            MessageInfo messageInfo,
            PersonalStorage sourceStore,
            FolderInfo containingFolder)
        {
            // A null messageInfo and a null class both become an empty string, which ResolveBucket
            // maps to "Other". Such items therefore follow the other-types flag.
            string messageClass = messageInfo != null ? (messageInfo.MessageClass ?? string.Empty) : string.Empty;
            string bucket = ResolveBucket(messageClass);
            if (string.IsNullOrEmpty(bucket))
                return null;
            // The include check runs before the combine check, so an excluded type stays excluded
            // in combine mode too. For example, "IPM.Contact" with contacts off returns null.
            if (!IsEnabled(bucket))
                return null;
            // A null behavior counts as separate mode. Only the exact string "CombineOnePst"
            // merges all enabled types into one bucket.
            if ((StaticClass.ItemTypeBehavior ?? "SeparatePstPerType") == "CombineOnePst")
                return "Combined_ItemTypes";
            return bucket;
        }

        private static string ResolveBucket(string messageClass)
        {
            if (string.IsNullOrEmpty(messageClass))
                return "Other";

            // These are prefix tests, so subclasses such as "IPM.Note.SMIME" land in Emails.
            // "IPF.Note" does not match here because its prefix differs, so it reaches the Notes
            // test below.
            if (messageClass.StartsWith("IPM.Note", StringComparison.OrdinalIgnoreCase) ||
                messageClass.StartsWith("REPORT", StringComparison.OrdinalIgnoreCase))
                return "Emails";
            if (messageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
                return "Contacts";
            if (messageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
                return "Calendar";
            if (messageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase))
                return "Tasks";
            if (messageClass.StartsWith("IPM.StickyNote", StringComparison.OrdinalIgnoreCase) ||
                messageClass.StartsWith("IPF.Note", StringComparison.OrdinalIgnoreCase))
                return "Notes";
            if (messageClass.StartsWith("IPM.Activity", StringComparison.OrdinalIgnoreCase) ||
                messageClass.StartsWith("IPF.Journal", StringComparison.OrdinalIgnoreCase))
                return "Journal";

            return "Other";
        }

        private static bool IsEnabled(string bucket)
        {
            switch (bucket)
            {
                case "Emails": return StaticClass.ItemTypeIncludeEmails;
                case "Contacts": return StaticClass.ItemTypeIncludeContacts;
                case "Calendar": return StaticClass.ItemTypeIncludeCalendar;
                case "Tasks": return StaticClass.ItemTypeIncludeTasks;
                case "Notes": return StaticClass.ItemTypeIncludeNotes;
                case "Journal": return StaticClass.ItemTypeIncludeJournal;
                case "Other": return StaticClass.ItemTypeIncludeOtherTypes;
                default: return true;
            }
        }
    }
}
