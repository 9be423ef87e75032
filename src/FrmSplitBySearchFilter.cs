/*
 * A dialog where the user describes which messages to split out of the source PST and where to
 * write them. The messages can be picked with basic field filters or with a free-text advanced
 * query. On load it copies the shared StaticClass settings and Program.outputDirectory into the
 * controls, and UpdateModeUi swaps the basic and advanced panels as the mode radio buttons change.
 * Start split checks the input for the active mode, writes every setting back through
 * PushToStatic, then calls StrategySplitRunner.Run. Settings are kept as string tags such as
 * "Basic", "Has" or "SinglePstPerFilter", which the load and save code must spell identically.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplitTool
{
    /// <summary>
    /// Build a basic filter or advanced query, choose output, then run the split.
    /// </summary>
    public class FrmSplitBySearchFilter : Form
    {
        private Label lblHint;
        private GroupBox grpMode;
        private RadioButton rdBasicBuilder;
        private RadioButton rdAdvancedQuery;
        /// <summary>
        /// Shares its location and size with grpAdvanced, and UpdateModeUi keeps only one of the
        /// two visible so they never overlap.
        /// </summary>
        private GroupBox grpBasic;
        private Label lblSubject;
        private TextBox txtSubject;
        private Label lblFrom;
        private TextBox txtFrom;
        private Label lblTo;
        private TextBox txtTo;
        private CheckBox chkUseDateRange;
        private DateTimePicker dtpDateFrom;
        private Label lblDateTo;
        private DateTimePicker dtpDateTo;
        private Label lblHasAttachment;
        private RadioButton rdAttachAny;
        private RadioButton rdAttachYes;
        private RadioButton rdAttachNo;
        private GroupBox grpAdvanced;
        private Label lblAdvancedExample;
        private TextBox txtAdvancedQuery;
        /// <summary>
        /// Shown only in basic mode; its choice is still saved as "And" or "Or" whichever mode is
        /// active.
        /// </summary>
        private GroupBox grpLogic;
        private RadioButton rdLogicAnd;
        private RadioButton rdLogicOr;
        private GroupBox grpOutput;
        private Label lblNamingNote;
        private RadioButton rdOutputSingle;
        private RadioButton rdOutputMulti;
        private Label lblOutput;
        private TextBox txtOutput;
        private Button btnBrowse;
        private Button btnBack;
        private Button btnStartSplit;
        private FolderBrowserDialog folderBrowserDialog1;
        private Panel panel1;

        /// <summary>
        /// Disposes the designer container when one was created, then lets Form release the
        /// controls it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both mode radio buttons are wired to QueryMode_CheckedChanged. grpAdvanced starts hidden
        /// to match rdBasicBuilder being checked, so the layout is consistent before Load runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSplitBySearchFilter));
            this.lblHint = new Label();
            this.grpMode = new GroupBox();
            this.rdAdvancedQuery = new RadioButton();
            this.rdBasicBuilder = new RadioButton();
            this.grpBasic = new GroupBox();
            this.rdAttachNo = new RadioButton();
            this.rdAttachYes = new RadioButton();
            this.rdAttachAny = new RadioButton();
            this.lblHasAttachment = new Label();
            this.dtpDateTo = new DateTimePicker();
            this.lblDateTo = new Label();
            this.dtpDateFrom = new DateTimePicker();
            this.chkUseDateRange = new CheckBox();
            this.txtTo = new TextBox();
            this.lblTo = new Label();
            this.txtFrom = new TextBox();
            this.lblFrom = new Label();
            this.txtSubject = new TextBox();
            this.lblSubject = new Label();
            this.grpAdvanced = new GroupBox();
            this.txtAdvancedQuery = new TextBox();
            this.lblAdvancedExample = new Label();
            this.grpLogic = new GroupBox();
            this.rdLogicOr = new RadioButton();
            this.rdLogicAnd = new RadioButton();
            this.grpOutput = new GroupBox();
            this.btnBrowse = new Button();
            this.txtOutput = new TextBox();
            this.lblOutput = new Label();
            this.rdOutputMulti = new RadioButton();
            this.rdOutputSingle = new RadioButton();
            this.lblNamingNote = new Label();
            this.btnBack = new Button();
            this.btnStartSplit = new Button();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.panel1 = new Panel();
            this.grpMode.SuspendLayout();
            this.grpBasic.SuspendLayout();
            this.grpAdvanced.SuspendLayout();
            this.grpLogic.SuspendLayout();
            this.grpOutput.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            this.lblHint.BackColor = Color.Transparent;
            this.lblHint.ForeColor = Color.DarkGreen;
            this.lblHint.Location = new Point(12, 9);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new Size(548, 28);
            this.lblHint.TabIndex = 0;
            this.lblHint.Text = "Source PST is chosen on the main screen. Build a filter or advanced query here.";

            this.grpMode.BackColor = Color.Transparent;
            this.grpMode.Controls.Add(this.rdAdvancedQuery);
            this.grpMode.Controls.Add(this.rdBasicBuilder);
            this.grpMode.Location = new Point(12, 40);
            this.grpMode.Name = "grpMode";
            this.grpMode.Size = new Size(548, 52);
            this.grpMode.TabIndex = 1;
            this.grpMode.TabStop = false;
            this.grpMode.Text = "Query builder";

            this.rdAdvancedQuery.AutoSize = true;
            this.rdAdvancedQuery.Location = new Point(200, 22);
            this.rdAdvancedQuery.Name = "rdAdvancedQuery";
            this.rdAdvancedQuery.Size = new Size(132, 17);
            this.rdAdvancedQuery.TabIndex = 1;
            this.rdAdvancedQuery.Text = "Advanced query mode";
            this.rdAdvancedQuery.UseVisualStyleBackColor = true;
            this.rdAdvancedQuery.CheckedChanged += new EventHandler(this.QueryMode_CheckedChanged);

            this.rdBasicBuilder.AutoSize = true;
            this.rdBasicBuilder.Checked = true;
            this.rdBasicBuilder.Location = new Point(16, 22);
            this.rdBasicBuilder.Name = "rdBasicBuilder";
            this.rdBasicBuilder.Size = new Size(78, 17);
            this.rdBasicBuilder.TabIndex = 0;
            this.rdBasicBuilder.TabStop = true;
            this.rdBasicBuilder.Text = "Basic filters";
            this.rdBasicBuilder.UseVisualStyleBackColor = true;
            this.rdBasicBuilder.CheckedChanged += new EventHandler(this.QueryMode_CheckedChanged);

            this.grpBasic.Controls.Add(this.rdAttachNo);
            this.grpBasic.Controls.Add(this.rdAttachYes);
            this.grpBasic.Controls.Add(this.rdAttachAny);
            this.grpBasic.Controls.Add(this.lblHasAttachment);
            this.grpBasic.Controls.Add(this.dtpDateTo);
            this.grpBasic.Controls.Add(this.lblDateTo);
            this.grpBasic.Controls.Add(this.dtpDateFrom);
            this.grpBasic.Controls.Add(this.chkUseDateRange);
            this.grpBasic.Controls.Add(this.txtTo);
            this.grpBasic.Controls.Add(this.lblTo);
            this.grpBasic.Controls.Add(this.txtFrom);
            this.grpBasic.Controls.Add(this.lblFrom);
            this.grpBasic.Controls.Add(this.txtSubject);
            this.grpBasic.Controls.Add(this.lblSubject);
            this.grpBasic.Location = new Point(12, 98);
            this.grpBasic.Name = "grpBasic";
            this.grpBasic.Size = new Size(548, 212);
            this.grpBasic.TabIndex = 2;
            this.grpBasic.TabStop = false;
            this.grpBasic.Text = "Basic filters";

            this.rdAttachNo.AutoSize = true;
            this.rdAttachNo.Location = new Point(250, 146);
            this.rdAttachNo.Name = "rdAttachNo";
            this.rdAttachNo.Size = new Size(39, 17);
            this.rdAttachNo.TabIndex = 13;
            this.rdAttachNo.Text = "No";
            this.rdAttachNo.UseVisualStyleBackColor = true;
            this.rdAttachYes.AutoSize = true;
            this.rdAttachYes.Location = new Point(190, 146);
            this.rdAttachYes.Name = "rdAttachYes";
            this.rdAttachYes.Size = new Size(43, 17);
            this.rdAttachYes.TabIndex = 12;
            this.rdAttachYes.Text = "Yes";
            this.rdAttachYes.UseVisualStyleBackColor = true;
            this.rdAttachAny.AutoSize = true;
            this.rdAttachAny.Checked = true;
            this.rdAttachAny.Location = new Point(130, 146);
            this.rdAttachAny.Name = "rdAttachAny";
            this.rdAttachAny.Size = new Size(43, 17);
            this.rdAttachAny.TabIndex = 11;
            this.rdAttachAny.TabStop = true;
            this.rdAttachAny.Text = "Any";
            this.rdAttachAny.UseVisualStyleBackColor = true;
            this.lblHasAttachment.AutoSize = true;
            this.lblHasAttachment.Location = new Point(14, 148);
            this.lblHasAttachment.Name = "lblHasAttachment";
            this.lblHasAttachment.Size = new Size(85, 13);
            this.lblHasAttachment.TabIndex = 10;
            this.lblHasAttachment.Text = "Has attachment:";
            this.dtpDateTo.Format = DateTimePickerFormat.Short;
            this.dtpDateTo.Location = new Point(286, 110);
            this.dtpDateTo.Name = "dtpDateTo";
            this.dtpDateTo.Size = new Size(110, 20);
            this.dtpDateTo.TabIndex = 9;
            this.lblDateTo.AutoSize = true;
            this.lblDateTo.Location = new Point(252, 114);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Size = new Size(19, 13);
            this.lblDateTo.TabIndex = 8;
            this.lblDateTo.Text = "to:";
            this.dtpDateFrom.Format = DateTimePickerFormat.Short;
            this.dtpDateFrom.Location = new Point(130, 110);
            this.dtpDateFrom.Name = "dtpDateFrom";
            this.dtpDateFrom.Size = new Size(110, 20);
            this.dtpDateFrom.TabIndex = 7;
            this.chkUseDateRange.AutoSize = true;
            this.chkUseDateRange.Location = new Point(16, 112);
            this.chkUseDateRange.Name = "chkUseDateRange";
            this.chkUseDateRange.Size = new Size(82, 17);
            this.chkUseDateRange.TabIndex = 6;
            this.chkUseDateRange.Text = "Date range:";
            this.chkUseDateRange.UseVisualStyleBackColor = true;
            this.txtTo.Location = new Point(130, 80);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new Size(400, 20);
            this.txtTo.TabIndex = 5;
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new Point(14, 84);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new Size(23, 13);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = "To:";
            this.txtFrom.Location = new Point(130, 52);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new Size(400, 20);
            this.txtFrom.TabIndex = 3;
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new Point(14, 56);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new Size(33, 13);
            this.lblFrom.TabIndex = 2;
            this.lblFrom.Text = "From:";
            this.txtSubject.Location = new Point(130, 24);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new Size(400, 20);
            this.txtSubject.TabIndex = 1;
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new Point(14, 28);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new Size(89, 13);
            this.lblSubject.TabIndex = 0;
            this.lblSubject.Text = "Subject contains:";

            this.grpAdvanced.BackColor = Color.Transparent;
            this.grpAdvanced.Controls.Add(this.txtAdvancedQuery);
            this.grpAdvanced.Controls.Add(this.lblAdvancedExample);
            this.grpAdvanced.Location = new Point(12, 98);
            this.grpAdvanced.Name = "grpAdvanced";
            this.grpAdvanced.Size = new Size(548, 212);
            this.grpAdvanced.TabIndex = 3;
            this.grpAdvanced.TabStop = false;
            this.grpAdvanced.Text = "Advanced query mode";
            this.grpAdvanced.Visible = false;
            this.txtAdvancedQuery.AcceptsReturn = true;
            this.txtAdvancedQuery.Location = new Point(16, 64);
            this.txtAdvancedQuery.Multiline = true;
            this.txtAdvancedQuery.Name = "txtAdvancedQuery";
            this.txtAdvancedQuery.ScrollBars = ScrollBars.Vertical;
            this.txtAdvancedQuery.Size = new Size(514, 130);
            this.txtAdvancedQuery.TabIndex = 1;
            this.lblAdvancedExample.ForeColor = SystemColors.GrayText;
            this.lblAdvancedExample.Location = new Point(14, 24);
            this.lblAdvancedExample.Name = "lblAdvancedExample";
            this.lblAdvancedExample.Size = new Size(516, 32);
            this.lblAdvancedExample.TabIndex = 0;
            this.lblAdvancedExample.Text = "Example: subject:invoice AND from:client@company.com";

            this.grpLogic.BackColor = Color.Transparent;
            this.grpLogic.Controls.Add(this.rdLogicOr);
            this.grpLogic.Controls.Add(this.rdLogicAnd);
            this.grpLogic.Location = new Point(12, 316);
            this.grpLogic.Name = "grpLogic";
            this.grpLogic.Size = new Size(548, 76);
            this.grpLogic.TabIndex = 4;
            this.grpLogic.TabStop = false;
            this.grpLogic.Text = "Logic (basic filters only)";
            this.rdLogicOr.AutoSize = true;
            this.rdLogicOr.Location = new Point(16, 48);
            this.rdLogicOr.Name = "rdLogicOr";
            this.rdLogicOr.Size = new Size(151, 17);
            this.rdLogicOr.TabIndex = 1;
            this.rdLogicOr.Text = "Match ANY condition (OR)";
            this.rdLogicOr.UseVisualStyleBackColor = true;
            this.rdLogicAnd.AutoSize = true;
            this.rdLogicAnd.Checked = true;
            this.rdLogicAnd.Location = new Point(16, 24);
            this.rdLogicAnd.Name = "rdLogicAnd";
            this.rdLogicAnd.Size = new Size(160, 17);
            this.rdLogicAnd.TabIndex = 0;
            this.rdLogicAnd.TabStop = true;
            this.rdLogicAnd.Text = "Match ALL conditions (AND)";
            this.rdLogicAnd.UseVisualStyleBackColor = true;

            this.grpOutput.BackColor = Color.Transparent;
            this.grpOutput.Controls.Add(this.btnBrowse);
            this.grpOutput.Controls.Add(this.txtOutput);
            this.grpOutput.Controls.Add(this.lblOutput);
            this.grpOutput.Controls.Add(this.rdOutputMulti);
            this.grpOutput.Controls.Add(this.rdOutputSingle);
            this.grpOutput.Controls.Add(this.lblNamingNote);
            this.grpOutput.Location = new Point(12, 398);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new Size(548, 168);
            this.grpOutput.TabIndex = 5;
            this.grpOutput.TabStop = false;
            this.grpOutput.Text = "Output";
            this.btnBrowse.Location = new Point(438, 125);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(80, 24);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.txtOutput.Location = new Point(16, 128);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new Size(410, 20);
            this.txtOutput.TabIndex = 4;
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new Point(14, 108);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new Size(85, 13);
            this.lblOutput.TabIndex = 3;
            this.lblOutput.Text = "Output directory:";
            this.rdOutputMulti.AutoSize = true;
            this.rdOutputMulti.Location = new Point(16, 80);
            this.rdOutputMulti.Name = "rdOutputMulti";
            this.rdOutputMulti.Size = new Size(123, 17);
            this.rdOutputMulti.TabIndex = 2;
            this.rdOutputMulti.Text = "Multiple PST per rule";
            this.rdOutputMulti.UseVisualStyleBackColor = true;
            this.rdOutputSingle.AutoSize = true;
            this.rdOutputSingle.Checked = true;
            this.rdOutputSingle.Location = new Point(16, 56);
            this.rdOutputSingle.Name = "rdOutputSingle";
            this.rdOutputSingle.Size = new Size(118, 17);
            this.rdOutputSingle.TabIndex = 1;
            this.rdOutputSingle.TabStop = true;
            this.rdOutputSingle.Text = "Single PST per filter";
            this.rdOutputSingle.UseVisualStyleBackColor = true;
            this.lblNamingNote.Location = new Point(14, 20);
            this.lblNamingNote.Name = "lblNamingNote";
            this.lblNamingNote.Size = new Size(518, 28);
            this.lblNamingNote.TabIndex = 0;
            this.lblNamingNote.Text = "Choose one combined PST for all matches, or multiple PSTs per rule when the engine supports rule lists.";

            this.btnBack.Location = new Point(15, 7);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(88, 28);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "<< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            this.btnStartSplit.Location = new Point(199, 7);
            this.btnStartSplit.Name = "btnStartSplit";
            this.btnStartSplit.Size = new Size(188, 28);
            this.btnStartSplit.TabIndex = 7;
            this.btnStartSplit.Text = "Start split";
            this.btnStartSplit.UseVisualStyleBackColor = true;
            this.btnStartSplit.Click += new EventHandler(this.btnStartSplit_Click);

            this.panel1.BackgroundImage = ((Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btnStartSplit);
            this.panel1.Controls.Add(this.btnBack);
            this.panel1.Location = new Point(-5, 587);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(579, 41);
            this.panel1.TabIndex = 8;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new Size(574, 630);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grpOutput);
            this.Controls.Add(this.grpLogic);
            this.Controls.Add(this.grpAdvanced);
            this.Controls.Add(this.grpBasic);
            this.Controls.Add(this.grpMode);
            this.Controls.Add(this.lblHint);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSplitBySearchFilter";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Split PST - By Search Filter";
            this.Load += new EventHandler(this.FrmSplitBySearchFilter_Load);

            this.grpMode.ResumeLayout(false);
            this.grpMode.PerformLayout();
            this.grpBasic.ResumeLayout(false);
            this.grpBasic.PerformLayout();
            this.grpAdvanced.ResumeLayout(false);
            this.grpAdvanced.PerformLayout();
            this.grpLogic.ResumeLayout(false);
            this.grpLogic.PerformLayout();
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        public FrmSplitBySearchFilter()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the edition-aware title replaces the designer's
            // Text instead of being overwritten by it.
            Program.ApplyEditionToFormTitle(this, "Split PST - By Search Filter");
        }

        private void FrmSplitBySearchFilter_Load(object sender, EventArgs e)
        {
            // A null stored value falls back to the same defaults the designer checked, here
            // "Basic".
            string mode = StaticClass.SearchFilterQueryMode ?? "Basic";
            rdBasicBuilder.Checked = mode == "Basic";
            rdAdvancedQuery.Checked = mode == "Advanced";
            txtSubject.Text = StaticClass.SearchFilterSubjectContains ?? string.Empty;
            txtFrom.Text = StaticClass.SearchFilterFrom ?? string.Empty;
            txtTo.Text = StaticClass.SearchFilterTo ?? string.Empty;
            // Setting DateTimePicker.Value outside its supported range throws. For example,
            // default(DateTime), 0001-01-01, is below MinimumDateTime and is shown as today
            // instead.
            dtpDateFrom.Value = ClampDay(StaticClass.SearchFilterDateFrom);
            dtpDateTo.Value = ClampDay(StaticClass.SearchFilterDateTo);
            chkUseDateRange.Checked = StaticClass.SearchFilterUseDateRange;
            string att = StaticClass.SearchFilterAttachment ?? "Any";
            rdAttachAny.Checked = att == "Any";
            rdAttachYes.Checked = att == "Has";
            rdAttachNo.Checked = att == "None";
            txtAdvancedQuery.Text = StaticClass.SearchFilterAdvancedText ?? string.Empty;
            string logic = StaticClass.SearchFilterBasicLogic ?? "And";
            rdLogicAnd.Checked = logic == "And";
            rdLogicOr.Checked = logic == "Or";
            string outputMode = StaticClass.SearchFilterOutputMode ?? "SinglePstPerFilter";
            rdOutputSingle.Checked = outputMode == "SinglePstPerFilter";
            rdOutputMulti.Checked = outputMode == "MultiplePstPerRule";
            txtOutput.Text = Program.outputDirectory;
            // Setting Checked to the value it already has raises no CheckedChanged event, so the
            // panels are synced explicitly here.
            UpdateModeUi();
        }

        /// <summary>
        /// Returns the date part of d, or today when d lies outside the range a DateTimePicker
        /// accepts. For example, 2024-03-05 14:30 becomes 2024-03-05 00:00.
        /// </summary>
        private static DateTime ClampDay(DateTime d)
        {
            if (d < DateTimePicker.MinimumDateTime)
            {
                return DateTime.Today;
            }
            if (d > DateTimePicker.MaximumDateTime)
            {
                return DateTime.Today;
            }
            return d.Date;
        }

        private void QueryMode_CheckedChanged(object sender, EventArgs e)
        {
            UpdateModeUi();
        }

        /// <summary>
        /// The basic builder drives visibility: when it is unchecked, the advanced panel is shown
        /// and the logic group is hidden.
        /// </summary>
        private void UpdateModeUi()
        {
            bool basic = rdBasicBuilder.Checked;
            grpBasic.Visible = basic;
            grpLogic.Visible = basic;
            grpAdvanced.Visible = !basic;
        }

        /// <summary>
        /// A cancelled dialog leaves the typed path untouched. Exceptions from the dialog are
        /// swallowed, so the path is then also left as it was.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    txtOutput.Text = folderBrowserDialog1.SelectedPath;
                }
            }
            catch
            {
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Inverse of the Load handler, using the same string tags. Basic, advanced and logic
        /// fields are all saved regardless of the active mode, so switching modes later restores
        /// them.
        /// </summary>
        private void PushToStatic()
        {
            StaticClass.SearchFilterQueryMode = rdAdvancedQuery.Checked ? "Advanced" : "Basic";
            StaticClass.SearchFilterSubjectContains = txtSubject.Text ?? string.Empty;
            StaticClass.SearchFilterFrom = txtFrom.Text ?? string.Empty;
            StaticClass.SearchFilterTo = txtTo.Text ?? string.Empty;
            StaticClass.SearchFilterDateFrom = dtpDateFrom.Value.Date;
            StaticClass.SearchFilterDateTo = dtpDateTo.Value.Date;
            StaticClass.SearchFilterUseDateRange = chkUseDateRange.Checked;
            // Only one attachment radio can be checked, and anything other than Yes or No is saved
            // as "Any".
            if (rdAttachYes.Checked)
            {
                StaticClass.SearchFilterAttachment = "Has";
            }
            else if (rdAttachNo.Checked)
            {
                StaticClass.SearchFilterAttachment = "None";
            }
            else
            {
                StaticClass.SearchFilterAttachment = "Any";
            }
            StaticClass.SearchFilterAdvancedText = txtAdvancedQuery.Text ?? string.Empty;
            StaticClass.SearchFilterBasicLogic = rdLogicOr.Checked ? "Or" : "And";
            StaticClass.SearchFilterOutputMode = rdOutputMulti.Checked ? "MultiplePstPerRule" : "SinglePstPerFilter";
            // The trimmed path is written to both StaticClass.TargetLocation and
            // Program.outputDirectory, so the next Load shows it.
            StaticClass.TargetLocation = txtOutput.Text.Trim();
            Program.outputDirectory = txtOutput.Text.Trim();
        }

        /// <summary>
        /// True when at least one basic filter narrows the match. "Any" attachment does not count,
        /// while a checked date range counts even when both dates are the same day.
        /// </summary>
        private bool HasAnyBasicCriterion()
        {
            if (!string.IsNullOrWhiteSpace(txtSubject.Text))
            {
                return true;
            }
            if (!string.IsNullOrWhiteSpace(txtFrom.Text))
            {
                return true;
            }
            if (!string.IsNullOrWhiteSpace(txtTo.Text))
            {
                return true;
            }
            if (chkUseDateRange.Checked)
            {
                return true;
            }
            if (rdAttachYes.Checked || rdAttachNo.Checked)
            {
                return true;
            }
            return false;
        }

        private void btnStartSplit_Click(object sender, EventArgs e)
        {
            try
            {
                // The output folder is checked first, so it is reported even when the filters are
                // also incomplete.
                if (string.IsNullOrWhiteSpace(txtOutput.Text))
                {
                    MessageBox.Show(this, "Please choose an output folder.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (rdBasicBuilder.Checked)
                {
                    if (!HasAnyBasicCriterion())
                    {
                        MessageBox.Show(this, "Enter at least one basic filter (subject, from, to, date range, or has/no attachment), or switch to Advanced query mode.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Only dates are compared, so a single-day range such as 5 March to 5 March
                    // passes.
                    if (chkUseDateRange.Checked && dtpDateTo.Value.Date < dtpDateFrom.Value.Date)
                    {
                        MessageBox.Show(this, "Date range: end date must be on or after start date.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(txtAdvancedQuery.Text))
                    {
                        MessageBox.Show(this, "Enter an advanced query (e.g. subject:invoice AND from:client@company.com).", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Settings are saved before Run, so they persist even when Run returns false and
                // the form stays open.
                PushToStatic();
                if (StrategySplitRunner.Run(this))
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the checks, the save or the run is logged and ends the
                // session as unsuccessful with its message. It is then shown to the user, and the
                // form stays open for another attempt.
                SessionLog.Error("Search filter start failed.", ex, "SearchFilter");
                SessionLog.CompleteSession(false, 0L, 0L, 1L, ex.Message);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
