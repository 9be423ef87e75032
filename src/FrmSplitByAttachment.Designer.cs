namespace SplitTool
{
	partial class FrmSplitByAttachment
	{
		private global::System.ComponentModel.IContainer components = null;
		private global::System.Windows.Forms.Label lblHint;
		private global::System.Windows.Forms.GroupBox grpConditions;
		private global::System.Windows.Forms.RadioButton rdHasAttachments;
		private global::System.Windows.Forms.RadioButton rdNoAttachments;
		private global::System.Windows.Forms.RadioButton rdGreaterThanMb;
		private global::System.Windows.Forms.RadioButton rdLessThanMb;
		private global::System.Windows.Forms.NumericUpDown nudThresholdMb;
		private global::System.Windows.Forms.Label lblThresholdMb;
		private global::System.Windows.Forms.GroupBox grpAdvanced;
		private global::System.Windows.Forms.CheckBox chkIncludeInline;
		private global::System.Windows.Forms.CheckBox chkFilterByType;
		private global::System.Windows.Forms.Label lblExtHint;
		private global::System.Windows.Forms.TextBox txtExtensions;
		private global::System.Windows.Forms.GroupBox grpOutput;
		private global::System.Windows.Forms.Label lblNamingNote;
		private global::System.Windows.Forms.Label lblOutput;
		private global::System.Windows.Forms.TextBox txtOutput;
		private global::System.Windows.Forms.Button btnBrowse;
		private global::System.Windows.Forms.Button btnBack;
		private global::System.Windows.Forms.Button btnStartSplit;
		private global::System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private global::System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(FrmSplitByAttachment));
			this.lblHint = new global::System.Windows.Forms.Label();
			this.grpConditions = new global::System.Windows.Forms.GroupBox();
			this.lblThresholdMb = new global::System.Windows.Forms.Label();
			this.nudThresholdMb = new global::System.Windows.Forms.NumericUpDown();
			this.rdLessThanMb = new global::System.Windows.Forms.RadioButton();
			this.rdGreaterThanMb = new global::System.Windows.Forms.RadioButton();
			this.rdNoAttachments = new global::System.Windows.Forms.RadioButton();
			this.rdHasAttachments = new global::System.Windows.Forms.RadioButton();
			this.grpAdvanced = new global::System.Windows.Forms.GroupBox();
			this.txtExtensions = new global::System.Windows.Forms.TextBox();
			this.lblExtHint = new global::System.Windows.Forms.Label();
			this.chkFilterByType = new global::System.Windows.Forms.CheckBox();
			this.chkIncludeInline = new global::System.Windows.Forms.CheckBox();
			this.grpOutput = new global::System.Windows.Forms.GroupBox();
			this.btnBrowse = new global::System.Windows.Forms.Button();
			this.txtOutput = new global::System.Windows.Forms.TextBox();
			this.lblOutput = new global::System.Windows.Forms.Label();
			this.lblNamingNote = new global::System.Windows.Forms.Label();
			this.btnBack = new global::System.Windows.Forms.Button();
			this.btnStartSplit = new global::System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new global::System.Windows.Forms.FolderBrowserDialog();
			this.panel1 = new global::System.Windows.Forms.Panel();
			this.grpConditions.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)(this.nudThresholdMb)).BeginInit();
			this.grpAdvanced.SuspendLayout();
			this.grpOutput.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// lblHint
			//
			this.lblHint.BackColor = global::System.Drawing.Color.Transparent;
			this.lblHint.ForeColor = global::System.Drawing.Color.DarkGreen;
			this.lblHint.Location = new global::System.Drawing.Point(12, 9);
			this.lblHint.Name = "lblHint";
			this.lblHint.Size = new global::System.Drawing.Size(548, 28);
			this.lblHint.TabIndex = 0;
			this.lblHint.Text = "Source PST is chosen on the main screen. Set attachment rules and output here.";
			//
			// grpConditions
			//
			this.grpConditions.BackColor = global::System.Drawing.Color.Transparent;
			this.grpConditions.Controls.Add(this.lblThresholdMb);
			this.grpConditions.Controls.Add(this.nudThresholdMb);
			this.grpConditions.Controls.Add(this.rdLessThanMb);
			this.grpConditions.Controls.Add(this.rdGreaterThanMb);
			this.grpConditions.Controls.Add(this.rdNoAttachments);
			this.grpConditions.Controls.Add(this.rdHasAttachments);
			this.grpConditions.Location = new global::System.Drawing.Point(12, 40);
			this.grpConditions.Name = "grpConditions";
			this.grpConditions.Size = new global::System.Drawing.Size(548, 184);
			this.grpConditions.TabIndex = 1;
			this.grpConditions.TabStop = false;
			this.grpConditions.Text = "Conditions";
			//
			// lblThresholdMb
			//
			this.lblThresholdMb.AutoSize = true;
			this.lblThresholdMb.Enabled = false;
			this.lblThresholdMb.Location = new global::System.Drawing.Point(16, 132);
			this.lblThresholdMb.Name = "lblThresholdMb";
			this.lblThresholdMb.Size = new global::System.Drawing.Size(76, 13);
			this.lblThresholdMb.TabIndex = 5;
			this.lblThresholdMb.Text = "Threshold MB:";
			//
			// nudThresholdMb
			//
			this.nudThresholdMb.DecimalPlaces = 2;
			this.nudThresholdMb.Enabled = false;
			this.nudThresholdMb.Location = new global::System.Drawing.Point(108, 128);
			this.nudThresholdMb.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.nudThresholdMb.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
			this.nudThresholdMb.Name = "nudThresholdMb";
			this.nudThresholdMb.Size = new global::System.Drawing.Size(88, 20);
			this.nudThresholdMb.TabIndex = 4;
			this.nudThresholdMb.Value = new decimal(new int[] { 5, 0, 0, 0 });
			//
			// rdLessThanMb
			//
			this.rdLessThanMb.AutoSize = true;
			this.rdLessThanMb.Location = new global::System.Drawing.Point(16, 100);
			this.rdLessThanMb.Name = "rdLessThanMb";
			this.rdLessThanMb.Size = new global::System.Drawing.Size(93, 17);
			this.rdLessThanMb.TabIndex = 3;
			this.rdLessThanMb.Text = "Size: less than";
			this.rdLessThanMb.UseVisualStyleBackColor = true;
			this.rdLessThanMb.CheckedChanged += new global::System.EventHandler(this.Condition_CheckedChanged);
			//
			// rdGreaterThanMb
			//
			this.rdGreaterThanMb.AutoSize = true;
			this.rdGreaterThanMb.Location = new global::System.Drawing.Point(16, 76);
			this.rdGreaterThanMb.Name = "rdGreaterThanMb";
			this.rdGreaterThanMb.Size = new global::System.Drawing.Size(108, 17);
			this.rdGreaterThanMb.TabIndex = 2;
			this.rdGreaterThanMb.Text = "Size: greater than";
			this.rdGreaterThanMb.UseVisualStyleBackColor = true;
			this.rdGreaterThanMb.CheckedChanged += new global::System.EventHandler(this.Condition_CheckedChanged);
			//
			// rdNoAttachments
			//
			this.rdNoAttachments.AutoSize = true;
			this.rdNoAttachments.Location = new global::System.Drawing.Point(16, 48);
			this.rdNoAttachments.Name = "rdNoAttachments";
			this.rdNoAttachments.Size = new global::System.Drawing.Size(100, 17);
			this.rdNoAttachments.TabIndex = 1;
			this.rdNoAttachments.Text = "No attachments";
			this.rdNoAttachments.UseVisualStyleBackColor = true;
			this.rdNoAttachments.CheckedChanged += new global::System.EventHandler(this.Condition_CheckedChanged);
			//
			// rdHasAttachments
			//
			this.rdHasAttachments.AutoSize = true;
			this.rdHasAttachments.Checked = true;
			this.rdHasAttachments.Location = new global::System.Drawing.Point(16, 24);
			this.rdHasAttachments.Name = "rdHasAttachments";
			this.rdHasAttachments.Size = new global::System.Drawing.Size(105, 17);
			this.rdHasAttachments.TabIndex = 0;
			this.rdHasAttachments.TabStop = true;
			this.rdHasAttachments.Text = "Has attachments";
			this.rdHasAttachments.UseVisualStyleBackColor = true;
			this.rdHasAttachments.CheckedChanged += new global::System.EventHandler(this.Condition_CheckedChanged);
			//
			// grpAdvanced
			//
			this.grpAdvanced.BackColor = global::System.Drawing.Color.Transparent;
			this.grpAdvanced.Controls.Add(this.txtExtensions);
			this.grpAdvanced.Controls.Add(this.lblExtHint);
			this.grpAdvanced.Controls.Add(this.chkFilterByType);
			this.grpAdvanced.Controls.Add(this.chkIncludeInline);
			this.grpAdvanced.Location = new global::System.Drawing.Point(12, 230);
			this.grpAdvanced.Name = "grpAdvanced";
			this.grpAdvanced.Size = new global::System.Drawing.Size(548, 156);
			this.grpAdvanced.TabIndex = 2;
			this.grpAdvanced.TabStop = false;
			this.grpAdvanced.Text = "Advanced";
			//
			// txtExtensions
			//
			this.txtExtensions.Enabled = false;
			this.txtExtensions.Location = new global::System.Drawing.Point(16, 96);
			this.txtExtensions.Name = "txtExtensions";
			this.txtExtensions.Size = new global::System.Drawing.Size(516, 20);
			this.txtExtensions.TabIndex = 3;
			//
			// lblExtHint
			//
			this.lblExtHint.AutoSize = true;
			this.lblExtHint.ForeColor = global::System.Drawing.SystemColors.GrayText;
			this.lblExtHint.Location = new global::System.Drawing.Point(34, 76);
			this.lblExtHint.Name = "lblExtHint";
			this.lblExtHint.Size = new global::System.Drawing.Size(192, 13);
			this.lblExtHint.TabIndex = 2;
			this.lblExtHint.Text = "Comma-separated, e.g. .pdf, .docx, .jpg";
			//
			// chkFilterByType
			//
			this.chkFilterByType.AutoSize = true;
			this.chkFilterByType.Location = new global::System.Drawing.Point(16, 52);
			this.chkFilterByType.Name = "chkFilterByType";
			this.chkFilterByType.Size = new global::System.Drawing.Size(88, 17);
			this.chkFilterByType.TabIndex = 1;
			this.chkFilterByType.Text = "Filter by type:";
			this.chkFilterByType.UseVisualStyleBackColor = true;
			this.chkFilterByType.CheckedChanged += new global::System.EventHandler(this.chkFilterByType_CheckedChanged);
			//
			// chkIncludeInline
			//
			this.chkIncludeInline.AutoSize = true;
			this.chkIncludeInline.Location = new global::System.Drawing.Point(16, 24);
			this.chkIncludeInline.Name = "chkIncludeInline";
			this.chkIncludeInline.Size = new global::System.Drawing.Size(149, 17);
			this.chkIncludeInline.TabIndex = 0;
			this.chkIncludeInline.Text = "Include inline attachments";
			this.chkIncludeInline.UseVisualStyleBackColor = true;
			//
			// grpOutput
			//
			this.grpOutput.BackColor = global::System.Drawing.Color.Transparent;
			this.grpOutput.Controls.Add(this.btnBrowse);
			this.grpOutput.Controls.Add(this.txtOutput);
			this.grpOutput.Controls.Add(this.lblOutput);
			this.grpOutput.Controls.Add(this.lblNamingNote);
			this.grpOutput.Location = new global::System.Drawing.Point(12, 392);
			this.grpOutput.Name = "grpOutput";
			this.grpOutput.Size = new global::System.Drawing.Size(548, 128);
			this.grpOutput.TabIndex = 3;
			this.grpOutput.TabStop = false;
			this.grpOutput.Text = "Output";
			//
			// btnBrowse
			//
			this.btnBrowse.Location = new global::System.Drawing.Point(438, 77);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new global::System.Drawing.Size(80, 24);
			this.btnBrowse.TabIndex = 3;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new global::System.EventHandler(this.btnBrowse_Click);
			//
			// txtOutput
			//
			this.txtOutput.Location = new global::System.Drawing.Point(16, 80);
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.Size = new global::System.Drawing.Size(410, 20);
			this.txtOutput.TabIndex = 2;
			//
			// lblOutput
			//
			this.lblOutput.AutoSize = true;
			this.lblOutput.Location = new global::System.Drawing.Point(14, 60);
			this.lblOutput.Name = "lblOutput";
			this.lblOutput.Size = new global::System.Drawing.Size(85, 13);
			this.lblOutput.TabIndex = 1;
			this.lblOutput.Text = "Output directory:";
			//
			// lblNamingNote
			//
			this.lblNamingNote.Location = new global::System.Drawing.Point(14, 20);
			this.lblNamingNote.Name = "lblNamingNote";
			this.lblNamingNote.Size = new global::System.Drawing.Size(518, 32);
			this.lblNamingNote.TabIndex = 0;
			this.lblNamingNote.Text = "Naming examples: attachments_large.pst, attachments_small.pst, no_attachments.pst.";
			//
			// btnBack
			//
			this.btnBack.Location = new global::System.Drawing.Point(21, 9);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new global::System.Drawing.Size(88, 28);
			this.btnBack.TabIndex = 4;
			this.btnBack.Text = "<< Back";
			this.btnBack.UseVisualStyleBackColor = true;
			this.btnBack.Click += new global::System.EventHandler(this.btnBack_Click);
			//
			// btnStartSplit
			//
			this.btnStartSplit.Location = new global::System.Drawing.Point(213, 9);
			this.btnStartSplit.Name = "btnStartSplit";
			this.btnStartSplit.Size = new global::System.Drawing.Size(188, 28);
			this.btnStartSplit.TabIndex = 5;
			this.btnStartSplit.Text = "Start split";
			this.btnStartSplit.UseVisualStyleBackColor = true;
			this.btnStartSplit.Click += new global::System.EventHandler(this.btnStartSplit_Click);
			//
			// panel1
			//
			this.panel1.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("panel1.BackgroundImage");
			this.panel1.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.panel1.Controls.Add(this.btnBack);
			this.panel1.Controls.Add(this.btnStartSplit);
			this.panel1.Location = new global::System.Drawing.Point(-4, 533);
			this.panel1.Name = "panel1";
			this.panel1.Size = new global::System.Drawing.Size(587, 45);
			this.panel1.TabIndex = 8;
			//
			// FrmSplitByAttachment
			//
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
			this.ClientSize = new global::System.Drawing.Size(584, 578);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.grpOutput);
			this.Controls.Add(this.grpAdvanced);
			this.Controls.Add(this.grpConditions);
			this.Controls.Add(this.lblHint);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmSplitByAttachment";
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Split PST - By Attachment";
			this.Load += new global::System.EventHandler(this.FrmSplitByAttachment_Load);
			this.grpConditions.ResumeLayout(false);
			this.grpConditions.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)(this.nudThresholdMb)).EndInit();
			this.grpAdvanced.ResumeLayout(false);
			this.grpAdvanced.PerformLayout();
			this.grpOutput.ResumeLayout(false);
			this.grpOutput.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
