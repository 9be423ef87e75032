/*
 * Two severity levels, error and warning, for classifying validation findings.
 */
namespace SplitTool.Engine
{
    public enum ValidationSeverity
    {
        Error = 0,
        Warning = 1
    }
}
