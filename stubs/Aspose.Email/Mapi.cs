// Stand-in for the Aspose.Email library (not served here): MAPI items kept as a message class
// and a bag of named properties, with recipients, categories and attachment bytes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Aspose.Email.Mapi
{
    public interface IMapiMessageItem
    {
    }

    public class MapiRecipient
    {
        public string EmailAddress { get; set; }
        public string OrganizationEmailAddress { get; set; }
    }

    public class MapiAttachment
    {
        public string FileName { get; set; }
        public string LongFileName { get; set; }
        public string Extension { get; set; }
        public string MimeTag { get; set; }
        public byte[] BinaryData { get; set; }
        public object Content { get { return BinaryData; } }
    }

    public class MapiMessage : IMapiMessageItem
    {
        internal readonly Dictionary<string, string> Props = new Dictionary<string, string>();

        public MapiMessage()
        {
            MessageClass = "IPM.Note";
            Recipients = new List<MapiRecipient>();
            Attachments = new List<MapiAttachment>();
        }

        public string MessageClass { get; set; }
        public List<MapiRecipient> Recipients { get; private set; }
        public List<MapiAttachment> Attachments { get; private set; }
        public string[] Categories { get; set; }

        public string Subject { get { return Get("Subject"); } set { Set("Subject", value); } }
        public string Body { get { return Get("Body"); } set { Set("Body", value); } }
        public string SenderName { get { return Get("SenderName"); } set { Set("SenderName", value); } }
        public string SenderEmailAddress { get { return Get("SenderEmailAddress"); } set { Set("SenderEmailAddress", value); } }
        public string SenderSmtpAddress { get { return Get("SenderSmtpAddress"); } set { Set("SenderSmtpAddress", value); } }
        public string DisplayTo { get { return Get("DisplayTo"); } set { Set("DisplayTo", value); } }
        public DateTime DeliveryTime { get { return GetDate("DeliveryTime"); } set { SetDate("DeliveryTime", value); } }
        public DateTime ClientSubmitTime { get { return GetDate("ClientSubmitTime"); } set { SetDate("ClientSubmitTime", value); } }

        /// <summary>The typed item for this message's class; any other class gives the message itself.</summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            string mc = MessageClass ?? string.Empty;
            if (mc.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase)) return new MapiContact(this);
            if (mc.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase)) return new MapiCalendar(this);
            if (mc.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase)) return new MapiTask(this);
            if (mc.StartsWith("IPM.StickyNote", StringComparison.OrdinalIgnoreCase)) return new MapiNote(this);
            if (mc.StartsWith("IPM.Activity", StringComparison.OrdinalIgnoreCase)) return new MapiJournal(this);
            return this;
        }

        internal string Get(string name)
        {
            string v;
            return Props.TryGetValue(name, out v) ? v : null;
        }

        internal void Set(string name, string value)
        {
            if (value == null) Props.Remove(name);
            else Props[name] = value;
        }

        internal DateTime GetDate(string name)
        {
            string v = Get(name);
            return string.IsNullOrEmpty(v) ? default(DateTime) : DateTime.Parse(v, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        internal void SetDate(string name, DateTime value)
        {
            Set(name, value == default(DateTime) ? null : value.ToString("o", CultureInfo.InvariantCulture));
        }
    }

    /// <summary>A typed item over one stored message: its class and properties go back unchanged when written.</summary>
    public abstract class MapiMessageItemBase : IMapiMessageItem
    {
        internal readonly MapiMessage Message;

        protected MapiMessageItemBase(string messageClass)
        {
            Message = new MapiMessage { MessageClass = messageClass };
        }

        internal MapiMessageItemBase(MapiMessage message)
        {
            Message = message;
        }
    }

    /// <summary>
    /// This stub's contact has no fields of its own and only wraps the stored message, unlike
    /// Aspose.Email, whose MapiContact exposes name, telephone, address and other contact groups.
    /// </summary>
    public class MapiContact : MapiMessageItemBase
    {
        public MapiContact() : base("IPM.Contact") { }
        internal MapiContact(MapiMessage m) : base(m) { }
    }

    /// <summary>
    /// This stub's calendar offers only start and end dates, read from and written to the wrapped
    /// message's string properties, unlike Aspose.Email, whose MapiCalendar also exposes location,
    /// attendees and recurrence.
    /// </summary>
    public class MapiCalendar : MapiMessageItemBase
    {
        public MapiCalendar() : base("IPM.Appointment") { }
        internal MapiCalendar(MapiMessage m) : base(m) { }
        public DateTime StartDate { get { return Message.GetDate("StartDate"); } set { Message.SetDate("StartDate", value); } }
        public DateTime EndDate { get { return Message.GetDate("EndDate"); } set { Message.SetDate("EndDate", value); } }
    }

    public class MapiTask : MapiMessageItemBase
    {
        public MapiTask() : base("IPM.Task") { }
        internal MapiTask(MapiMessage m) : base(m) { }
        public DateTime StartDate { get { return Message.GetDate("StartDate"); } set { Message.SetDate("StartDate", value); } }
        public DateTime DueDate { get { return Message.GetDate("DueDate"); } set { Message.SetDate("DueDate", value); } }
    }

    public class MapiNote : MapiMessageItemBase
    {
        public MapiNote() : base("IPM.StickyNote") { }
        internal MapiNote(MapiMessage m) : base(m) { }
        public DateTime CreationDate { get { return Message.GetDate("CreationDate"); } set { Message.SetDate("CreationDate", value); } }
    }

    public class MapiJournal : MapiMessageItemBase
    {
        public MapiJournal() : base("IPM.Activity") { }
        internal MapiJournal(MapiMessage m) : base(m) { }
        public DateTime StartTime { get { return Message.GetDate("StartTime"); } set { Message.SetDate("StartTime", value); } }
    }
}
