/*
 * Form for choosing attachment split rules and the output folder. On Load it copies the shared
 * StaticClass settings into the controls. The radio and checkbox handlers keep the threshold and
 * extension inputs enabled only when they apply. Start checks the inputs, writes them back through
 * PushToStatic, and then calls StrategySplitRunner.Run, which in turn uses the settings read by
 * AttachmentSplitStrategy. The form closes only if Run reports success.
 */
using System;
using System.Windows.Forms;

namespace SplitTool
{
	/// <summary>
	/// Strategy-based split: attachment conditions and advanced filters; source is the PST already chosen on Main.
	/// </summary>
	public partial class FrmSplitByAttachment : Form
	{
		public FrmSplitByAttachment()
		{
			InitializeComponent();
			Program.ApplyEditionToFormTitle(this, "Split PST - By Attachment");
		}

		private void FrmSplitByAttachment_Load(object sender, EventArgs e)
		{
			string cond = StaticClass.AttachmentCondition ?? "HasAttachments";
			// Every radio is set explicitly. If the stored condition is unrecognised, none stays
			// checked, and PushToStatic later saves HasAttachments.
			rdHasAttachments.Checked = cond == "HasAttachments";
			rdNoAttachments.Checked = cond == "NoAttachments";
			rdGreaterThanMb.Checked = cond == "GreaterThanMb";
			rdLessThanMb.Checked = cond == "LessThanMb";
			try
			{
				// The value is clamped because the control rejects values outside its Minimum and
				// Maximum. If the conversion itself fails, the value falls back to 5.
				decimal threshold = (decimal)StaticClass.AttachmentSizeThresholdMb;
				if (threshold < nudThresholdMb.Minimum)
				{
					threshold = nudThresholdMb.Minimum;
				}
				if (threshold > nudThresholdMb.Maximum)
				{
					threshold = nudThresholdMb.Maximum;
				}
				nudThresholdMb.Value = threshold;
			}
			catch
			{
				nudThresholdMb.Value = 5m;
			}
			chkIncludeInline.Checked = StaticClass.AttachmentIncludeInline;
			chkFilterByType.Checked = StaticClass.AttachmentFilterByExtension;
			txtExtensions.Text = StaticClass.AttachmentExtensionList ?? string.Empty;
			txtOutput.Text = Program.outputDirectory;
			// The designer starts the threshold and extension inputs disabled, so they are synced
			// here to match the loaded condition and filter state.
			UpdateConditionUi();
			txtExtensions.Enabled = chkFilterByType.Checked;
			lblExtHint.Enabled = chkFilterByType.Checked;
		}

		private void Condition_CheckedChanged(object sender, EventArgs e)
		{
			UpdateConditionUi();
		}

		private void UpdateConditionUi()
		{
			// The threshold is used only by the two size conditions.
			bool needSize = rdGreaterThanMb.Checked || rdLessThanMb.Checked;
			nudThresholdMb.Enabled = needSize;
			lblThresholdMb.Enabled = needSize;
		}

		private void chkFilterByType_CheckedChanged(object sender, EventArgs e)
		{
			txtExtensions.Enabled = chkFilterByType.Checked;
			lblExtHint.Enabled = chkFilterByType.Checked;
		}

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

		private void PushToStatic()
		{
			// If no radio is checked, the last branch stores HasAttachments.
			if (rdNoAttachments.Checked)
			{
				StaticClass.AttachmentCondition = "NoAttachments";
			}
			else if (rdGreaterThanMb.Checked)
			{
				StaticClass.AttachmentCondition = "GreaterThanMb";
			}
			else if (rdLessThanMb.Checked)
			{
				StaticClass.AttachmentCondition = "LessThanMb";
			}
			else
			{
				StaticClass.AttachmentCondition = "HasAttachments";
			}
			// The threshold and extension list are saved even when the chosen condition or filter
			// ignores them.
			StaticClass.AttachmentSizeThresholdMb = (double)nudThresholdMb.Value;
			StaticClass.AttachmentIncludeInline = chkIncludeInline.Checked;
			StaticClass.AttachmentFilterByExtension = chkFilterByType.Checked;
			StaticClass.AttachmentExtensionList = txtExtensions.Text ?? string.Empty;
			// The trimmed folder is stored in both StaticClass and Program.
			StaticClass.TargetLocation = txtOutput.Text.Trim();
			Program.outputDirectory = txtOutput.Text.Trim();
		}

		private void btnStartSplit_Click(object sender, EventArgs e)
		{
			try
			{
				// Validation comes before PushToStatic, so a rejected start leaves the shared
				// settings unchanged.
				if (string.IsNullOrWhiteSpace(txtOutput.Text))
				{
					MessageBox.Show(this, "Please choose an output folder.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (chkFilterByType.Checked && string.IsNullOrWhiteSpace(txtExtensions.Text))
				{
					MessageBox.Show(this, "Enter at least one extension (e.g. .pdf, .docx) or turn off filter by type.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				PushToStatic();
				// When Run returns false, the form stays open so the user can adjust the settings
				// and try again.
				if (StrategySplitRunner.Run(this))
				{
					Close();
				}
			}
			catch (Exception ex)
			{
				// An exception is logged and the session is closed as failed before the message is
				// shown.
				SessionLog.Error("Attachment start failed.", ex, "Attachment");
				SessionLog.CompleteSession(false, 0L, 0L, 1L, ex.Message);
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
