/*
 * Holds one validation finding as settable severity, message, code and suggestion properties.
 */
namespace SplitTool.Engine
{
    public sealed class ValidationIssue
    {
        public ValidationSeverity Severity { get; set; }
        public string Message { get; set; }
        public string Code { get; set; }
        public string Suggestion { get; set; }
    }
}
