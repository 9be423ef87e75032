/*
 * Writes MAPI items into PST files in one output directory, one file per normalized bucket key.
 * AddMessageItem gets or creates the bucket's open PST through GetOrCreateHandle, then picks a
 * target folder and adds the item. Mail mirrors its source folder path under the root, and each
 * other item type goes to one fixed root folder for that type. At most ten PSTs stay open: the
 * least recently used one is disposed to make room, and Dispose closes the rest. Each handle
 * caches resolved folders so repeated items skip the folder lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
    /// <summary>
    /// One PST per logical bucket, LRU cap (<see cref="MaxOpenPsts"/>) with Dispose when evicted/closed.
    /// </summary>
    public sealed class PstBucketWriter : IDisposable
    {
        /// <summary>
        /// Reaching this count on a new bucket evicts the least recently used PST; it also caps the
        /// path-shortening retries in GetOrCreateHandle.
        /// </summary>
        private const int MaxOpenPsts = 10;

        /// <summary>
        /// Windows historically limits full paths to ~260 characters, so the
        /// leaf filename is shortened when the resulting absolute path would
        /// exceed this budget. Keep a comfortable margin under 255.
        /// </summary>
        private const int MaxFullOutputPathLength = 240;

        private readonly string _outputDirectory;
        /// <summary>
        /// Open PSTs by bucket key, compared ignoring case; _lru holds the same keys, oldest first,
        /// and the two are added to and removed from together.
        /// </summary>
        private readonly Dictionary<string, PstHandle> _open = new Dictionary<string, PstHandle>(
            StringComparer.OrdinalIgnoreCase);
        private readonly LinkedList<string> _lru = new LinkedList<string>();

        public PstBucketWriter(string outputDirectory)
        {
            if (string.IsNullOrWhiteSpace(outputDirectory))
            {
                throw new ArgumentException("Output directory is required.", "outputDirectory");
            }

            // Trailing separators are trimmed here; Path.Combine in BuildOutputPstPath supplies
            // the separator.
            _outputDirectory = outputDirectory.TrimEnd(
                Path.DirectorySeparatorChar,
                Path.AltDirectorySeparatorChar);
            if (!Directory.Exists(_outputDirectory))
            {
                Directory.CreateDirectory(_outputDirectory);
            }
        }

        /// <summary>
        /// Adds a message or non-mail MAPI item (Contact, Calendar, Task, Note, Journal) into the PST
        /// for <paramref name="bucketKey"/> (one PST per bucket, up to 10 buckets open at once).
        /// </summary>
        public void AddMessageItem(string bucketKey, string folderPath, object item)
        {
            if (string.IsNullOrEmpty(bucketKey) || item == null)
            {
                return;
            }

            // Normalizing before lookup means raw keys that map to the same name, such as "A/B"
            // and "a_b", share one PST.
            bucketKey = BucketNameHelper.NormalizeBucketName(bucketKey, "bucket", 80);

            PstHandle handle = GetOrCreateHandle(bucketKey);

            // Date-range splits may flatten the source folder hierarchy.
            string effectiveFolder = folderPath;
            // With flattening on, the empty folder path makes NormalizeFolderPath choose "Inbox",
            // so all mail in the bucket lands in one Inbox folder; non-mail items still go to
            // their typed folders.
            if (string.Equals(StaticClass.SplitType, "DateRange", StringComparison.OrdinalIgnoreCase)
                && StaticClass.DateRangeFlattenFolders)
            {
                effectiveFolder = string.Empty;
            }

            FolderInfo target = GetTargetFolderForItem(handle, effectiveFolder, item);

            try
            {
                // Non-mail types go through the IMapiMessageItem overload; an item matching none
                // of these types is not written.
                if (item is MapiContact)
                {
                    target.AddMapiMessageItem(item as IMapiMessageItem);
                }
                else if (item is MapiCalendar)
                {
                    target.AddMapiMessageItem(item as IMapiMessageItem);
                }
                else if (item is MapiTask)
                {
                    target.AddMapiMessageItem(item as IMapiMessageItem);
                }
                else if (item is MapiNote)
                {
                    target.AddMapiMessageItem(item as IMapiMessageItem);
                }
                else if (item is MapiJournal)
                {
                    target.AddMapiMessageItem(item as IMapiMessageItem);
                }
                else if (item is MapiMessage)
                {
                    target.AddMessage(item as MapiMessage);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with its exception type and bucket, then rethrown with its
                // original stack trace.
                var extra = new Dictionary<string, string>
                {
                    { "exceptionType", ex.GetType().Name },
                    { "bucket", bucketKey ?? string.Empty }
                };
                SessionLog.Error("PST write failed", ex, "Write", extra);
                throw;
            }
        }

        /// <summary>
        /// Mail: mirror the MSG folder path under PST Root. Contact / calendar / task / note / journal:
        /// single standard folder under Root so Outlook can show them.
        /// </summary>
        private FolderInfo GetTargetFolderForItem(PstHandle handle, string folderPath, object item)
        {
            if (item is MapiMessage)
            {
                return GetOrCreateMirrorPathUnderRoot(handle, folderPath);
            }

            return GetOrCreateTypedRootFolder(handle, item);
        }

        /// <summary>
        /// Creates (if needed) the same path segments as <paramref name="folderPath"/> directly under
        /// <see cref="PersonalStorage.RootFolder"/> — no extra top-level folder name.
        /// </summary>
        private FolderInfo GetOrCreateMirrorPathUnderRoot(PstHandle handle, string folderPath)
        {
            string normalized = NormalizeFolderPath(folderPath);
            // The "msg|" prefix keeps mail paths apart from the "root|" typed-folder keys in the
            // shared cache; the cache ignores case, so "Inbox\Sub" and "inbox\sub" reuse one
            // folder.
            string cacheKey = "msg|" + normalized;
            FolderInfo cached;
            if (handle.FolderCache.TryGetValue(cacheKey, out cached) && cached != null)
            {
                return cached;
            }

            FolderInfo current = handle.Pst.RootFolder;
            // Example: "/Archive/Old/" normalizes to "Archive\Old" and yields Archive, then Old
            // beneath it, under the root, each created only if absent.
            var segments = normalized.Split(
                new[] { '\\' },
                StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < segments.Length; i++)
            {
                // Each segment is cleaned like a bucket name and cut to 80 characters, so invalid
                // characters are stored as underscores.
                string part = SanitizeFolderName(segments[i]);
                current = GetOrCreateSubfolder(current, part);
            }

            handle.FolderCache[cacheKey] = current;
            return current;
        }

        private FolderInfo GetOrCreateTypedRootFolder(PstHandle handle, object item)
        {
            string cacheKey;
            string displayName;
            if (item is MapiContact)
            {
                cacheKey = "root|Contacts";
                displayName = "Contacts";
            }
            else if (item is MapiCalendar)
            {
                cacheKey = "root|Calendar";
                displayName = "Calendar";
            }
            else if (item is MapiTask)
            {
                cacheKey = "root|Tasks";
                displayName = "Tasks";
            }
            else if (item is MapiNote)
            {
                cacheKey = "root|Notes";
                displayName = "Notes";
            }
            else if (item is MapiJournal)
            {
                cacheKey = "root|Journal";
                displayName = "Journal";
            }
            else
            {
                // Fallback for items of none of the five types.
                cacheKey = "root|Inbox";
                displayName = "Inbox";
            }

            FolderInfo cachedRoot;
            if (handle.FolderCache.TryGetValue(cacheKey, out cachedRoot) && cachedRoot != null)
            {
                return cachedRoot;
            }

            FolderInfo typedRoot = GetOrCreateSubfolder(handle.Pst.RootFolder, displayName);
            handle.FolderCache[cacheKey] = typedRoot;
            return typedRoot;
        }

        /// <summary>Get <paramref name="displayName"/> child of <paramref name="parent"/>, or create it.</summary>
        private static FolderInfo GetOrCreateSubfolder(FolderInfo parent, string displayName)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            FolderInfo existing = null;
            // A lookup that throws is treated the same as not found, so the folder is created
            // instead.
            try
            {
                existing = parent.GetSubFolder(displayName);
            }
            catch
            {
            }

            if (existing != null)
            {
                return existing;
            }

            return parent.AddSubFolder(displayName);
        }

        private PstHandle GetOrCreateHandle(string bucketKey)
        {
            PstHandle handle;
            // A hit moves the key to the newest end of the LRU list.
            if (_open.TryGetValue(bucketKey, out handle))
            {
                TouchLru(bucketKey);
                return handle;
            }

            // Room is made before the new PST is created, so the open count never exceeds
            // MaxOpenPsts.
            EnsureCapacity();

            string safeBase = SanitizeFileName(bucketKey);
            if (string.IsNullOrEmpty(safeBase))
            {
                safeBase = "Bucket";
            }

            // A bucket evicted earlier gets a new file here, because each path carries a fresh
            // random suffix; its earlier items stay in the closed file.
            string filePath = BuildOutputPstPath(safeBase);

            // If the absolute path is too long, retry with a progressively
            // shorter base name (preserving the _<suffix>.pst tail).
            int attempts = 0;
            // Example: a 20-character base shrinks by five per try, to 15, 10, 5 and then 4. It
            // stops once the path fits, the base is four characters, or ten tries pass. Each try
            // also draws a new suffix.
            while (filePath.Length > MaxFullOutputPathLength && safeBase.Length > 4 && attempts < MaxOpenPsts)
            {
                safeBase = safeBase.Substring(0, Math.Max(4, safeBase.Length - 5));
                filePath = BuildOutputPstPath(safeBase);
                attempts++;
            }

            handle = new PstHandle
            {
                BucketKey = bucketKey,
                FilePath = filePath,
                Pst = PersonalStorage.Create(filePath, FileFormatVersion.Unicode),
                FolderCache = new Dictionary<string, FolderInfo>(StringComparer.OrdinalIgnoreCase)
            };
            _open[bucketKey] = handle;
            _lru.AddLast(bucketKey);
            return handle;
        }

        private string BuildOutputPstPath(string safeBase)
        {
            // The name ends in an underscore, or "_trial_" in the trial edition, then six hex
            // characters from a new GUID and ".pst", e.g. "Sales_3fa2c1.pst".
            string suffix = Program.isDemo ? "_trial_" : "_";
            return Path.Combine(
                _outputDirectory,
                safeBase + suffix + Guid.NewGuid().ToString("N").Substring(0, 6) + ".pst");
        }

        private void EnsureCapacity()
        {
            // Evicts from the oldest end until a slot is free; dispose failures are ignored, so
            // the key is dropped either way.
            while (_open.Count >= MaxOpenPsts && _lru.Count > 0)
            {
                string oldest = _lru.First.Value;
                _lru.RemoveFirst();
                PstHandle h;
                if (_open.TryGetValue(oldest, out h))
                {
                    _open.Remove(oldest);
                    try
                    {
                        if (h.Pst != null)
                        {
                            h.Pst.Dispose();
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void TouchLru(string bucketKey)
        {
            // Keys compare ignoring case, as in _open.
            LinkedListNode<string> node = _lru.First;
            // A linear scan over at most ten keys; a key that is not found leaves the order
            // unchanged.
            while (node != null && !string.Equals(node.Value, bucketKey, StringComparison.OrdinalIgnoreCase))
                node = node.Next;
            if (node != null)
            {
                _lru.Remove(node);
                _lru.AddLast(node);
            }
        }

        /// <summary>
        /// Slashes become backslashes, and leading or trailing backslashes and spaces are removed;
        /// an empty or blank result maps to "Inbox".
        /// </summary>
        private static string NormalizeFolderPath(string folderPath)
        {
            if (string.IsNullOrWhiteSpace(folderPath))
            {
                return "Inbox";
            }

            string p = folderPath.Replace('/', '\\').Trim('\\', ' ');
            return string.IsNullOrEmpty(p) ? "Inbox" : p;
        }

        private static string SanitizeFolderName(string name)
        {
            string n = BucketNameHelper.NormalizeBucketName(name, "folder", 80);
            return string.IsNullOrEmpty(n) ? "Folder" : n;
        }

        private static string SanitizeFileName(string name)
        {
            return BucketNameHelper.NormalizeBucketName(name, "out", 80);
        }

        /// <summary>
        /// Closes every open PST, ignoring dispose errors, then empties both collections so a
        /// second call does nothing.
        /// </summary>
        public void Dispose()
        {
            foreach (KeyValuePair<string, PstHandle> kv in _open)
            {
                try
                {
                    if (kv.Value != null && kv.Value.Pst != null)
                    {
                        kv.Value.Pst.Dispose();
                    }
                }
                catch
                {
                }
            }

            _open.Clear();
            _lru.Clear();
        }

        /// <summary>
        /// Per-bucket state: the open PST, its path, and resolved folders keyed by "msg|path" or
        /// "root|Type".
        /// </summary>
        private sealed class PstHandle
        {
            public string BucketKey;
            public string FilePath;
            public PersonalStorage Pst;
            public Dictionary<string, FolderInfo> FolderCache;
        }
    }
}
