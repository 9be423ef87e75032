using System.ComponentModel;
using System.Windows.Forms;

namespace SplitTool
{
    partial class FrmSplitByItemType
    {
        /// <summary>Required designer variable.</summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSplitByItemType));
            this.lblHint = new System.Windows.Forms.Label();
            this.grpTypes = new System.Windows.Forms.GroupBox();
            this.chkIncludeOther = new System.Windows.Forms.CheckBox();
            this.chkJournal = new System.Windows.Forms.CheckBox();
            this.chkNotes = new System.Windows.Forms.CheckBox();
            this.chkTasks = new System.Windows.Forms.CheckBox();
            this.chkCalendar = new System.Windows.Forms.CheckBox();
            this.chkContacts = new System.Windows.Forms.CheckBox();
            this.chkEmails = new System.Windows.Forms.CheckBox();
            this.grpBehavior = new System.Windows.Forms.GroupBox();
            this.rdCombineOnePst = new System.Windows.Forms.RadioButton();
            this.rdSeparatePerType = new System.Windows.Forms.RadioButton();
            this.grpOutput = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.lblNamingNote = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnStartSplit = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpTypes.SuspendLayout();
            this.grpBehavior.SuspendLayout();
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
            this.lblHint.Text = "Source PST is chosen on the main screen. Choose which item types to include.";
            // 
            // grpTypes
            // 
            this.grpTypes.BackColor = System.Drawing.Color.Transparent;
            this.grpTypes.Controls.Add(this.chkIncludeOther);
            this.grpTypes.Controls.Add(this.chkJournal);
            this.grpTypes.Controls.Add(this.chkNotes);
            this.grpTypes.Controls.Add(this.chkTasks);
            this.grpTypes.Controls.Add(this.chkCalendar);
            this.grpTypes.Controls.Add(this.chkContacts);
            this.grpTypes.Controls.Add(this.chkEmails);
            this.grpTypes.Location = new System.Drawing.Point(12, 40);
            this.grpTypes.Name = "grpTypes";
            this.grpTypes.Size = new System.Drawing.Size(548, 154);
            this.grpTypes.TabIndex = 1;
            this.grpTypes.TabStop = false;
            this.grpTypes.Text = "Select types";
            // 
            // chkIncludeOther
            // 
            this.chkIncludeOther.AutoSize = true;
            this.chkIncludeOther.Location = new System.Drawing.Point(16, 112);
            this.chkIncludeOther.Name = "chkIncludeOther";
            this.chkIncludeOther.Size = new System.Drawing.Size(193, 17);
            this.chkIncludeOther.TabIndex = 6;
            this.chkIncludeOther.Text = "Include other / unknown item types";
            this.chkIncludeOther.UseVisualStyleBackColor = true;
            // 
            // chkJournal
            // 
            this.chkJournal.AutoSize = true;
            this.chkJournal.Checked = true;
            this.chkJournal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkJournal.Location = new System.Drawing.Point(280, 88);
            this.chkJournal.Name = "chkJournal";
            this.chkJournal.Size = new System.Drawing.Size(60, 17);
            this.chkJournal.TabIndex = 5;
            this.chkJournal.Text = "Journal";
            this.chkJournal.UseVisualStyleBackColor = true;
            // 
            // chkNotes
            // 
            this.chkNotes.AutoSize = true;
            this.chkNotes.Checked = true;
            this.chkNotes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNotes.Location = new System.Drawing.Point(16, 88);
            this.chkNotes.Name = "chkNotes";
            this.chkNotes.Size = new System.Drawing.Size(54, 17);
            this.chkNotes.TabIndex = 4;
            this.chkNotes.Text = "Notes";
            this.chkNotes.UseVisualStyleBackColor = true;
            // 
            // chkTasks
            // 
            this.chkTasks.AutoSize = true;
            this.chkTasks.Checked = true;
            this.chkTasks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTasks.Location = new System.Drawing.Point(280, 56);
            this.chkTasks.Name = "chkTasks";
            this.chkTasks.Size = new System.Drawing.Size(55, 17);
            this.chkTasks.TabIndex = 3;
            this.chkTasks.Text = "Tasks";
            this.chkTasks.UseVisualStyleBackColor = true;
            // 
            // chkCalendar
            // 
            this.chkCalendar.AutoSize = true;
            this.chkCalendar.Checked = true;
            this.chkCalendar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCalendar.Location = new System.Drawing.Point(16, 56);
            this.chkCalendar.Name = "chkCalendar";
            this.chkCalendar.Size = new System.Drawing.Size(68, 17);
            this.chkCalendar.TabIndex = 2;
            this.chkCalendar.Text = "Calendar";
            this.chkCalendar.UseVisualStyleBackColor = true;
            // 
            // chkContacts
            // 
            this.chkContacts.AutoSize = true;
            this.chkContacts.Checked = true;
            this.chkContacts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkContacts.Location = new System.Drawing.Point(280, 24);
            this.chkContacts.Name = "chkContacts";
            this.chkContacts.Size = new System.Drawing.Size(68, 17);
            this.chkContacts.TabIndex = 1;
            this.chkContacts.Text = "Contacts";
            this.chkContacts.UseVisualStyleBackColor = true;
            // 
            // chkEmails
            // 
            this.chkEmails.AutoSize = true;
            this.chkEmails.Checked = true;
            this.chkEmails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEmails.Location = new System.Drawing.Point(16, 24);
            this.chkEmails.Name = "chkEmails";
            this.chkEmails.Size = new System.Drawing.Size(56, 17);
            this.chkEmails.TabIndex = 0;
            this.chkEmails.Text = "Emails";
            this.chkEmails.UseVisualStyleBackColor = true;
            // 
            // grpBehavior
            // 
            this.grpBehavior.BackColor = System.Drawing.Color.Transparent;
            this.grpBehavior.Controls.Add(this.rdCombineOnePst);
            this.grpBehavior.Controls.Add(this.rdSeparatePerType);
            this.grpBehavior.Location = new System.Drawing.Point(12, 200);
            this.grpBehavior.Name = "grpBehavior";
            this.grpBehavior.Size = new System.Drawing.Size(548, 76);
            this.grpBehavior.TabIndex = 2;
            this.grpBehavior.TabStop = false;
            this.grpBehavior.Text = "Behavior";
            // 
            // rdCombineOnePst
            // 
            this.rdCombineOnePst.AutoSize = true;
            this.rdCombineOnePst.Location = new System.Drawing.Point(16, 48);
            this.rdCombineOnePst.Name = "rdCombineOnePst";
            this.rdCombineOnePst.Size = new System.Drawing.Size(131, 17);
            this.rdCombineOnePst.TabIndex = 1;
            this.rdCombineOnePst.Text = "Combine into one PST";
            this.rdCombineOnePst.UseVisualStyleBackColor = true;
            // 
            // rdSeparatePerType
            // 
            this.rdSeparatePerType.AutoSize = true;
            this.rdSeparatePerType.Checked = true;
            this.rdSeparatePerType.Location = new System.Drawing.Point(16, 24);
            this.rdSeparatePerType.Name = "rdSeparatePerType";
            this.rdSeparatePerType.Size = new System.Drawing.Size(133, 17);
            this.rdSeparatePerType.TabIndex = 0;
            this.rdSeparatePerType.TabStop = true;
            this.rdSeparatePerType.Text = "Separate PST per type";
            this.rdSeparatePerType.UseVisualStyleBackColor = true;
            // 
            // grpOutput
            // 
            this.grpOutput.BackColor = System.Drawing.Color.Transparent;
            this.grpOutput.Controls.Add(this.btnBrowse);
            this.grpOutput.Controls.Add(this.txtOutput);
            this.grpOutput.Controls.Add(this.lblOutput);
            this.grpOutput.Controls.Add(this.lblNamingNote);
            this.grpOutput.Location = new System.Drawing.Point(12, 282);
            this.grpOutput.Name = "grpOutput";
            this.grpOutput.Size = new System.Drawing.Size(548, 128);
            this.grpOutput.TabIndex = 3;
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
            this.lblNamingNote.Text = "Separate mode: e.g. emails.pst, contacts.pst. Combine mode: one PST with selected types.";
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(15, 6);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(88, 28);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "<< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnStartSplit
            // 
            this.btnStartSplit.Location = new System.Drawing.Point(192, 6);
            this.btnStartSplit.Name = "btnStartSplit";
            this.btnStartSplit.Size = new System.Drawing.Size(188, 28);
            this.btnStartSplit.TabIndex = 5;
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
            this.panel1.Location = new System.Drawing.Point(0, 438);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(572, 40);
            this.panel1.TabIndex = 8;
            // 
            // FrmSplitByItemType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(573, 480);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grpOutput);
            this.Controls.Add(this.grpBehavior);
            this.Controls.Add(this.grpTypes);
            this.Controls.Add(this.lblHint);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSplitByItemType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Split PST - By Item Type";
            this.Load += new System.EventHandler(this.FrmSplitByItemType_Load);
            this.grpTypes.ResumeLayout(false);
            this.grpTypes.PerformLayout();
            this.grpBehavior.ResumeLayout(false);
            this.grpBehavior.PerformLayout();
            this.grpOutput.ResumeLayout(false);
            this.grpOutput.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.GroupBox grpTypes;
        private System.Windows.Forms.CheckBox chkEmails;
        private System.Windows.Forms.CheckBox chkIncludeOther;
        private System.Windows.Forms.CheckBox chkContacts;
        private System.Windows.Forms.CheckBox chkCalendar;
        private System.Windows.Forms.CheckBox chkTasks;
        private System.Windows.Forms.CheckBox chkNotes;
        private System.Windows.Forms.CheckBox chkJournal;
        private System.Windows.Forms.GroupBox grpBehavior;
        private System.Windows.Forms.RadioButton rdSeparatePerType;
        private System.Windows.Forms.RadioButton rdCombineOnePst;
        private System.Windows.Forms.GroupBox grpOutput;
        private System.Windows.Forms.Label lblNamingNote;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnStartSplit;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Panel panel1;
    }
}
