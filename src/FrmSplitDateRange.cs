/*
 * Loads the saved date-range split options from StaticClass into the controls when the form loads,
 * and lets the user edit them. On Start it checks the input, writes the options back to
 * StaticClass and Program.outputDirectory, and then calls StrategySplitRunner.Run. Interval and
 * naming are kept as string codes that map to radio buttons and combo indexes. The date field is
 * converted between combo display text and a code by two matching mapping methods. The form closes
 * only when the runner reports success.
 */
using System;
using System.Windows.Forms;
using Aspose.Email.Mapi;

namespace SplitTool
{
    /// <summary>
    /// Options screen for splitting by date range.
    /// Configures window range, interval, naming, folder layout, and date field, then
    /// hands off to <see cref="StrategySplitRunner"/>.
    /// </summary>
    public class FrmSplitDateRange : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox grpCore;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.RadioButton rdDaily;
        private System.Windows.Forms.RadioButton rdWeekly;
        private System.Windows.Forms.RadioButton rdMonthly;
        private System.Windows.Forms.RadioButton rdQuarterly;
        private System.Windows.Forms.RadioButton rdCustom;
        private System.Windows.Forms.NumericUpDown nudCustomDays;
        private System.Windows.Forms.Label lblCustomDays;
        private System.Windows.Forms.GroupBox grpAdvanced;
        private System.Windows.Forms.CheckBox chkIgnoreDeletedDate;
        private System.Windows.Forms.CheckBox chkNoDate;
        private System.Windows.Forms.Label lblDateField;
        private System.Windows.Forms.ComboBox cmbDateField;
        private System.Windows.Forms.GroupBox grpOutput;
        private System.Windows.Forms.Label lblNaming;
        private System.Windows.Forms.ComboBox cmbNaming;
        private System.Windows.Forms.Label lblFolderStruct;
        private System.Windows.Forms.RadioButton rdKeepFolders;
        private System.Windows.Forms.RadioButton rdFlattenFolders;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnStartSplit;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.Panel panel1;

        private System.ComponentModel.IContainer components = null;

        public FrmSplitDateRange()
        {
            InitializeComponent();
            Program.ApplyEditionToFormTitle(this, "Split PST - By Date Range");
        }

        private void FrmSplitDateRange_Load(object sender, EventArgs e)
        {
            // Taking .Date drops the time of day, so the pickers and the later comparison work on
            // whole days.
            dtpStart.Value = StaticClass.DateRangeStart.Date;
            dtpEnd.Value = StaticClass.DateRangeEnd.Date;
            // The value is clamped to the 1..366 Minimum/Maximum set in InitializeComponent,
            // because NumericUpDown throws when Value falls outside that range; a stored 0 becomes
            // 1 and 500 becomes 366.
            nudCustomDays.Value = Math.Max(1, Math.Min(366, StaticClass.DateRangeCustomDays));
            chkNoDate.Checked = StaticClass.DateRangeIncludeNoDate;
            rdKeepFolders.Checked = !StaticClass.DateRangeFlattenFolders;
            rdFlattenFolders.Checked = StaticClass.DateRangeFlattenFolders;

            // These run after the plain fields above and before the fallbacks below, which fill in
            // any selection they leave empty.
            ApplyIntervalFromStatic();
            ApplyFieldFromStatic();
            ApplyNamingFromStatic();

            if (cmbNaming.SelectedIndex < 0 && cmbNaming.Items.Count > 0) cmbNaming.SelectedIndex = 0;
            if (cmbDateField.SelectedIndex < 0 && cmbDateField.Items.Count > 0) cmbDateField.SelectedIndex = 0;
            // Called directly because CheckedChanged does not fire when the stored interval
            // matches the designer default (Daily already checked), so the custom-days controls
            // would keep their designer state.
            UpdateCustomDaysEnabled();
            txtOutput.Text = Program.outputDirectory;
        }

        private void ApplyIntervalFromStatic()
        {
            // Every button is assigned, so an unrecognised code such as "Yearly" leaves none
            // checked, and GetSelectedInterval then falls back to "Daily".
            string interval = StaticClass.DateRangeInterval ?? "Daily";
            rdDaily.Checked = interval == "Daily";
            rdWeekly.Checked = interval == "Weekly";
            rdMonthly.Checked = interval == "Monthly";
            rdQuarterly.Checked = interval == "Quarterly";
            rdCustom.Checked = interval == "Custom";
        }

        private void ApplyFieldFromStatic()
        {
            string field = StaticClass.DateRangeDateField ?? "DeliveryTime";
            // MapFieldToDisplay turns any unknown code into the default item's text, so a match is
            // found as long as the combo items keep their designer text.
            int idx = cmbDateField.FindStringExact(MapFieldToDisplay(field));
            if (idx >= 0) cmbDateField.SelectedIndex = idx;
            else cmbDateField.SelectedIndex = 0;
        }

        private void ApplyNamingFromStatic()
        {
            string naming = StaticClass.DateRangeNaming ?? "Auto";
            int idx = 0;
            // Indexes follow the cmbNaming item order: 0 Auto, 1 Month_Year, 2 Quarter_Year;
            // GetSelectedNaming reads them back the same way.
            if (naming == "MonthYear") idx = 1;
            else if (naming == "QuarterYear") idx = 2;
            if (cmbNaming.Items.Count > idx) cmbNaming.SelectedIndex = idx;
        }

        /// <summary>
        /// Returned strings must match the cmbDateField items exactly, because ApplyFieldFromStatic
        /// looks them up with FindStringExact.
        /// </summary>
        private static string MapFieldToDisplay(string code)
        {
            switch (code)
            {
                case "CreationTime": return "Creation Time";
                case "LastModifiedTime": return "Last Modified Time";
                default: return "Delivery Time (default)";
            }
        }

        private static string MapDisplayToField(string display)
        {
            if (display == null) return "DeliveryTime";
            // Matching is by case-insensitive substring, so "Creation Time" maps to
            // "CreationTime", and null, an empty string or the default item maps to
            // "DeliveryTime".
            if (display.IndexOf("Creation", StringComparison.OrdinalIgnoreCase) >= 0) return "CreationTime";
            if (display.IndexOf("Modified", StringComparison.OrdinalIgnoreCase) >= 0) return "LastModifiedTime";
            return "DeliveryTime";
        }

        /// <summary>
        /// When no button is checked, the checks fall through and the result is "Daily".
        /// </summary>
        private string GetSelectedInterval()
        {
            if (rdWeekly.Checked) return "Weekly";
            if (rdMonthly.Checked) return "Monthly";
            if (rdQuarterly.Checked) return "Quarterly";
            if (rdCustom.Checked) return "Custom";
            return "Daily";
        }

        private string GetSelectedNaming()
        {
            if (cmbNaming.SelectedIndex == 1) return "MonthYear";
            if (cmbNaming.SelectedIndex == 2) return "QuarterYear";
            return "Auto";
        }

        private void UpdateCustomDaysEnabled()
        {
            nudCustomDays.Enabled = rdCustom.Checked;
            lblCustomDays.Enabled = rdCustom.Checked;
        }

        private void Interval_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCustomDaysEnabled();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // A cancelled dialog leaves the current text as it is, and errors from the dialog
                // are swallowed so the form stays usable.
                if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                    txtOutput.Text = folderBrowserDialog1.SelectedPath;
            }
            catch { }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void PushOptionsToStatic()
        {
            // Runs only after validation passes, so the options are in StaticClass before
            // StrategySplitRunner.Run is called.
            StaticClass.DateRangeStart = dtpStart.Value.Date;
            StaticClass.DateRangeEnd = dtpEnd.Value.Date;
            StaticClass.DateRangeInterval = GetSelectedInterval();
            StaticClass.DateRangeCustomDays = (int)nudCustomDays.Value;
            StaticClass.DateRangeIncludeNoDate = chkNoDate.Checked;
            StaticClass.DateRangeDateField = MapDisplayToField(cmbDateField.SelectedItem != null
                ? cmbDateField.SelectedItem.ToString()
                : string.Empty);
            StaticClass.DateRangeNaming = GetSelectedNaming();
            StaticClass.DateRangeFlattenFolders = rdFlattenFolders.Checked;
            // The trimmed path goes to both StaticClass.TargetLocation and
            // Program.outputDirectory, and the latter is read back into txtOutput the next time
            // the form loads.
            StaticClass.TargetLocation = txtOutput.Text.Trim();
            Program.outputDirectory = txtOutput.Text.Trim();
            StaticClass.EngineWalkIgnoreDeletedFolders = chkIgnoreDeletedDate.Checked;
        }

        private void btnStartSplit_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txtOutput.Text))
                {
                    MessageBox.Show(this, "Please choose an output folder.", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only the dates are compared, so equal start and end dates pass (a one-day
                // range).
                if (dtpEnd.Value.Date < dtpStart.Value.Date)
                {
                    MessageBox.Show(this, "End date must be on or after start date.", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The check applies only when Custom is chosen, because the days value is
                // otherwise unused here.
                if (rdCustom.Checked && nudCustomDays.Value < 1)
                {
                    MessageBox.Show(this, "Custom interval must be at least 1 day.", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                PushOptionsToStatic();

                // If Run returns false, the form stays open with the user's settings so they can
                // adjust them and try again.
                if (StrategySplitRunner.Run(this)) Close();
            }
            catch (Exception ex)
            {
                // Any exception is logged, the session is closed as failed with ex.Message, and
                // the message is shown; the form stays open.
                SessionLog.Error("Date range start failed.", ex, "DateRange");
                SessionLog.CompleteSession(false, 0, 0, 1, ex.Message);
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. All five interval radios share Interval_CheckedChanged. The defaults
        /// are Daily, Keep original folders, and include no-date items checked. The combo item
        /// order and text must stay in line with the mapping and index methods above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSplitDateRange));
            this.grpCore = new System.Windows.Forms.GroupBox();
            this.lblCustomDays = new System.Windows.Forms.Label();
            this.nudCustomDays = new System.Windows.Forms.NumericUpDown();
            this.rdCustom = new System.Windows.Forms.RadioButton();
            this.rdQuarterly = new System.Windows.Forms.RadioButton();
            this.rdMonthly = new System.Windows.Forms.RadioButton();
            this.rdWeekly = new System.Windows.Forms.RadioButton();
            this.rdDaily = new System.Windows.Forms.RadioButton();
            this.lblInterval = new System.Windows.Forms.Label();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.lblEnd = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblStart = new System.Windows.Forms.Label();
            this.grpAdvanced = new System.Windows.Forms.GroupBox();
            this.chkIgnoreDeletedDate = new System.Windows.Forms.CheckBox();
            this.cmbDateField = new System.Windows.Forms.ComboBox();
            this.lblDateField = new System.Windows.Forms.Label();
            this.chkNoDate = new System.Windows.Forms.CheckBox();
            this.grpOutput = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.rdFlattenFolders = new System.Windows.Forms.RadioButton();
            this.rdKeepFolders = new System.Windows.Forms.RadioButton();
            this.lblFolderStruct = new System.Windows.Forms.Label();
            this.cmbNaming = new System.Windows.Forms.ComboBox();
            this.lblNaming = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnStartSplit = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.lblHint = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpCore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCustomDays)).BeginInit();
            this.grpAdvanced.SuspendLayout();
            this.grpOutput.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpCore
            // 
            this.grpCore.BackColor = System.Drawing.Color.Transparent;
            this.grpCore.Controls.Add(this.lblCustomDays);
            this.grpCore.Controls.Add(this.nudCustomDays);
            this.grpCore.Controls.Add(this.rdCustom);
            this.grpCore.Controls.Add(this.rdQuarterly);
            this.grpCore.Controls.Add(this.rdMonthly);
            this.grpCore.Controls.Add(this.rdWeekly);
            this.grpCore.Controls.Add(this.rdDaily);
            this.grpCore.Controls.Add(this.lblInterval);
            this.grpCore.Controls.Add(this.dtpEnd);
            this.grpCore.Controls.Add(this.lblEnd);
            this.grpCore.Controls.Add(this.dtpStart);
            this.grpCore.Controls.Add(this.lblStart);
            this.grpCore.Location = new System.Drawing.Point(12, 36);
            this.grpCore.Name = "grpCore";
            this.grpCore.Size = new System.Drawing.Size(536, 168);
            this.grpCore.TabIndex = 0;
            this.grpCore.TabStop = false;
            this.grpCore.Text = "Core options";
            // 
            // lblCustomDays
            // 
            this.lblCustomDays.AutoSize = true;
            this.lblCustomDays.Enabled = false;
            this.lblCustomDays.Location = new System.Drawing.Point(185, 114);
            this.lblCustomDays.Name = "lblCustomDays";
            this.lblCustomDays.Size = new System.Drawing.Size(42, 13);
            this.lblCustomDays.TabIndex = 11;
            this.lblCustomDays.Text = "X days:";
            // 
            // nudCustomDays
            // 
            this.nudCustomDays.Enabled = false;
            this.nudCustomDays.Location = new System.Drawing.Point(255, 110);
            this.nudCustomDays.Maximum = new decimal(new int[] {
            366,
            0,
            0,
            0});
            this.nudCustomDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCustomDays.Name = "nudCustomDays";
            this.nudCustomDays.Size = new System.Drawing.Size(55, 20);
            this.nudCustomDays.TabIndex = 10;
            this.nudCustomDays.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // rdCustom
            // 
            this.rdCustom.AutoSize = true;
            this.rdCustom.Location = new System.Drawing.Point(110, 112);
            this.rdCustom.Name = "rdCustom";
            this.rdCustom.Size = new System.Drawing.Size(60, 17);
            this.rdCustom.TabIndex = 9;
            this.rdCustom.Text = "Custom";
            this.rdCustom.UseVisualStyleBackColor = true;
            this.rdCustom.CheckedChanged += new System.EventHandler(this.Interval_CheckedChanged);
            // 
            // rdQuarterly
            // 
            this.rdQuarterly.AutoSize = true;
            this.rdQuarterly.Location = new System.Drawing.Point(335, 86);
            this.rdQuarterly.Name = "rdQuarterly";
            this.rdQuarterly.Size = new System.Drawing.Size(67, 17);
            this.rdQuarterly.TabIndex = 8;
            this.rdQuarterly.Text = "Quarterly";
            this.rdQuarterly.UseVisualStyleBackColor = true;
            this.rdQuarterly.CheckedChanged += new System.EventHandler(this.Interval_CheckedChanged);
            // 
            // rdMonthly
            // 
            this.rdMonthly.AutoSize = true;
            this.rdMonthly.Location = new System.Drawing.Point(255, 86);
            this.rdMonthly.Name = "rdMonthly";
            this.rdMonthly.Size = new System.Drawing.Size(62, 17);
            this.rdMonthly.TabIndex = 7;
            this.rdMonthly.Text = "Monthly";
            this.rdMonthly.UseVisualStyleBackColor = true;
            this.rdMonthly.CheckedChanged += new System.EventHandler(this.Interval_CheckedChanged);
            // 
            // rdWeekly
            // 
            this.rdWeekly.AutoSize = true;
            this.rdWeekly.Location = new System.Drawing.Point(175, 86);
            this.rdWeekly.Name = "rdWeekly";
            this.rdWeekly.Size = new System.Drawing.Size(61, 17);
            this.rdWeekly.TabIndex = 6;
            this.rdWeekly.Text = "Weekly";
            this.rdWeekly.UseVisualStyleBackColor = true;
            this.rdWeekly.CheckedChanged += new System.EventHandler(this.Interval_CheckedChanged);
            // 
            // rdDaily
            // 
            this.rdDaily.AutoSize = true;
            this.rdDaily.Checked = true;
            this.rdDaily.Location = new System.Drawing.Point(110, 86);
            this.rdDaily.Name = "rdDaily";
            this.rdDaily.Size = new System.Drawing.Size(48, 17);
            this.rdDaily.TabIndex = 5;
            this.rdDaily.TabStop = true;
            this.rdDaily.Text = "Daily";
            this.rdDaily.UseVisualStyleBackColor = true;
            this.rdDaily.CheckedChanged += new System.EventHandler(this.Interval_CheckedChanged);
            // 
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(14, 88);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(67, 13);
            this.lblInterval.TabIndex = 4;
            this.lblInterval.Text = "Split interval:";
            // 
            // dtpEnd
            // 
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(110, 54);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(200, 20);
            this.dtpEnd.TabIndex = 3;
            // 
            // lblEnd
            // 
            this.lblEnd.AutoSize = true;
            this.lblEnd.Location = new System.Drawing.Point(14, 58);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(53, 13);
            this.lblEnd.TabIndex = 2;
            this.lblEnd.Text = "End date:";
            // 
            // dtpStart
            // 
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(110, 24);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(200, 20);
            this.dtpStart.TabIndex = 1;
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(14, 28);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(56, 13);
            this.lblStart.TabIndex = 0;
            this.lblStart.Text = "Start date:";
            // 
            // grpAdvanced
            // 
            this.grpAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.grpAdvanced.Controls.Add(this.cmbDateField);
            this.grpAdvanced.Controls.Add(this.lblDateField);
            this.grpAdvanced.Controls.Add(this.chkIgnoreDeletedDate);
            this.grpAdvanced.Controls.Add(this.chkNoDate);
            this.grpAdvanced.Location = new System.Drawing.Point(12, 210);
            this.grpAdvanced.Name = "grpAdvanced";
            this.grpAdvanced.Size = new System.Drawing.Size(536, 92);
            this.grpAdvanced.TabIndex = 1;
            this.grpAdvanced.TabStop = false;
            this.grpAdvanced.Text = "Advanced";
            // 
            // chkIgnoreDeletedDate
            // 
            this.chkIgnoreDeletedDate.AutoSize = true;
            this.chkIgnoreDeletedDate.Location = new System.Drawing.Point(300, 24);
            this.chkIgnoreDeletedDate.Name = "chkIgnoreDeletedDate";
            this.chkIgnoreDeletedDate.Size = new System.Drawing.Size(128, 17);
            this.chkIgnoreDeletedDate.TabIndex = 3;
            this.chkIgnoreDeletedDate.Text = "Ignore Deleted folder";
            this.chkIgnoreDeletedDate.UseVisualStyleBackColor = true;
            // 
            // cmbDateField
            // 
            this.cmbDateField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDateField.FormattingEnabled = true;
            this.cmbDateField.Items.AddRange(new object[] {
            "Delivery Time (default)",
            "Creation Time",
            "Last Modified Time"});
            this.cmbDateField.Location = new System.Drawing.Point(110, 50);
            this.cmbDateField.Name = "cmbDateField";
            this.cmbDateField.Size = new System.Drawing.Size(280, 21);
            this.cmbDateField.TabIndex = 2;
            // 
            // lblDateField
            // 
            this.lblDateField.AutoSize = true;
            this.lblDateField.Location = new System.Drawing.Point(17, 54);
            this.lblDateField.Name = "lblDateField";
            this.lblDateField.Size = new System.Drawing.Size(51, 13);
            this.lblDateField.TabIndex = 1;
            this.lblDateField.Text = "Use field:";
            // 
            // chkNoDate
            // 
            this.chkNoDate.AutoSize = true;
            this.chkNoDate.Checked = true;
            this.chkNoDate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNoDate.Location = new System.Drawing.Point(17, 24);
            this.chkNoDate.Name = "chkNoDate";
            this.chkNoDate.Size = new System.Drawing.Size(259, 17);
            this.chkNoDate.TabIndex = 0;
            this.chkNoDate.Text = "Include items with no date (send to Unknown.pst)";
            this.chkNoDate.UseVisualStyleBackColor = true;
            // 
            // grpOutput
            // 
            this.grpOutput.BackColor = System.Drawing.Color.Transparent;
            this.grpOutput.Controls.Add(this.btnBrowse);
            this.grpOutput.Controls.Add(this.txtOutput);
            this.grpOutput.Controls.Add(this.lblOutput);
            this.grpOutput.Controls.Add(this.rdFlattenFolders);
            this.grpOutput.Controls.Add(this.rdKeepFolders);
            this.grpOutput.Controls.Add(this.lblFolderStruct);
            this.grpOutput.Controls.Add(this.cmbNaming);
            this.grpOutput.Controls.Add(this.lblNaming);
            this.grpOutput.Location = new System.Drawing.Point(12, 308);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(536, 200);
            this.grpOutput.TabIndex = 2;
            this.grpOutput.TabStop = false;
            this.grpOutput.Text = "Output";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(430, 109);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(80, 24);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(17, 112);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(400, 20);
            this.txtOutput.TabIndex = 6;
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(14, 92);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(85, 13);
            this.lblOutput.TabIndex = 5;
            this.lblOutput.Text = "Output directory:";
            // 
            // rdFlattenFolders
            // 
            this.rdFlattenFolders.AutoSize = true;
            this.rdFlattenFolders.Location = new System.Drawing.Point(250, 54);
            this.rdFlattenFolders.Name = "rdFlattenFolders";
            this.rdFlattenFolders.Size = new System.Drawing.Size(91, 17);
            this.rdFlattenFolders.TabIndex = 4;
            this.rdFlattenFolders.Text = "Flatten folders";
            this.rdFlattenFolders.UseVisualStyleBackColor = true;
            // 
            // rdKeepFolders
            // 
            this.rdKeepFolders.AutoSize = true;
            this.rdKeepFolders.Checked = true;
            this.rdKeepFolders.Location = new System.Drawing.Point(110, 54);
            this.rdKeepFolders.Name = "rdKeepFolders";
            this.rdKeepFolders.Size = new System.Drawing.Size(120, 17);
            this.rdKeepFolders.TabIndex = 3;
            this.rdKeepFolders.TabStop = true;
            this.rdKeepFolders.Text = "Keep original folders";
            this.rdKeepFolders.UseVisualStyleBackColor = true;
            // 
            // lblFolderStruct
            // 
            this.lblFolderStruct.AutoSize = true;
            this.lblFolderStruct.Location = new System.Drawing.Point(14, 56);
            this.lblFolderStruct.Name = "lblFolderStruct";
            this.lblFolderStruct.Size = new System.Drawing.Size(83, 13);
            this.lblFolderStruct.TabIndex = 2;
            this.lblFolderStruct.Text = "Folder structure:";
            // 
            // cmbNaming
            // 
            this.cmbNaming.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNaming.FormattingEnabled = true;
            this.cmbNaming.Items.AddRange(new object[] {
            "Auto (follow interval)",
            "Month_Year (e.g. Jan_2024.pst)",
            "Quarter_Year (e.g. Q1_2024.pst)"});
            this.cmbNaming.Location = new System.Drawing.Point(110, 20);
            this.cmbNaming.Name = "cmbNaming";
            this.cmbNaming.Size = new System.Drawing.Size(400, 21);
            this.cmbNaming.TabIndex = 1;
            // 
            // lblNaming
            // 
            this.lblNaming.AutoSize = true;
            this.lblNaming.Location = new System.Drawing.Point(14, 24);
            this.lblNaming.Name = "lblNaming";
            this.lblNaming.Size = new System.Drawing.Size(82, 13);
            this.lblNaming.TabIndex = 0;
            this.lblNaming.Text = "Naming pattern:";
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(8, 5);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(88, 28);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "<< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnStartSplit
            // 
            this.btnStartSplit.Location = new System.Drawing.Point(196, 5);
            this.btnStartSplit.Name = "btnStartSplit";
            this.btnStartSplit.Size = new System.Drawing.Size(168, 28);
            this.btnStartSplit.TabIndex = 4;
            this.btnStartSplit.Text = "Start split";
            this.btnStartSplit.UseVisualStyleBackColor = true;
            this.btnStartSplit.Click += new System.EventHandler(this.btnStartSplit_Click);
            // 
            // lblHint
            // 
            this.lblHint.BackColor = System.Drawing.Color.Transparent;
            this.lblHint.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblHint.Location = new System.Drawing.Point(12, 9);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(536, 24);
            this.lblHint.TabIndex = 5;
            this.lblHint.Text = "Source PST is chosen on the main screen. Set range, interval, and output here.";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btnStartSplit);
            this.panel1.Controls.Add(this.btnBack);
            this.panel1.Location = new System.Drawing.Point(-3, 524);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(580, 39);
            this.panel1.TabIndex = 6;
            // 
            // FrmSplitDateRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(564, 562);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.grpOutput);
            this.Controls.Add(this.grpAdvanced);
            this.Controls.Add(this.grpCore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSplitDateRange";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Split PST - By Date Range";
            this.Load += new System.EventHandler(this.FrmSplitDateRange_Load);
            this.grpCore.ResumeLayout(false);
            this.grpCore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCustomDays)).EndInit();
            this.grpAdvanced.ResumeLayout(false);
            this.grpAdvanced.PerformLayout();
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
