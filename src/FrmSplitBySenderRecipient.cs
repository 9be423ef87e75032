/*
 * A dialog that gathers sender/recipient split settings and launches the split. On Load it copies
 * the stored StaticClass values into the controls, clamping or defaulting any that are missing or
 * out of range. On Start it validates the inputs, writes every control back to StaticClass and
 * Program.outputDirectory in PushToStatic, and calls StrategySplitRunner.Run. Because the settings
 * live in those static fields, they carry over to the next time the form is opened.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SplitTool.Engine;

namespace SplitTool
{
    public class FrmSplitBySenderRecipient : Form
    {
        private Label lblHint;
        private GroupBox grpSelection;
        private RadioButton rdBySender;
        private RadioButton rdByRecipient;
        private RadioButton rdBoth;
        private GroupBox grpInput;
        private RadioButton rdInputAuto;
        private Label lblTopCount;
        private NumericUpDown nudTopCount;
        private RadioButton rdInputManual;
        private Label lblManualLines;
        private TextBox txtManual;
        private RadioButton rdInputDomain;
        private Label lblDomainLines;
        private TextBox txtDomain;
        private GroupBox grpAdvanced;
        private CheckBox chkCaseInsensitive;
        private CheckBox chkUnknownPst;
        private CheckBox chkOthersPst;
        private GroupBox grpOutput;
        private Label lblNaming;
        private ComboBox cmbNaming;
        private Label lblOutput;
        private TextBox txtOutput;
        private Button btnBrowse;
        private Button btnBack;
        private Button btnStartSplit;
        private FolderBrowserDialog folderBrowserDialog1;
        private Panel panel1;

        private IContainer components = null;

        public FrmSplitBySenderRecipient()
        {
            InitializeComponent();
            Program.ApplyEditionToFormTitle(this, "Split PST - By Sender / Recipient");
        }

        /// <summary>
        /// Both radio groups must be restored before UpdateInputModeUi runs, so that the enabled
        /// text boxes match the restored input mode.
        /// </summary>
        private void FrmSplitBySenderRecipient_Load(object sender, EventArgs e)
        {
            ApplySelectionFromStatic();
            ApplyInputFromStatic();
            chkCaseInsensitive.Checked = StaticClass.SenderCaseInsensitive;
            chkUnknownPst.Checked = StaticClass.SenderIncludeUnknownPst;
            chkOthersPst.Checked = StaticClass.SenderGroupSmallIntoOthers;
            ApplyNamingFromStatic();
            txtManual.Text = StaticClass.SenderManualList ?? string.Empty;
            txtDomain.Text = StaticClass.SenderDomainList ?? string.Empty;
            // Clamps the stored count into the designer range of 1–500: a stored 0 becomes 1, and
            // 900 becomes 500.
            nudTopCount.Value = Math.Max(nudTopCount.Minimum, Math.Min(nudTopCount.Maximum, StaticClass.SenderAutoDetectTopCount));
            txtOutput.Text = Program.outputDirectory;
            UpdateInputModeUi();
            if (cmbNaming.SelectedIndex < 0 && cmbNaming.Items.Count > 0) cmbNaming.SelectedIndex = 0;
        }

        private void ApplySelectionFromStatic()
        {
            // A null value means "Sender". An unrecognised string leaves all three radios
            // unchecked, and GetSelectionMode then reports "Sender".
            string mode = StaticClass.SenderSelectionMode ?? "Sender";
            rdBySender.Checked = mode == "Sender";
            rdByRecipient.Checked = mode == "Recipient";
            rdBoth.Checked = mode == "Both";
        }

        private void ApplyInputFromStatic()
        {
            // Same pattern as selection: an unknown value unchecks every input radio, which
            // disables every input field. GetInputMode then falls back to "AutoDetect".
            string mode = StaticClass.SenderInputMode ?? "AutoDetect";
            rdInputAuto.Checked = mode == "AutoDetect";
            rdInputManual.Checked = mode == "Manual";
            rdInputDomain.Checked = mode == "Domain";
        }

        private void ApplyNamingFromStatic()
        {
            // Any value other than "DomainFile", including null, selects the first naming entry.
            string naming = StaticClass.SenderFileNaming ?? "SenderFile";
            cmbNaming.SelectedIndex = naming == "DomainFile" ? 1 : 0;
        }

        /// <summary>
        /// Enables only the label and control that belong to the checked input mode.
        /// </summary>
        private void UpdateInputModeUi()
        {
            bool auto = rdInputAuto.Checked;
            bool manual = rdInputManual.Checked;
            bool domain = rdInputDomain.Checked;
            nudTopCount.Enabled = auto;
            lblTopCount.Enabled = auto;
            txtManual.Enabled = manual;
            lblManualLines.Enabled = manual;
            txtDomain.Enabled = domain;
            lblDomainLines.Enabled = domain;
        }

        /// <summary>
        /// Wired to all three input radios, so it fires for the radio being unchecked as well as
        /// the one being checked.
        /// </summary>
        private void InputMode_CheckedChanged(object sender, EventArgs e)
        {
            UpdateInputModeUi();
        }

        /// <summary>
        /// Checks Recipient first, then Both; if neither is checked, the result is "Sender".
        /// </summary>
        private string GetSelectionMode()
        {
            if (rdByRecipient.Checked) return "Recipient";
            if (rdBoth.Checked) return "Both";
            return "Sender";
        }

        private string GetInputMode()
        {
            if (rdInputManual.Checked) return "Manual";
            if (rdInputDomain.Checked) return "Domain";
            return "AutoDetect";
        }

        /// <summary>
        /// Any exception from the folder dialog is swallowed, and the output text stays unchanged.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                    txtOutput.Text = folderBrowserDialog1.SelectedPath;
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
        /// Index 1 maps to "DomainFile" and anything else to "SenderFile", mirroring
        /// ApplyNamingFromStatic. The trimmed output path is stored in two places.
        /// </summary>
        private void PushToStatic()
        {
            StaticClass.SenderSelectionMode = GetSelectionMode();
            StaticClass.SenderInputMode = GetInputMode();
            StaticClass.SenderManualList = txtManual.Text ?? string.Empty;
            StaticClass.SenderDomainList = txtDomain.Text ?? string.Empty;
            StaticClass.SenderAutoDetectTopCount = (int)nudTopCount.Value;
            StaticClass.SenderCaseInsensitive = chkCaseInsensitive.Checked;
            StaticClass.SenderIncludeUnknownPst = chkUnknownPst.Checked;
            StaticClass.SenderGroupSmallIntoOthers = chkOthersPst.Checked;
            StaticClass.SenderFileNaming = cmbNaming.SelectedIndex == 1 ? "DomainFile" : "SenderFile";
            StaticClass.TargetLocation = txtOutput.Text.Trim();
            Program.outputDirectory = txtOutput.Text.Trim();
        }

        private void btnStartSplit_Click(object sender, EventArgs e)
        {
            try
            {
                // A whitespace-only output path counts as empty. The manual and domain lists are
                // checked only when their own mode is selected.
                if (string.IsNullOrWhiteSpace(txtOutput.Text))
                {
                    MessageBox.Show(this, "Please choose an output folder.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (rdInputManual.Checked && string.IsNullOrWhiteSpace(txtManual.Text))
                {
                    MessageBox.Show(this, "Enter at least one email for manual list mode.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (rdInputDomain.Checked && string.IsNullOrWhiteSpace(txtDomain.Text))
                {
                    MessageBox.Show(this, "Enter at least one domain (e.g. @company.com).", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Runs only after every check passes, so a rejected click leaves the stored
                // settings untouched. The form closes only when Run returns true; otherwise it
                // stays open.
                PushToStatic();
                if (StrategySplitRunner.Run(this)) Close();
            }
            catch (Exception ex)
            {
                // Any exception from saving or from the run is logged, the session is completed
                // with false and the exception message, and the message is shown to the user while
                // the form stays open.
                SessionLog.Error("Sender/recipient start failed.", ex, "SenderRecipient");
                SessionLog.CompleteSession(false, 0L, 0L, 1L, ex.Message);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, if one was created, before the base Form cleanup.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the designer defaults (Sender, Auto-detect, top count 20 within 1–500,
        /// case-insensitive and Unknown.pst checked), and wires the Load, click and CheckedChanged
        /// handlers. Load then overwrites these defaults from StaticClass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSplitBySenderRecipient));
            this.lblHint = new System.Windows.Forms.Label();
            this.grpSelection = new System.Windows.Forms.GroupBox();
            this.rdBoth = new System.Windows.Forms.RadioButton();
            this.rdByRecipient = new System.Windows.Forms.RadioButton();
            this.rdBySender = new System.Windows.Forms.RadioButton();
            this.grpInput = new System.Windows.Forms.GroupBox();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblDomainLines = new System.Windows.Forms.Label();
            this.rdInputDomain = new System.Windows.Forms.RadioButton();
            this.txtManual = new System.Windows.Forms.TextBox();
            this.lblManualLines = new System.Windows.Forms.Label();
            this.rdInputManual = new System.Windows.Forms.RadioButton();
            this.nudTopCount = new System.Windows.Forms.NumericUpDown();
            this.lblTopCount = new System.Windows.Forms.Label();
            this.rdInputAuto = new System.Windows.Forms.RadioButton();
            this.grpAdvanced = new System.Windows.Forms.GroupBox();
            this.chkOthersPst = new System.Windows.Forms.CheckBox();
            this.chkUnknownPst = new System.Windows.Forms.CheckBox();
            this.chkCaseInsensitive = new System.Windows.Forms.CheckBox();
            this.grpOutput = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.cmbNaming = new System.Windows.Forms.ComboBox();
            this.lblNaming = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnStartSplit = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpSelection.SuspendLayout();
            this.grpInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTopCount)).BeginInit();
            this.grpAdvanced.SuspendLayout();
            this.grpOutput.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHint
            // 
            this.lblHint.BackColor = System.Drawing.Color.Transparent;
            this.lblHint.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblHint.Location = new System.Drawing.Point(12, 9);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(548, 28);
            this.lblHint.TabIndex = 0;
            this.lblHint.Text = "Source PST is chosen on the main screen. Configure sender/recipient rules and out" +
                "put here.";
            // 
            // grpSelection
            // 
            this.grpSelection.BackColor = System.Drawing.Color.Transparent;
            this.grpSelection.Controls.Add(this.rdBoth);
            this.grpSelection.Controls.Add(this.rdByRecipient);
            this.grpSelection.Controls.Add(this.rdBySender);
            this.grpSelection.Location = new System.Drawing.Point(12, 40);
            this.grpSelection.Name = "grpSelection";
            this.grpSelection.Size = new System.Drawing.Size(548, 100);
            this.grpSelection.TabIndex = 1;
            this.grpSelection.TabStop = false;
            this.grpSelection.Text = "Selection mode";
            // 
            // rdBoth
            // 
            this.rdBoth.AutoSize = true;
            this.rdBoth.Location = new System.Drawing.Point(16, 72);
            this.rdBoth.Name = "rdBoth";
            this.rdBoth.Size = new System.Drawing.Size(47, 17);
            this.rdBoth.TabIndex = 2;
            this.rdBoth.Text = "Both";
            this.rdBoth.UseVisualStyleBackColor = true;
            // 
            // rdByRecipient
            // 
            this.rdByRecipient.AutoSize = true;
            this.rdByRecipient.Location = new System.Drawing.Point(16, 48);
            this.rdByRecipient.Name = "rdByRecipient";
            this.rdByRecipient.Size = new System.Drawing.Size(186, 17);
            this.rdByRecipient.TabIndex = 1;
            this.rdByRecipient.Text = "Split by Recipient (To / CC / BCC)";
            this.rdByRecipient.UseVisualStyleBackColor = true;
            // 
            // rdBySender
            // 
            this.rdBySender.AutoSize = true;
            this.rdBySender.Checked = true;
            this.rdBySender.Location = new System.Drawing.Point(16, 24);
            this.rdBySender.Name = "rdBySender";
            this.rdBySender.Size = new System.Drawing.Size(128, 17);
            this.rdBySender.TabIndex = 0;
            this.rdBySender.TabStop = true;
            this.rdBySender.Text = "Split by Sender (From)";
            this.rdBySender.UseVisualStyleBackColor = true;
            // 
            // grpInput
            // 
            this.grpInput.BackColor = System.Drawing.Color.Transparent;
            this.grpInput.Controls.Add(this.txtDomain);
            this.grpInput.Controls.Add(this.lblDomainLines);
            this.grpInput.Controls.Add(this.rdInputDomain);
            this.grpInput.Controls.Add(this.txtManual);
            this.grpInput.Controls.Add(this.lblManualLines);
            this.grpInput.Controls.Add(this.rdInputManual);
            this.grpInput.Controls.Add(this.nudTopCount);
            this.grpInput.Controls.Add(this.lblTopCount);
            this.grpInput.Controls.Add(this.rdInputAuto);
            this.grpInput.Location = new System.Drawing.Point(12, 146);
            this.grpInput.Name = "grpInput";
            this.grpInput.Size = new System.Drawing.Size(548, 288);
            this.grpInput.TabIndex = 2;
            this.grpInput.TabStop = false;
            this.grpInput.Text = "Input mode";
            // 
            // txtDomain
            // 
            this.txtDomain.Enabled = false;
            this.txtDomain.Location = new System.Drawing.Point(16, 208);
            this.txtDomain.Multiline = true;
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDomain.Size = new System.Drawing.Size(516, 68);
            this.txtDomain.TabIndex = 8;
            // 
            // lblDomainLines
            // 
            this.lblDomainLines.AutoSize = true;
            this.lblDomainLines.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblDomainLines.Location = new System.Drawing.Point(34, 190);
            this.lblDomainLines.Name = "lblDomainLines";
            this.lblDomainLines.Size = new System.Drawing.Size(178, 13);
            this.lblDomainLines.TabIndex = 7;
            this.lblDomainLines.Text = "One entry per line (e.g. @gmail.com)";
            // 
            // rdInputDomain
            // 
            this.rdInputDomain.AutoSize = true;
            this.rdInputDomain.Location = new System.Drawing.Point(16, 170);
            this.rdInputDomain.Name = "rdInputDomain";
            this.rdInputDomain.Size = new System.Drawing.Size(96, 17);
            this.rdInputDomain.TabIndex = 6;
            this.rdInputDomain.Text = "Domain-based:";
            this.rdInputDomain.UseVisualStyleBackColor = true;
            this.rdInputDomain.CheckedChanged += new System.EventHandler(this.InputMode_CheckedChanged);
            // 
            // txtManual
            // 
            this.txtManual.Enabled = false;
            this.txtManual.Location = new System.Drawing.Point(16, 90);
            this.txtManual.Multiline = true;
            this.txtManual.Name = "txtManual";
            this.txtManual.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtManual.Size = new System.Drawing.Size(516, 72);
            this.txtManual.TabIndex = 5;
            // 
            // lblManualLines
            // 
            this.lblManualLines.AutoSize = true;
            this.lblManualLines.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblManualLines.Location = new System.Drawing.Point(34, 72);
            this.lblManualLines.Name = "lblManualLines";
            this.lblManualLines.Size = new System.Drawing.Size(228, 13);
            this.lblManualLines.TabIndex = 4;
            this.lblManualLines.Text = "One email per line (e.g. email1@company.com)";
            // 
            // rdInputManual
            // 
            this.rdInputManual.AutoSize = true;
            this.rdInputManual.Location = new System.Drawing.Point(16, 52);
            this.rdInputManual.Name = "rdInputManual";
            this.rdInputManual.Size = new System.Drawing.Size(78, 17);
            this.rdInputManual.TabIndex = 3;
            this.rdInputManual.Text = "Manual list:";
            this.rdInputManual.UseVisualStyleBackColor = true;
            this.rdInputManual.CheckedChanged += new System.EventHandler(this.InputMode_CheckedChanged);
            // 
            // nudTopCount
            // 
            this.nudTopCount.Location = new System.Drawing.Point(286, 22);
            this.nudTopCount.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudTopCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTopCount.Name = "nudTopCount";
            this.nudTopCount.Size = new System.Drawing.Size(55, 20);
            this.nudTopCount.TabIndex = 2;
            this.nudTopCount.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // lblTopCount
            // 
            this.lblTopCount.AutoSize = true;
            this.lblTopCount.Location = new System.Drawing.Point(220, 26);
            this.lblTopCount.Name = "lblTopCount";
            this.lblTopCount.Size = new System.Drawing.Size(59, 13);
            this.lblTopCount.TabIndex = 1;
            this.lblTopCount.Text = "Top count:";
            // 
            // rdInputAuto
            // 
            this.rdInputAuto.AutoSize = true;
            this.rdInputAuto.Checked = true;
            this.rdInputAuto.Location = new System.Drawing.Point(16, 24);
            this.rdInputAuto.Name = "rdInputAuto";
            this.rdInputAuto.Size = new System.Drawing.Size(144, 17);
            this.rdInputAuto.TabIndex = 0;
            this.rdInputAuto.TabStop = true;
            this.rdInputAuto.Text = "Auto-detect (top senders)";
            this.rdInputAuto.UseVisualStyleBackColor = true;
            this.rdInputAuto.CheckedChanged += new System.EventHandler(this.InputMode_CheckedChanged);
            // 
            // grpAdvanced
            // 
            this.grpAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.grpAdvanced.Controls.Add(this.chkOthersPst);
            this.grpAdvanced.Controls.Add(this.chkUnknownPst);
            this.grpAdvanced.Controls.Add(this.chkCaseInsensitive);
            this.grpAdvanced.Location = new System.Drawing.Point(12, 440);
            this.grpAdvanced.Name = "grpAdvanced";
            this.grpAdvanced.Size = new System.Drawing.Size(548, 92);
            this.grpAdvanced.TabIndex = 3;
            this.grpAdvanced.TabStop = false;
            this.grpAdvanced.Text = "Advanced";
            // 
            // chkOthersPst
            // 
            this.chkOthersPst.AutoSize = true;
            this.chkOthersPst.Location = new System.Drawing.Point(16, 64);
            this.chkOthersPst.Name = "chkOthersPst";
            this.chkOthersPst.Size = new System.Drawing.Size(202, 17);
            this.chkOthersPst.TabIndex = 2;
            this.chkOthersPst.Text = "Group small senders into \"Others.pst\"";
            this.chkOthersPst.UseVisualStyleBackColor = true;
            // 
            // chkUnknownPst
            // 
            this.chkUnknownPst.AutoSize = true;
            this.chkUnknownPst.Checked = true;
            this.chkUnknownPst.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUnknownPst.Location = new System.Drawing.Point(16, 44);
            this.chkUnknownPst.Name = "chkUnknownPst";
            this.chkUnknownPst.Size = new System.Drawing.Size(228, 17);
            this.chkUnknownPst.TabIndex = 1;
            this.chkUnknownPst.Text = "Include unknown senders → Unknown.pst";
            this.chkUnknownPst.UseVisualStyleBackColor = true;
            // 
            // chkCaseInsensitive
            // 
            this.chkCaseInsensitive.AutoSize = true;
            this.chkCaseInsensitive.Checked = true;
            this.chkCaseInsensitive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCaseInsensitive.Location = new System.Drawing.Point(16, 24);
            this.chkCaseInsensitive.Name = "chkCaseInsensitive";
            this.chkCaseInsensitive.Size = new System.Drawing.Size(134, 17);
            this.chkCaseInsensitive.TabIndex = 0;
            this.chkCaseInsensitive.Text = "Case insensitive match";
            this.chkCaseInsensitive.UseVisualStyleBackColor = true;
            // 
            // grpOutput
            // 
            this.grpOutput.BackColor = System.Drawing.Color.Transparent;
            this.grpOutput.Controls.Add(this.btnBrowse);
            this.grpOutput.Controls.Add(this.txtOutput);
            this.grpOutput.Controls.Add(this.lblOutput);
            this.grpOutput.Controls.Add(this.cmbNaming);
            this.grpOutput.Controls.Add(this.lblNaming);
            this.grpOutput.Location = new System.Drawing.Point(12, 538);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(548, 128);
            this.grpOutput.TabIndex = 4;
            this.grpOutput.TabStop = false;
            this.grpOutput.Text = "Output";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(438, 73);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(80, 24);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(16, 76);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(410, 20);
            this.txtOutput.TabIndex = 3;
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(14, 56);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(85, 13);
            this.lblOutput.TabIndex = 2;
            this.lblOutput.Text = "Output directory:";
            // 
            // cmbNaming
            // 
            this.cmbNaming.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNaming.FormattingEnabled = true;
            this.cmbNaming.Items.AddRange(new object[] {
            "sender_*.pst (e.g. sender_john.pst)",
            "domain_*.pst (e.g. domain_company.pst)"});
            this.cmbNaming.Location = new System.Drawing.Point(100, 20);
            this.cmbNaming.Name = "cmbNaming";
            this.cmbNaming.Size = new System.Drawing.Size(430, 21);
            this.cmbNaming.TabIndex = 1;
            // 
            // lblNaming
            // 
            this.lblNaming.AutoSize = true;
            this.lblNaming.Location = new System.Drawing.Point(14, 24);
            this.lblNaming.Name = "lblNaming";
            this.lblNaming.Size = new System.Drawing.Size(63, 13);
            this.lblNaming.TabIndex = 0;
            this.lblNaming.Text = "File naming:";
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(28, 7);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(88, 28);
            this.btnBack.TabIndex = 5;
            this.btnBack.Text = "<< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnStartSplit
            // 
            this.btnStartSplit.Location = new System.Drawing.Point(216, 7);
            this.btnStartSplit.Name = "btnStartSplit";
            this.btnStartSplit.Size = new System.Drawing.Size(188, 28);
            this.btnStartSplit.TabIndex = 6;
            this.btnStartSplit.Text = "Start split";
            this.btnStartSplit.UseVisualStyleBackColor = true;
            this.btnStartSplit.Click += new System.EventHandler(this.btnStartSplit_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btnStartSplit);
            this.panel1.Controls.Add(this.btnBack);
            this.panel1.Location = new System.Drawing.Point(-15, 681);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(598, 41);
            this.panel1.TabIndex = 7;
            // 
            // FrmSplitBySenderRecipient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(583, 722);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grpOutput);
            this.Controls.Add(this.grpAdvanced);
            this.Controls.Add(this.grpInput);
            this.Controls.Add(this.grpSelection);
            this.Controls.Add(this.lblHint);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSplitBySenderRecipient";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Split PST - By Sender / Recipient";
            this.Load += new System.EventHandler(this.FrmSplitBySenderRecipient_Load);
            this.grpSelection.ResumeLayout(false);
            this.grpSelection.PerformLayout();
            this.grpInput.ResumeLayout(false);
            this.grpInput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTopCount)).EndInit();
            this.grpAdvanced.ResumeLayout(false);
            this.grpAdvanced.PerformLayout();
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
