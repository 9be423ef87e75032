/*
 * Dialog that edits the item-type split settings. On load it copies the StaticClass include flags,
 * the behavior and Program.outputDirectory into the controls. Start validates the input, writes
 * the values back with PushToStatic, then calls StrategySplitRunner.Run and closes only when Run
 * returns true. The settings reach the split strategy only through those shared static fields, so
 * PushToStatic must run before Run.
 */
using System;
using System.Windows.Forms;

namespace SplitTool
{
    public partial class FrmSplitByItemType : Form
    {
        public FrmSplitByItemType()
        {
            InitializeComponent();
            Program.ApplyEditionToFormTitle(this, "Split PST - By Item Type");
        }

        private void FrmSplitByItemType_Load(object sender, EventArgs e)
        {
            chkEmails.Checked = StaticClass.ItemTypeIncludeEmails;
            chkContacts.Checked = StaticClass.ItemTypeIncludeContacts;
            chkCalendar.Checked = StaticClass.ItemTypeIncludeCalendar;
            chkTasks.Checked = StaticClass.ItemTypeIncludeTasks;
            chkNotes.Checked = StaticClass.ItemTypeIncludeNotes;
            chkJournal.Checked = StaticClass.ItemTypeIncludeJournal;
            chkIncludeOther.Checked = StaticClass.ItemTypeIncludeOtherTypes;

            string behavior = StaticClass.ItemTypeBehavior ?? "SeparatePstPerType";
            // An unrecognized behavior value leaves both radio buttons unchecked. PushToStatic
            // would then write SeparatePstPerType, because it tests only rdCombineOnePst.
            rdSeparatePerType.Checked = behavior == "SeparatePstPerType";
            rdCombineOnePst.Checked = behavior == "CombineOnePst";

            txtOutput.Text = Program.outputDirectory;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // Any error from the dialog is swallowed, and the text box keeps its previous
                // path.
                if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                    txtOutput.Text = folderBrowserDialog1.SelectedPath;
            }
            catch { /* ignore */ }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The trimmed output path goes to both TargetLocation and Program.outputDirectory, so the
        /// next load shows the same folder.
        /// </summary>
        private void PushToStatic()
        {
            StaticClass.ItemTypeIncludeEmails = chkEmails.Checked;
            StaticClass.ItemTypeIncludeContacts = chkContacts.Checked;
            StaticClass.ItemTypeIncludeCalendar = chkCalendar.Checked;
            StaticClass.ItemTypeIncludeTasks = chkTasks.Checked;
            StaticClass.ItemTypeIncludeNotes = chkNotes.Checked;
            StaticClass.ItemTypeIncludeJournal = chkJournal.Checked;
            StaticClass.ItemTypeIncludeOtherTypes = chkIncludeOther.Checked;
            StaticClass.ItemTypeBehavior = rdCombineOnePst.Checked ? "CombineOnePst" : "SeparatePstPerType";
            StaticClass.TargetLocation = txtOutput.Text.Trim();
            Program.outputDirectory = txtOutput.Text.Trim();
        }

        /// <summary>
        /// The other-types box is not counted here. With only that box checked, Start is refused
        /// even though "Other" items would otherwise be included.
        /// </summary>
        private bool AnyTypeSelected()
        {
            return chkEmails.Checked || chkContacts.Checked ||
                   chkCalendar.Checked || chkTasks.Checked ||
                   chkNotes.Checked || chkJournal.Checked;
        }

        private void btnStartSplit_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txtOutput.Text))
                {
                    MessageBox.Show(this, "Please choose an output folder.", Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!AnyTypeSelected())
                {
                    MessageBox.Show(this, "Select at least one item type.", Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                PushToStatic();
                // When Run returns false, the form stays open with its current choices so the user
                // can adjust them and try again.
                if (StrategySplitRunner.Run(this))
                    Close();
            }
            catch (Exception ex)
            {
                // Any exception during validation, PushToStatic or Run is logged under "ItemType".
                // The session is marked failed with the exception message, and the message is also
                // shown to the user.
                SessionLog.Error("Item type start failed.", ex, "ItemType");
                SessionLog.CompleteSession(false, 0, 0, 1, ex.Message);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
