namespace SplitTool
{
    partial class FrmSplitByCategoryTag
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSplitByCategoryTag));
            this.lblHint = new System.Windows.Forms.Label();
            this.grpSource = new System.Windows.Forms.GroupBox();
            this.txtCustomTags = new System.Windows.Forms.TextBox();
            this.lblCustomLines = new System.Windows.Forms.Label();
            this.rdCustomTags = new System.Windows.Forms.RadioButton();
            this.rdOutlookCategories = new System.Windows.Forms.RadioButton();
            this.grpBehavior = new System.Windows.Forms.GroupBox();
            this.rdFirstMatchOnly = new System.Windows.Forms.RadioButton();
            this.rdDuplicateEach = new System.Windows.Forms.RadioButton();
            this.lblMultiIntro = new System.Windows.Forms.Label();
            this.grpMissing = new System.Windows.Forms.GroupBox();
            this.chkUncategorized = new System.Windows.Forms.CheckBox();
            this.grpOutput = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.lblNamingNote = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnStartSplit = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpSource.SuspendLayout();
            this.grpBehavior.SuspendLayout();
            this.grpMissing.SuspendLayout();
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
            this.lblHint.Text = "Source PST is chosen on the main screen. Choose category source and output here.";
            // 
            // grpSource
            // 
            this.grpSource.BackColor = System.Drawing.Color.Transparent;
            this.grpSource.Controls.Add(this.txtCustomTags);
            this.grpSource.Controls.Add(this.lblCustomLines);
            this.grpSource.Controls.Add(this.rdCustomTags);
            this.grpSource.Controls.Add(this.rdOutlookCategories);
            this.grpSource.Location = new System.Drawing.Point(12, 40);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new System.Drawing.Size(548, 200);
            this.grpSource.TabIndex = 1;
            this.grpSource.TabStop = false;
            this.grpSource.Text = "Category source";
            // 
            // txtCustomTags
            // 
            this.txtCustomTags.Enabled = false;
            this.txtCustomTags.Location = new System.Drawing.Point(16, 92);
            this.txtCustomTags.Multiline = true;
            this.txtCustomTags.Name = "txtCustomTags";
            this.txtCustomTags.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCustomTags.Size = new System.Drawing.Size(516, 96);
            this.txtCustomTags.TabIndex = 3;
            // 
            // lblCustomLines
            // 
            this.lblCustomLines.AutoSize = true;
            this.lblCustomLines.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCustomLines.Location = new System.Drawing.Point(34, 72);
            this.lblCustomLines.Name = "lblCustomLines";
            this.lblCustomLines.Size = new System.Drawing.Size(221, 13);
            this.lblCustomLines.TabIndex = 2;
            this.lblCustomLines.Text = "One tag per line (e.g. HR, Finance, Project-A)";
            // 
            // rdCustomTags
            // 
            this.rdCustomTags.AutoSize = true;
            this.rdCustomTags.Location = new System.Drawing.Point(16, 48);
            this.rdCustomTags.Name = "rdCustomTags";
            this.rdCustomTags.Size = new System.Drawing.Size(126, 17);
            this.rdCustomTags.TabIndex = 1;
            this.rdCustomTags.Text = "Custom tags (manual)";
            this.rdCustomTags.UseVisualStyleBackColor = true;
            this.rdCustomTags.CheckedChanged += new System.EventHandler(this.Source_CheckedChanged);
            // 
            // rdOutlookCategories
            // 
            this.rdOutlookCategories.AutoSize = true;
            this.rdOutlookCategories.Checked = true;
            this.rdOutlookCategories.Location = new System.Drawing.Point(16, 24);
            this.rdOutlookCategories.Name = "rdOutlookCategories";
            this.rdOutlookCategories.Size = new System.Drawing.Size(114, 17);
            this.rdOutlookCategories.TabIndex = 0;
            this.rdOutlookCategories.TabStop = true;
            this.rdOutlookCategories.Text = "Outlook categories";
            this.rdOutlookCategories.UseVisualStyleBackColor = true;
            this.rdOutlookCategories.CheckedChanged += new System.EventHandler(this.Source_CheckedChanged);
            // 
            // grpBehavior
            // 
            this.grpBehavior.BackColor = System.Drawing.Color.Transparent;
            this.grpBehavior.Controls.Add(this.rdFirstMatchOnly);
            this.grpBehavior.Controls.Add(this.rdDuplicateEach);
            this.grpBehavior.Controls.Add(this.lblMultiIntro);
            this.grpBehavior.Location = new System.Drawing.Point(12, 246);
            this.grpBehavior.Name = "grpBehavior";
            this.grpBehavior.Size = new System.Drawing.Size(548, 108);
            this.grpBehavior.TabIndex = 2;
            this.grpBehavior.TabStop = false;
            this.grpBehavior.Text = "Behavior";
            // 
            // rdFirstMatchOnly
            // 
            this.rdFirstMatchOnly.AutoSize = true;
            this.rdFirstMatchOnly.Location = new System.Drawing.Point(16, 72);
            this.rdFirstMatchOnly.Name = "rdFirstMatchOnly";
            this.rdFirstMatchOnly.Size = new System.Drawing.Size(98, 17);
            this.rdFirstMatchOnly.TabIndex = 2;
            this.rdFirstMatchOnly.Text = "First match only";
            this.rdFirstMatchOnly.UseVisualStyleBackColor = true;
            // 
            // rdDuplicateEach
            // 
            this.rdDuplicateEach.AutoSize = true;
            this.rdDuplicateEach.Checked = true;
            this.rdDuplicateEach.Location = new System.Drawing.Point(16, 48);
            this.rdDuplicateEach.Name = "rdDuplicateEach";
            this.rdDuplicateEach.Size = new System.Drawing.Size(263, 17);
            this.rdDuplicateEach.TabIndex = 1;
            this.rdDuplicateEach.TabStop = true;
            this.rdDuplicateEach.Text = "Duplicate in multiple PSTs (one copy per category)";
            this.rdDuplicateEach.UseVisualStyleBackColor = true;
            // 
            // lblMultiIntro
            // 
            this.lblMultiIntro.AutoSize = true;
            this.lblMultiIntro.Location = new System.Drawing.Point(14, 24);
            this.lblMultiIntro.Name = "lblMultiIntro";
            this.lblMultiIntro.Size = new System.Drawing.Size(188, 13);
            this.lblMultiIntro.TabIndex = 0;
            this.lblMultiIntro.Text = "If an item has multiple categories/tags:";
            // 
            // grpMissing
            // 
            this.grpMissing.BackColor = System.Drawing.Color.Transparent;
            this.grpMissing.Controls.Add(this.chkUncategorized);
            this.grpMissing.Location = new System.Drawing.Point(12, 360);
            this.grpMissing.Name = "grpMissing";
            this.grpMissing.Size = new System.Drawing.Size(548, 56);
            this.grpMissing.TabIndex = 3;
            this.grpMissing.TabStop = false;
            this.grpMissing.Text = "Handling missing";
            // 
            // chkUncategorized
            // 
            this.chkUncategorized.AutoSize = true;
            this.chkUncategorized.Checked = true;
            this.chkUncategorized.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUncategorized.Location = new System.Drawing.Point(16, 24);
            this.chkUncategorized.Name = "chkUncategorized";
            this.chkUncategorized.Size = new System.Drawing.Size(213, 17);
            this.chkUncategorized.TabIndex = 0;
            this.chkUncategorized.Text = "No category / tag → Uncategorized.pst";
            this.chkUncategorized.UseVisualStyleBackColor = true;
            // 
            // grpOutput
            // 
            this.grpOutput.BackColor = System.Drawing.Color.Transparent;
            this.grpOutput.Controls.Add(this.btnBrowse);
            this.grpOutput.Controls.Add(this.txtOutput);
            this.grpOutput.Controls.Add(this.lblOutput);
            this.grpOutput.Controls.Add(this.lblNamingNote);
            this.grpOutput.Location = new System.Drawing.Point(12, 422);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(548, 128);
            this.grpOutput.TabIndex = 4;
            this.grpOutput.TabStop = false;
            this.grpOutput.Text = "Output";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(438, 77);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(80, 24);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Location = new System.Drawing.Point(16, 80);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(410, 20);
            this.txtOutput.TabIndex = 2;
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(14, 60);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(85, 13);
            this.lblOutput.TabIndex = 1;
            this.lblOutput.Text = "Output directory:";
            // 
            // lblNamingNote
            // 
            this.lblNamingNote.Location = new System.Drawing.Point(14, 20);
            this.lblNamingNote.Name = "lblNamingNote";
            this.lblNamingNote.Size = new System.Drawing.Size(518, 32);
            this.lblNamingNote.TabIndex = 0;
            this.lblNamingNote.Text = "Naming: one PST per category (sanitized), e.g. HR.pst, Finance.pst.";
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(28, 10);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(88, 28);
            this.btnBack.TabIndex = 5;
            this.btnBack.Text = "<< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnStartSplit
            // 
            this.btnStartSplit.Location = new System.Drawing.Point(213, 10);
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
            this.panel1.Controls.Add(this.btnBack);
            this.panel1.Controls.Add(this.btnStartSplit);
            this.panel1.Location = new System.Drawing.Point(-5, 561);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(589, 45);
            this.panel1.TabIndex = 8;
            // 
            // FrmSplitByCategoryTag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(584, 606);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grpOutput);
            this.Controls.Add(this.grpMissing);
            this.Controls.Add(this.grpBehavior);
            this.Controls.Add(this.grpSource);
            this.Controls.Add(this.lblHint);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSplitByCategoryTag";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Split PST - By Category / Tag";
            this.Load += new System.EventHandler(this.FrmSplitByCategoryTag_Load);
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            this.grpBehavior.ResumeLayout(false);
            this.grpBehavior.PerformLayout();
            this.grpMissing.ResumeLayout(false);
            this.grpMissing.PerformLayout();
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.GroupBox grpSource;
        private System.Windows.Forms.RadioButton rdOutlookCategories;
        private System.Windows.Forms.RadioButton rdCustomTags;
        private System.Windows.Forms.Label lblCustomLines;
        private System.Windows.Forms.TextBox txtCustomTags;
        private System.Windows.Forms.GroupBox grpBehavior;
        private System.Windows.Forms.Label lblMultiIntro;
        private System.Windows.Forms.RadioButton rdDuplicateEach;
        private System.Windows.Forms.RadioButton rdFirstMatchOnly;
        private System.Windows.Forms.GroupBox grpMissing;
        private System.Windows.Forms.CheckBox chkUncategorized;
        private System.Windows.Forms.GroupBox grpOutput;
        private System.Windows.Forms.Label lblNamingNote;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnStartSplit;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.IContainer components = null;
    }
}
