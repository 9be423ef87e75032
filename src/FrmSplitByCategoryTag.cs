/*
 * Settings form for the category split. On Load it copies the shared StaticClass values into its
 * controls. The source radios enable or disable the custom-tag box. On Start it validates the
 * input and writes the controls back to StaticClass and Program.outputDirectory. It then calls
 * StrategySplitRunner.Run, whose strategy reads those same statics, so PushToStatic must come
 * first.
 */
using SplitTool.Engine;
using System;
using System.Windows.Forms;

namespace SplitTool
{
    public partial class FrmSplitByCategoryTag : Form
    {
        public FrmSplitByCategoryTag()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so it replaces the Text set by the designer.
            Program.ApplyEditionToFormTitle(this, "Split PST - By Category / Tag");
        }

        /// <summary>
        /// Null settings fall back to the same defaults the strategy uses. An unknown stored value
        /// unchecks both radios in a group, and PushToStatic then writes the default for that
        /// group.
        /// </summary>
        private void FrmSplitByCategoryTag_Load(object sender, EventArgs e)
        {
            string src = StaticClass.CategorySource ?? "OutlookCategories";
            this.rdOutlookCategories.Checked = src == "OutlookCategories";
            this.rdCustomTags.Checked = src == "CustomTags";
            this.txtCustomTags.Text = StaticClass.CategoryCustomTagsList ?? string.Empty;

            string mode = StaticClass.CategoryMultiMatchMode ?? "DuplicateEach";
            this.rdDuplicateEach.Checked = mode == "DuplicateEach";
            this.rdFirstMatchOnly.Checked = mode == "FirstMatchOnly";

            this.chkUncategorized.Checked = StaticClass.CategoryUncategorizedPst;
            this.txtOutput.Text = Program.outputDirectory;
            // Called directly because setting Checked to its current value raises no
            // CheckedChanged, which would leave the box in its designer state.
            this.UpdateSourceUi();
        }

        /// <summary>
        /// When disabled, the custom-tag text is kept and is still saved by PushToStatic.
        /// </summary>
        private void UpdateSourceUi()
        {
            bool custom = this.rdCustomTags.Checked;
            this.txtCustomTags.Enabled = custom;
            this.lblCustomLines.Enabled = custom;
        }

        private void Source_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSourceUi();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // Any error from the dialog is swallowed, and the output path stays unchanged.
                if (this.folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                    this.txtOutput.Text = this.folderBrowserDialog1.SelectedPath;
            }
            catch { }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stores the tag text raw; ParseCustomTags in the strategy does the splitting. The trimmed
        /// path goes to both TargetLocation and Program.outputDirectory.
        /// </summary>
        private void PushToStatic()
        {
            StaticClass.CategorySource = this.rdCustomTags.Checked ? "CustomTags" : "OutlookCategories";
            StaticClass.CategoryCustomTagsList = this.txtCustomTags.Text ?? string.Empty;
            StaticClass.CategoryMultiMatchMode = this.rdFirstMatchOnly.Checked ? "FirstMatchOnly" : "DuplicateEach";
            StaticClass.CategoryUncategorizedPst = this.chkUncategorized.Checked;
            StaticClass.TargetLocation = this.txtOutput.Text.Trim();
            Program.outputDirectory = this.txtOutput.Text.Trim();
        }

        private void btnStartSplit_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(this.txtOutput.Text))
                {
                    MessageBox.Show(this, "Please choose an output folder.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only blank text is rejected. Text made only of separators, such as ",;", passes
                // and gives an empty tag set, so every message goes to uncategorized.
                if (this.rdCustomTags.Checked && string.IsNullOrWhiteSpace(this.txtCustomTags.Text))
                {
                    MessageBox.Show(this, "Enter at least one custom tag (one per line), or choose Outlook categories.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                PushToStatic();
                // The form closes only when Run returns true; otherwise it stays open with the
                // settings already saved.
                if (StrategySplitRunner.Run(this))
                    this.Close();
            }
            catch (Exception ex)
            {
                // Any exception from validation, saving or Run is logged, the session is completed
                // as failed with its message, and the message is shown.
                SessionLog.Error("Category/tag start failed.", ex, "CategoryTag");
                SessionLog.CompleteSession(false, 0L, 0L, 1L, ex.Message);
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
