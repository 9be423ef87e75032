/*
 * Shows the pre-split validation result and decides whether the split may start. No issues pass at
 * once. Any error blocks the split behind an OK-only dialog that lists errors and then warnings,
 * while warnings alone ask Yes or No. The preflight snapshot is captured only on the paths that
 * return true.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SplitTool.Engine;

namespace SplitTool
{
    internal static class PreSplitValidationUi
    {
        public static bool Prompt(Form owner, IList<ValidationIssue> issues)
        {
            if (issues == null || issues.Count == 0)
            {
                SplitValidationSnapshot.CaptureSuccessfulPreflight(issues);
                return true;
            }

            // Errors take precedence: warnings are shown alongside but cannot be overridden, and
            // no snapshot is taken.
            if (PreSplitValidator.HasErrors(issues))
            {
                var sb = new StringBuilder();
                sb.AppendLine("Split cannot proceed:");
                sb.AppendLine();
                AppendGrouped(sb, issues, ValidationSeverity.Error, "Errors:");
                if (PreSplitValidator.HasWarnings(issues))
                {
                    sb.AppendLine();
                    AppendGrouped(sb, issues, ValidationSeverity.Warning, "Warnings:");
                }

                // TrimEnd drops the trailing line break left by the last AppendLine.
                MessageBox.Show(owner, sb.ToString().TrimEnd(), "Split validation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            var warn = new StringBuilder();
            warn.AppendLine("Please review the following:");
            warn.AppendLine();
            AppendGrouped(warn, issues, ValidationSeverity.Warning, "Warnings:");
            warn.AppendLine();
            warn.AppendLine("Continue anyway?");

            DialogResult r = MessageBox.Show(
                owner,
                warn.ToString().TrimEnd(),
                "Split validation",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            // Answering No returns false without capturing the snapshot.
            if (r == DialogResult.Yes)
            {
                SplitValidationSnapshot.CaptureSuccessfulPreflight(issues);
                return true;
            }

            return false;
        }

        private static void AppendGrouped(
            StringBuilder sb,
            IList<ValidationIssue> issues,
            ValidationSeverity severity,
            string header)
        {
            sb.AppendLine(header);
            // Walks the whole list once per severity, skipping nulls and other severities, so
            // issue order is kept within each group; a blank suggestion adds no arrow line.
            for (int i = 0; i < issues.Count; i++)
            {
                ValidationIssue x = issues[i];
                if (x == null || x.Severity != severity)
                {
                    continue;
                }

                sb.AppendLine("• " + (x.Message ?? string.Empty));
                if (!string.IsNullOrWhiteSpace(x.Suggestion))
                {
                    sb.AppendLine("  → " + x.Suggestion.Trim());
                }
            }
        }
    }
}
