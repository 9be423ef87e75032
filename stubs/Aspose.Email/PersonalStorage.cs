// Stand-in for the Aspose.Email library (not served here; it needs a paid licence key).
// It does NOT read or write the Outlook PST format: a "store" is one plain XML file that a
// person can write by hand (see README and Sample.pst beside this file). Every change is
// written through to the file at once, so its length on disk grows with what is put in it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    /// <summary>
    /// Only five kinds exist in this stub. The library's StandardIpmFolder also has Inbox,
    /// SentItems, DeletedItems and other folders, so code that names those will not compile against
    /// this stub.
    /// </summary>
    public enum StandardIpmFolder
    {
        Contacts,
        Appointments,
        Tasks,
        Notes,
        Journal
    }

    public class StorageProcessedEventArgs : EventArgs
    {
        public string FileName { get; set; }
    }

    public class ItemMovedEventArgs : EventArgs
    {
        public FolderInfo DestinationFolder { get; set; }
    }

    public class MessageInfo
    {
        public byte[] EntryId { get; internal set; }
        public string MessageClass { get; internal set; }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }

    public class FolderInfoCollection : List<FolderInfo>
    {
    }

    public sealed class PersonalStorage : IDisposable
    {
        private const string RootName = "Top of Personal Folders";

        /// <summary>Stores open in this process, by full path, so two handles on one file see one content.</summary>
        private static readonly Dictionary<string, XDocument> Open = new Dictionary<string, XDocument>(StringComparer.Ordinal);
        private static readonly Dictionary<string, int> Handles = new Dictionary<string, int>(StringComparer.Ordinal);

        private readonly string _path;
        internal readonly XDocument Doc;
        private bool _disposed;

        private PersonalStorage(string path, XDocument doc)
        {
            _path = path;
            Doc = doc;
        }

        public FolderInfo RootFolder
        {
            get { return new FolderInfo(this, Doc.Root.Element("folder")); }
        }

        public static PersonalStorage FromFile(string path)
        {
            string full = Path.GetFullPath(path);
            if (!File.Exists(full)) throw new FileNotFoundException("Mailbox file not found.", full);
            lock (Open)
            {
                XDocument doc;
                if (!Open.TryGetValue(full, out doc))
                {
                    try { doc = XDocument.Load(full); }
                    catch (Exception ex) { throw new InvalidDataException("Not a mailbox file of this stand-in: " + full, ex); }
                    if (doc.Root == null || doc.Root.Name != "mailbox" || doc.Root.Element("folder") == null)
                        throw new InvalidDataException("Not a mailbox file of this stand-in: " + full);
                    // An item without an id gets a fresh one on every load, and it is saved only
                    // with the next change. So unlike the library's stored entry ids, the ids of
                    // an untouched file can differ between runs.
                    foreach (XElement item in doc.Descendants("item"))
                        if (item.Attribute("id") == null) item.SetAttributeValue("id", Guid.NewGuid().ToString("N"));
                    Open[full] = doc;
                }
                Handles[full] = (Handles.ContainsKey(full) ? Handles[full] : 0) + 1;
                return new PersonalStorage(full, doc);
            }
        }

        /// <summary>
        /// The version argument is ignored here, and the file is always this XML layout. The
        /// library uses the version to choose the PST format it writes.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            string full = Path.GetFullPath(path);
            var doc = new XDocument(new XElement("mailbox",
                new XElement("folder", new XAttribute("name", RootName), new XAttribute("class", ""))));
            var pst = new PersonalStorage(full, doc);
            lock (Open) { Open[full] = doc; Handles[full] = (Handles.ContainsKey(full) ? Handles[full] : 0) + 1; }
            pst.Save();
            return pst;
        }

        public MapiMessage ExtractMessage(MessageInfo info)
        {
            string id = Encoding.ASCII.GetString(info.EntryId);
            XElement item = Doc.Descendants("item").FirstOrDefault(e => (string)e.Attribute("id") == id);
            if (item == null) throw new ArgumentException("No item with this entry id.");
            return ReadItem(item);
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder kind)
        {
            FolderInfo existing = RootFolder.GetSubFolder(name);
            return existing ?? RootFolder.AddFolder(name, ContainerClassOf(kind));
        }

        /// <summary>Backslash path from the root; with createHierarchy the missing levels are made too.</summary>
        public FolderInfo CreatePredefinedFolder(string path, StandardIpmFolder kind, bool createHierarchy)
        {
            string[] parts = path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            FolderInfo cur = RootFolder;
            for (int i = 0; i < parts.Length; i++)
            {
                bool leaf = i == parts.Length - 1;
                FolderInfo next = cur.GetSubFolder(parts[i]);
                if (next == null)
                {
                    if (!leaf && !createHierarchy) throw new InvalidOperationException("Parent folder missing: " + parts[i]);
                    next = cur.AddFolder(parts[i], leaf ? ContainerClassOf(kind) : "IPF.Note");
                }
                cur = next;
            }
            return cur;
        }

        private static string ContainerClassOf(StandardIpmFolder kind)
        {
            switch (kind)
            {
                case StandardIpmFolder.Contacts: return "IPF.Contact";
                case StandardIpmFolder.Appointments: return "IPF.Appointment";
                case StandardIpmFolder.Tasks: return "IPF.Task";
                case StandardIpmFolder.Notes: return "IPF.Notes";
                default: return "IPF.Journal";
            }
        }

        internal void Save()
        {
            lock (Open) { Doc.Save(_path); }
        }

        public void Dispose()
        {
            lock (Open)
            {
                if (_disposed || !Handles.ContainsKey(_path)) return;
                _disposed = true;
                if (--Handles[_path] > 0) return;
                Handles.Remove(_path);
                Open.Remove(_path);
            }
        }

        internal static XElement WriteItem(MapiMessage m)
        {
            var item = new XElement("item",
                new XAttribute("class", m.MessageClass ?? "IPM.Note"),
                new XAttribute("id", Guid.NewGuid().ToString("N")));
            foreach (KeyValuePair<string, string> p in m.Props)
                item.Add(new XElement("prop", new XAttribute("name", p.Key), p.Value));
            foreach (MapiRecipient r in m.Recipients)
                item.Add(new XElement("recipient", new XAttribute("email", r.EmailAddress ?? ""), new XAttribute("org", r.OrganizationEmailAddress ?? "")));
            if (m.Categories != null)
                foreach (string c in m.Categories) item.Add(new XElement("category", c));
            foreach (MapiAttachment a in m.Attachments)
                item.Add(new XElement("attachment",
                    new XAttribute("name", a.FileName ?? ""), new XAttribute("longname", a.LongFileName ?? ""),
                    new XAttribute("ext", a.Extension ?? ""), new XAttribute("mime", a.MimeTag ?? ""),
                    Convert.ToBase64String(a.BinaryData ?? new byte[0])));
            return item;
        }

        /// <summary>An attachment is base64 text, or fill="N" for N zero bytes (so a hand-written file can hold large ones).</summary>
        internal static MapiMessage ReadItem(XElement item)
        {
            var m = new MapiMessage { MessageClass = (string)item.Attribute("class") ?? "IPM.Note" };
            foreach (XElement p in item.Elements("prop")) m.Props[(string)p.Attribute("name")] = p.Value;
            foreach (XElement r in item.Elements("recipient"))
                m.Recipients.Add(new MapiRecipient { EmailAddress = (string)r.Attribute("email"), OrganizationEmailAddress = (string)r.Attribute("org") });
            var cats = item.Elements("category").Select(c => c.Value).ToArray();
            if (cats.Length > 0) m.Categories = cats;
            foreach (XElement a in item.Elements("attachment"))
            {
                XAttribute fill = a.Attribute("fill");
                m.Attachments.Add(new MapiAttachment
                {
                    FileName = (string)a.Attribute("name"),
                    LongFileName = (string)a.Attribute("longname"),
                    Extension = (string)a.Attribute("ext"),
                    MimeTag = (string)a.Attribute("mime"),
                    BinaryData = fill != null ? new byte[(int)fill] : Convert.FromBase64String(a.Value.Trim())
                });
            }
            return m;
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage _store;
        private readonly XElement _el;

        internal FolderInfo(PersonalStorage store, XElement el)
        {
            _store = store;
            _el = el;
        }

        public string DisplayName { get { return (string)_el.Attribute("name"); } }
        public string ContainerClass { get { return (string)_el.Attribute("class") ?? string.Empty; } }
        public int ContentCount { get { return _el.Elements("item").Count(); } }
        public bool HasSubFolders { get { return _el.Elements("folder").Any(); } }

        public FolderInfoCollection GetSubFolders()
        {
            var list = new FolderInfoCollection();
            foreach (XElement f in _el.Elements("folder")) list.Add(new FolderInfo(_store, f));
            return list;
        }

        /// <summary>Null when no subfolder has this name (names compare ignoring case).</summary>
        public FolderInfo GetSubFolder(string name)
        {
            XElement f = _el.Elements("folder").FirstOrDefault(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
            return f == null ? null : new FolderInfo(_store, f);
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddFolder(name, "IPF.Note");
        }

        internal FolderInfo AddFolder(string name, string containerClass)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Folder name is required.");
            if (GetSubFolder(name) != null) throw new InvalidOperationException("A folder named '" + name + "' already exists.");
            var f = new XElement("folder", new XAttribute("name", name), new XAttribute("class", containerClass));
            _el.Add(f);
            _store.Save();
            return new FolderInfo(_store, f);
        }

        public MessageInfoCollection GetContents()
        {
            return GetContents(0, int.MaxValue);
        }

        /// <summary>A page from a 0-based start; short or empty at the end.</summary>
        public MessageInfoCollection GetContents(int start, int count)
        {
            var list = new MessageInfoCollection();
            foreach (XElement i in _el.Elements("item").Skip(Math.Max(0, start)).Take(count))
                list.Add(new MessageInfo { EntryId = Encoding.ASCII.GetBytes((string)i.Attribute("id")), MessageClass = (string)i.Attribute("class") ?? "IPM.Note" });
            return list;
        }

        public void AddMessage(MapiMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            _el.Add(PersonalStorage.WriteItem(message));
            _store.Save();
        }

        public void AddMapiMessageItem(IMapiMessageItem item)
        {
            MapiMessageItemBase typed = item as MapiMessageItemBase;
            MapiMessage message = typed != null ? typed.Message : item as MapiMessage;
            AddMessage(message);
        }

        /// <summary>Root name, then each level: "Top of Personal Folders\Inbox\Sub".</summary>
        public string RetrieveFullPath()
        {
            return string.Join("\\", _el.AncestorsAndSelf("folder").Reverse().Select(f => (string)f.Attribute("name")));
        }
    }
}
