/*
 * Turns an arbitrary string into a single file or folder name segment. Control characters and the
 * platform's invalid file-name characters become underscores, and trailing spaces and dots are
 * dropped. The result is then cut to a maximum length, and the fallback is used whenever a stage
 * leaves nothing.
 */
using System;
using System.IO;

namespace SplitTool.Engine
{
    internal static class BucketNameHelper
    {
        /// <summary>Folder segment safe for Aspose folder names (no reserved path chars).</summary>
        public static string NormalizeBucketName(string raw, string fallback, int maxLength)
        {
            string s = raw ?? string.Empty;
            if (s.Length == 0)
            {
                s = fallback ?? "bucket";
            }

            char[] invalid = Path.GetInvalidFileNameChars();
            var sb = new System.Text.StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // Example: "A/B." becomes "A_B." here and "A_B" after the trim below.
                if (c < ' ' || Contains(invalid, c))
                {
                    sb.Append('_');
                }
                else
                {
                    sb.Append(c);
                }
            }

            string t = sb.ToString().TrimEnd(' ', '.');
            if (string.IsNullOrEmpty(t))
            {
                t = fallback ?? "bucket";
            }

            // A maxLength of zero or less disables the cut; trimming again keeps the cut from
            // ending in a space or dot.
            if (maxLength > 0 && t.Length > maxLength)
            {
                t = t.Substring(0, maxLength).TrimEnd(' ', '.');
                if (string.IsNullOrEmpty(t))
                {
                    t = fallback ?? "bucket";
                }
            }

            return t;
        }

        private static bool Contains(char[] arr, char value)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == value)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
