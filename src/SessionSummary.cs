/*
 * Records the outcome of a run as settable flags, counts and an error text. The nullable counts
 * and trial figures let a caller leave a value unset, which stays distinct from zero.
 */
namespace SplitTool
{
    public sealed class SessionSummary
    {
        public bool Success { get; set; }
        public long Processed { get; set; }
        public long Failed { get; set; }
        public long Skipped { get; set; }
        public string ErrorSummary { get; set; }
        public long? ItemsSeen { get; set; }
        public long? ItemsExported { get; set; }
        public long? FoldersProcessed { get; set; }
        public int? TrialExportCap { get; set; }
        public int? TrialDeferredDueToCap { get; set; }
        public int? TrialItemsExported { get; set; }
    }
}
