using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SplitTool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Release the resources used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.programToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBuyNow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLogCurrentSession = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLogPreviousSession = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdItemType = new System.Windows.Forms.RadioButton();
            this.rdSearchFilter = new System.Windows.Forms.RadioButton();
            this.rdAttachment = new System.Windows.Forms.RadioButton();
            this.rdCategoryTag = new System.Windows.Forms.RadioButton();
            this.rdSenderRecipient = new System.Windows.Forms.RadioButton();
            this.rdDateRange = new System.Windows.Forms.RadioButton();
            this.rdYear = new System.Windows.Forms.RadioButton();
            this.rdFolder = new System.Windows.Forms.RadioButton();
            this.rdSize = new System.Windows.Forms.RadioButton();
            this.btnNext = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSize = new System.Windows.Forms.TextBox();
            this.drpSize = new System.Windows.Forms.ComboBox();
            this.pnlSize = new System.Windows.Forms.Panel();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.dpSplitDate = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlFolder = new System.Windows.Forms.Panel();
            this.drpFolder = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSource = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.pnlYear = new System.Windows.Forms.Panel();
            this.chkCustom = new System.Windows.Forms.CheckBox();
            this.pnlYear1 = new System.Windows.Forms.Panel();
            this.txtToYear = new System.Windows.Forms.TextBox();
            this.txtFromYear = new System.Windows.Forms.TextBox();
            this.drpToYear = new System.Windows.Forms.ComboBox();
            this.drpFromYear = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblFolderGridHeader = new System.Windows.Forms.Label();
            this.linkSelectAllFolders = new System.Windows.Forms.LinkLabel();
            this.linkClearFolders = new System.Windows.Forms.LinkLabel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.pnlSize.SuspendLayout();
            this.pnlDate.SuspendLayout();
            this.pnlFolder.SuspendLayout();
            this.pnlYear.SuspendLayout();
            this.pnlYear1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("menuStrip1.BackgroundImage")));
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.programToolStripMenuItem,
            this.logToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(713, 24);
            this.menuStrip1.TabIndex = 100;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // programToolStripMenuItem
            // 
            this.programToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBuyNow,
            this.mnuSupport,
            this.mnuAbout});
            this.programToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.programToolStripMenuItem.Name = "programToolStripMenuItem";
            this.programToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.programToolStripMenuItem.Text = "&File";
            // 
            // mnuBuyNow
            // 
            this.mnuBuyNow.Image = ((System.Drawing.Image)(resources.GetObject("mnuBuyNow.Image")));
            this.mnuBuyNow.Name = "mnuBuyNow";
            this.mnuBuyNow.Size = new System.Drawing.Size(152, 22);
            this.mnuBuyNow.Text = "&Buy Now";
            this.mnuBuyNow.Click += new System.EventHandler(this.mnuBuyNow_Click);
            // 
            // mnuSupport
            // 
            this.mnuSupport.Image = ((System.Drawing.Image)(resources.GetObject("mnuSupport.Image")));
            this.mnuSupport.Name = "mnuSupport";
            this.mnuSupport.Size = new System.Drawing.Size(152, 22);
            this.mnuSupport.Text = "&Support";
            this.mnuSupport.Click += new System.EventHandler(this.mnuSupport_Click);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Image = ((System.Drawing.Image)(resources.GetObject("mnuAbout.Image")));
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(152, 22);
            this.mnuAbout.Text = "&About";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLogCurrentSession,
            this.mnuLogPreviousSession});
            this.logToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.logToolStripMenuItem.Text = "&Log";
            // 
            // mnuLogCurrentSession
            // 
            this.mnuLogCurrentSession.Image = ((System.Drawing.Image)(resources.GetObject("mnuLogCurrentSession.Image")));
            this.mnuLogCurrentSession.Name = "mnuLogCurrentSession";
            this.mnuLogCurrentSession.Size = new System.Drawing.Size(169, 22);
            this.mnuLogCurrentSession.Text = "&Current session...";
            this.mnuLogCurrentSession.Click += new System.EventHandler(this.mnuLogCurrentSession_Click);
            // 
            // mnuLogPreviousSession
            // 
            this.mnuLogPreviousSession.Image = ((System.Drawing.Image)(resources.GetObject("mnuLogPreviousSession.Image")));
            this.mnuLogPreviousSession.Name = "mnuLogPreviousSession";
            this.mnuLogPreviousSession.Size = new System.Drawing.Size(169, 22);
            this.mnuLogPreviousSession.Text = "&Previous session...";
            this.mnuLogPreviousSession.Click += new System.EventHandler(this.mnuLogPreviousSession_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(715, 75);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // txtFile
            // 
            this.txtFile.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.txtFile.Location = new System.Drawing.Point(129, 119);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(421, 20);
            this.txtFile.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 117);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "Select Source File";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.rdItemType);
            this.groupBox2.Controls.Add(this.rdSearchFilter);
            this.groupBox2.Controls.Add(this.rdAttachment);
            this.groupBox2.Controls.Add(this.rdCategoryTag);
            this.groupBox2.Controls.Add(this.rdSenderRecipient);
            this.groupBox2.Controls.Add(this.rdDateRange);
            this.groupBox2.Controls.Add(this.rdYear);
            this.groupBox2.Controls.Add(this.rdFolder);
            this.groupBox2.Controls.Add(this.rdSize);
            this.groupBox2.Location = new System.Drawing.Point(9, 149);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(691, 90);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Splitting Options";
            // 
            // rdItemType
            // 
            this.rdItemType.AutoSize = true;
            this.rdItemType.Location = new System.Drawing.Point(522, 43);
            this.rdItemType.Name = "rdItemType";
            this.rdItemType.Size = new System.Drawing.Size(109, 17);
            this.rdItemType.TabIndex = 10;
            this.rdItemType.Text = "Split by Item Type";
            this.rdItemType.UseVisualStyleBackColor = true;
            this.rdItemType.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // rdSearchFilter
            // 
            this.rdSearchFilter.AutoSize = true;
            this.rdSearchFilter.Location = new System.Drawing.Point(522, 20);
            this.rdSearchFilter.Name = "rdSearchFilter";
            this.rdSearchFilter.Size = new System.Drawing.Size(121, 17);
            this.rdSearchFilter.TabIndex = 9;
            this.rdSearchFilter.Text = "Split by Search Filter";
            this.rdSearchFilter.UseVisualStyleBackColor = true;
            this.rdSearchFilter.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // rdAttachment
            // 
            this.rdAttachment.AutoSize = true;
            this.rdAttachment.Location = new System.Drawing.Point(522, 66);
            this.rdAttachment.Name = "rdAttachment";
            this.rdAttachment.Size = new System.Drawing.Size(116, 17);
            this.rdAttachment.TabIndex = 8;
            this.rdAttachment.Text = "Split by Attachment";
            this.rdAttachment.UseVisualStyleBackColor = true;
            this.rdAttachment.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // rdCategoryTag
            // 
            this.rdCategoryTag.AutoSize = true;
            this.rdCategoryTag.Location = new System.Drawing.Point(275, 43);
            this.rdCategoryTag.Name = "rdCategoryTag";
            this.rdCategoryTag.Size = new System.Drawing.Size(134, 17);
            this.rdCategoryTag.TabIndex = 7;
            this.rdCategoryTag.Text = "Split by Category / Tag";
            this.rdCategoryTag.UseVisualStyleBackColor = true;
            this.rdCategoryTag.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // rdSenderRecipient
            // 
            this.rdSenderRecipient.AutoSize = true;
            this.rdSenderRecipient.Location = new System.Drawing.Point(275, 66);
            this.rdSenderRecipient.Name = "rdSenderRecipient";
            this.rdSenderRecipient.Size = new System.Drawing.Size(152, 17);
            this.rdSenderRecipient.TabIndex = 6;
            this.rdSenderRecipient.Text = "Split by Sender / Recipient";
            this.rdSenderRecipient.UseVisualStyleBackColor = true;
            this.rdSenderRecipient.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // rdDateRange
            // 
            this.rdDateRange.AutoSize = true;
            this.rdDateRange.Location = new System.Drawing.Point(275, 20);
            this.rdDateRange.Name = "rdDateRange";
            this.rdDateRange.Size = new System.Drawing.Size(120, 17);
            this.rdDateRange.TabIndex = 5;
            this.rdDateRange.Text = "Split by Date Range";
            this.rdDateRange.UseVisualStyleBackColor = true;
            this.rdDateRange.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // rdYear
            // 
            this.rdYear.AutoSize = true;
            this.rdYear.Location = new System.Drawing.Point(21, 66);
            this.rdYear.Name = "rdYear";
            this.rdYear.Size = new System.Drawing.Size(84, 17);
            this.rdYear.TabIndex = 3;
            this.rdYear.Text = "Split by Year";
            this.rdYear.UseVisualStyleBackColor = true;
            this.rdYear.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // rdFolder
            // 
            this.rdFolder.AutoSize = true;
            this.rdFolder.Location = new System.Drawing.Point(21, 43);
            this.rdFolder.Name = "rdFolder";
            this.rdFolder.Size = new System.Drawing.Size(91, 17);
            this.rdFolder.TabIndex = 2;
            this.rdFolder.Text = "Split by Folder";
            this.rdFolder.UseVisualStyleBackColor = true;
            this.rdFolder.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // rdSize
            // 
            this.rdSize.AutoSize = true;
            this.rdSize.Checked = true;
            this.rdSize.Location = new System.Drawing.Point(20, 20);
            this.rdSize.Name = "rdSize";
            this.rdSize.Size = new System.Drawing.Size(82, 17);
            this.rdSize.TabIndex = 0;
            this.rdSize.TabStop = true;
            this.rdSize.Text = "Split by Size";
            this.rdSize.UseVisualStyleBackColor = true;
            this.rdSize.CheckedChanged += new System.EventHandler(this.rdSize_CheckedChanged);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(275, 6);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(146, 32);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Enter Size";
            // 
            // txtSize
            // 
            this.txtSize.Location = new System.Drawing.Point(68, 10);
            this.txtSize.Name = "txtSize";
            this.txtSize.Size = new System.Drawing.Size(58, 20);
            this.txtSize.TabIndex = 11;
            // 
            // drpSize
            // 
            this.drpSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpSize.FormattingEnabled = true;
            this.drpSize.Items.AddRange(new object[] {
            "MB",
            "GB"});
            this.drpSize.Location = new System.Drawing.Point(132, 10);
            this.drpSize.Name = "drpSize";
            this.drpSize.Size = new System.Drawing.Size(51, 21);
            this.drpSize.TabIndex = 12;
            // 
            // pnlSize
            // 
            this.pnlSize.BackColor = System.Drawing.Color.Transparent;
            this.pnlSize.Controls.Add(this.txtSize);
            this.pnlSize.Controls.Add(this.drpSize);
            this.pnlSize.Controls.Add(this.label3);
            this.pnlSize.Location = new System.Drawing.Point(12, 246);
            this.pnlSize.Name = "pnlSize";
            this.pnlSize.Size = new System.Drawing.Size(200, 39);
            this.pnlSize.TabIndex = 13;
            // 
            // pnlDate
            // 
            this.pnlDate.Controls.Add(this.dpSplitDate);
            this.pnlDate.Controls.Add(this.label4);
            this.pnlDate.Location = new System.Drawing.Point(210, 699);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(305, 31);
            this.pnlDate.TabIndex = 14;
            // 
            // dpSplitDate
            // 
            this.dpSplitDate.Location = new System.Drawing.Point(97, 7);
            this.dpSplitDate.Name = "dpSplitDate";
            this.dpSplitDate.Size = new System.Drawing.Size(200, 20);
            this.dpSplitDate.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Select Split Date";
            // 
            // pnlFolder
            // 
            this.pnlFolder.BackColor = System.Drawing.Color.Transparent;
            this.pnlFolder.Controls.Add(this.drpFolder);
            this.pnlFolder.Controls.Add(this.label6);
            this.pnlFolder.Location = new System.Drawing.Point(27, 738);
            this.pnlFolder.Name = "pnlFolder";
            this.pnlFolder.Size = new System.Drawing.Size(269, 36);
            this.pnlFolder.TabIndex = 15;
            // 
            // drpFolder
            // 
            this.drpFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpFolder.FormattingEnabled = true;
            this.drpFolder.Items.AddRange(new object[] {
            "All Folders"});
            this.drpFolder.Location = new System.Drawing.Point(79, 7);
            this.drpFolder.Name = "drpFolder";
            this.drpFolder.Size = new System.Drawing.Size(180, 21);
            this.drpFolder.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(6, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Select Folder";
            // 
            // btnSource
            // 
            this.btnSource.Location = new System.Drawing.Point(556, 116);
            this.btnSource.Name = "btnSource";
            this.btnSource.Size = new System.Drawing.Size(94, 23);
            this.btnSource.TabIndex = 16;
            this.btnSource.Text = "Browse";
            this.btnSource.UseVisualStyleBackColor = true;
            this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "PST Files|*.pst|OST File Format|*.ost";
            // 
            // pnlYear
            // 
            this.pnlYear.BackColor = System.Drawing.Color.Transparent;
            this.pnlYear.Controls.Add(this.chkCustom);
            this.pnlYear.Controls.Add(this.pnlYear1);
            this.pnlYear.Location = new System.Drawing.Point(17, 609);
            this.pnlYear.Name = "pnlYear";
            this.pnlYear.Size = new System.Drawing.Size(506, 66);
            this.pnlYear.TabIndex = 15;
            // 
            // chkCustom
            // 
            this.chkCustom.AutoSize = true;
            this.chkCustom.BackColor = System.Drawing.Color.Transparent;
            this.chkCustom.Location = new System.Drawing.Point(12, 4);
            this.chkCustom.Name = "chkCustom";
            this.chkCustom.Size = new System.Drawing.Size(61, 17);
            this.chkCustom.TabIndex = 7;
            this.chkCustom.Text = "Custom";
            this.chkCustom.UseVisualStyleBackColor = true;
            this.chkCustom.CheckedChanged += new System.EventHandler(this.chkCustom_CheckedChanged);
            // 
            // pnlYear1
            // 
            this.pnlYear1.BackColor = System.Drawing.Color.Transparent;
            this.pnlYear1.Controls.Add(this.txtToYear);
            this.pnlYear1.Controls.Add(this.txtFromYear);
            this.pnlYear1.Controls.Add(this.drpToYear);
            this.pnlYear1.Controls.Add(this.drpFromYear);
            this.pnlYear1.Controls.Add(this.label8);
            this.pnlYear1.Controls.Add(this.label9);
            this.pnlYear1.Enabled = false;
            this.pnlYear1.Location = new System.Drawing.Point(4, 25);
            this.pnlYear1.Name = "pnlYear1";
            this.pnlYear1.Size = new System.Drawing.Size(494, 38);
            this.pnlYear1.TabIndex = 8;
            // 
            // txtToYear
            // 
            this.txtToYear.Location = new System.Drawing.Point(419, 5);
            this.txtToYear.Name = "txtToYear";
            this.txtToYear.Size = new System.Drawing.Size(61, 20);
            this.txtToYear.TabIndex = 12;
            this.txtToYear.Visible = false;
            // 
            // txtFromYear
            // 
            this.txtFromYear.Location = new System.Drawing.Point(179, 4);
            this.txtFromYear.Name = "txtFromYear";
            this.txtFromYear.Size = new System.Drawing.Size(61, 20);
            this.txtFromYear.TabIndex = 11;
            this.txtFromYear.Visible = false;
            // 
            // drpToYear
            // 
            this.drpToYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpToYear.FormattingEnabled = true;
            this.drpToYear.Location = new System.Drawing.Point(307, 4);
            this.drpToYear.Name = "drpToYear";
            this.drpToYear.Size = new System.Drawing.Size(107, 21);
            this.drpToYear.TabIndex = 10;
            this.drpToYear.SelectedIndexChanged += new System.EventHandler(this.drpToYear_SelectedIndexChanged);
            // 
            // drpFromYear
            // 
            this.drpFromYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpFromYear.FormattingEnabled = true;
            this.drpFromYear.Location = new System.Drawing.Point(69, 3);
            this.drpFromYear.Name = "drpFromYear";
            this.drpFromYear.Size = new System.Drawing.Size(105, 21);
            this.drpFromYear.TabIndex = 9;
            this.drpFromYear.SelectedIndexChanged += new System.EventHandler(this.drpFromYear_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(246, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(51, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "End Year";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(5, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 13);
            this.label9.TabIndex = 7;
            this.label9.Text = "Start Year";
            // 
            // lblFolderGridHeader
            // 
            this.lblFolderGridHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblFolderGridHeader.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFolderGridHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(65)))), ((int)(((byte)(81)))));
            this.lblFolderGridHeader.Location = new System.Drawing.Point(281, 322);
            this.lblFolderGridHeader.Name = "lblFolderGridHeader";
            this.lblFolderGridHeader.Size = new System.Drawing.Size(418, 18);
            this.lblFolderGridHeader.TabIndex = 101;
            this.lblFolderGridHeader.Text = "Folders in PST — check paths to include (full path under mailbox; subfolder-only " +
    "selection is supported; applies to every option):";
            // 
            // linkSelectAllFolders
            // 
            this.linkSelectAllFolders.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(64)))), ((int)(((byte)(175)))));
            this.linkSelectAllFolders.AutoSize = true;
            this.linkSelectAllFolders.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkSelectAllFolders.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkSelectAllFolders.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(99)))), ((int)(((byte)(235)))));
            this.linkSelectAllFolders.Location = new System.Drawing.Point(19, 322);
            this.linkSelectAllFolders.Name = "linkSelectAllFolders";
            this.linkSelectAllFolders.Size = new System.Drawing.Size(53, 15);
            this.linkSelectAllFolders.TabIndex = 102;
            this.linkSelectAllFolders.TabStop = true;
            this.linkSelectAllFolders.Text = "Select all";
            this.linkSelectAllFolders.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSelectAllFolders_LinkClicked);
            // 
            // linkClearFolders
            // 
            this.linkClearFolders.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(64)))), ((int)(((byte)(175)))));
            this.linkClearFolders.AutoSize = true;
            this.linkClearFolders.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkClearFolders.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkClearFolders.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(99)))), ((int)(((byte)(235)))));
            this.linkClearFolders.Location = new System.Drawing.Point(89, 322);
            this.linkClearFolders.Name = "linkClearFolders";
            this.linkClearFolders.Size = new System.Drawing.Size(49, 15);
            this.linkClearFolders.TabIndex = 103;
            this.linkClearFolders.TabStop = true;
            this.linkClearFolders.Text = "Clear all";
            this.linkClearFolders.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClearFolders_LinkClicked);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(250)))));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(64)))), ((int)(((byte)(50)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(254)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(64)))), ((int)(((byte)(50)))));
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(65)))), ((int)(((byte)(81)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(65)))), ((int)(((byte)(81)))));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(231)))), ((int)(((byte)(235)))));
            this.dataGridView1.Location = new System.Drawing.Point(15, 343);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(64)))), ((int)(((byte)(50)))));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(254)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(64)))), ((int)(((byte)(50)))));
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(685, 214);
            this.dataGridView1.TabIndex = 17;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btnNext);
            this.panel1.Location = new System.Drawing.Point(0, 563);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(723, 53);
            this.panel1.TabIndex = 104;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(713, 607);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlYear);
            this.Controls.Add(this.btnSource);
            this.Controls.Add(this.pnlSize);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pnlFolder);
            this.Controls.Add(this.pnlDate);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.lblFolderGridHeader);
            this.Controls.Add(this.linkSelectAllFolders);
            this.Controls.Add(this.linkClearFolders);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bellano Split PST Pro - Full Version 7.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlSize.ResumeLayout(false);
            this.pnlSize.PerformLayout();
            this.pnlDate.ResumeLayout(false);
            this.pnlDate.PerformLayout();
            this.pnlFolder.ResumeLayout(false);
            this.pnlFolder.PerformLayout();
            this.pnlYear.ResumeLayout(false);
            this.pnlYear.PerformLayout();
            this.pnlYear1.ResumeLayout(false);
            this.pnlYear1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private MenuStrip menuStrip1;
        private ToolStripMenuItem programToolStripMenuItem;
        private ToolStripMenuItem mnuBuyNow;
        private ToolStripMenuItem mnuSupport;
        private ToolStripMenuItem mnuAbout;
        private ToolStripMenuItem logToolStripMenuItem;
        private ToolStripMenuItem mnuLogCurrentSession;
        private ToolStripMenuItem mnuLogPreviousSession;
        private PictureBox pictureBox1;
        private TextBox txtFile;
        private Label label1;
        private GroupBox groupBox2;
        private RadioButton rdFolder;
        private RadioButton rdSize;
        private Button btnNext;
        private Label label3;
        private TextBox txtSize;
        private ComboBox drpSize;
        private Panel pnlSize;
        private Panel pnlDate;
        private DateTimePicker dpSplitDate;
        private Label label4;
        private Panel pnlFolder;
        private ComboBox drpFolder;
        private Label label6;
        private Button btnSource;
        private OpenFileDialog openFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;
        RadioButton rdYear;
        private Panel pnlYear;
        private Label lblFolderGridHeader;
        private LinkLabel linkSelectAllFolders;
        private LinkLabel linkClearFolders;
        DataGridView dataGridView1;
        CheckBox chkCustom;
        private Panel pnlYear1;
        private TextBox txtToYear;
        private TextBox txtFromYear;
        private ComboBox drpToYear;
        private ComboBox drpFromYear;
        private Label label8;
        private Label label9;
        private RadioButton rdDateRange;
        private RadioButton rdSenderRecipient;
        private RadioButton rdCategoryTag;
        private RadioButton rdAttachment;
        private RadioButton rdSearchFilter;
        private RadioButton rdItemType;
        private Panel panel1;
    }
}
