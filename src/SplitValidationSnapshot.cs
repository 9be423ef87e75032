/*
 * Holds the error and warning counts from the last list passed to CaptureSuccessfulPreflight, so
 * that dialogs can read them later. Reset clears the counts and sets HasData to false.
 */
using System.Collections.Generic;
using SplitTool.Engine;

namespace SplitTool
{
    /// <summary>Last successful preflight validation summary for dialogs (errors vs warnings).</summary>
    public static class SplitValidationSnapshot
    {
        public static bool HasData { get; private set; }

        public static int ErrorCount { get; private set; }

        public static int WarningCount { get; private set; }

        public static void Reset()
        {
            HasData = false;
            ErrorCount = 0;
            WarningCount = 0;
        }

        /// <summary>
        /// A null list still sets HasData with zero counts. Null entries are skipped, and any
        /// severity other than Error counts as a warning; for example, [Error, Warning, null] gives
        /// 1 error and 1 warning.
        /// </summary>
        public static void CaptureSuccessfulPreflight(IList<ValidationIssue> issues)
        {
            int err = 0;
            int warn = 0;
            if (issues != null)
            {
                for (int i = 0; i < issues.Count; i++)
                {
                    if (issues[i] == null) continue;
                    if (issues[i].Severity == ValidationSeverity.Error) err++;
                    else warn++;
                }
            }
            ErrorCount = err;
            WarningCount = warn;
            HasData = true;
        }
    }
}
