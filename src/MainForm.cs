/*
 * Drives the main window. The user picks a PST or OST file, which is opened with Aspose.Email to
 * fill a checkable grid of folder paths and their item counts. The user then chooses one of nine
 * split options and presses Next. The grid is bound to the DataTable dt, and just before
 * validation its Include column is turned into a folder filter held in StaticClass. btnNext_Click
 * checks the inputs for the chosen option, writes the split settings and source file into
 * StaticClass, and hides this window while a follow-on form runs modally. Radio changes swap which
 * input panel is shown, and the menus open log viewers, an about box or web pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using System.IO;

namespace SplitTool
{
    public partial class MainForm : Form
    {
        string TargetFile = string.Empty, currentFolder = string.Empty, PSTFileName = string.Empty, TargetFolder = string.Empty;
        /// <summary>
        /// Backing table for dataGridView1. Its columns are created lazily by
        /// EnsureFolderTableSchema, and the columns survive dt.Clear(), so each new file only
        /// replaces the rows.
        /// </summary>
        DataTable dt = new DataTable();
        /// <summary>
        /// Holds the row most recently built by AddRow.
        /// </summary>
        DataRow drow = null;
        string selectedFolderDropDown = string.Empty;

        public MainForm()
        {
            InitializeComponent();
        }

        #region License
        /// <summary>
        /// Applies the Aspose.Email license from a file path relative to the working directory. Any
        /// failure, such as a missing file, is swallowed so the form still loads.
        /// </summary>
        private void ReadEncodedLicenceRead()
        {
            try
            {
                Aspose.Email.License lic = new Aspose.Email.License();
                lic.SetLicense(@"Aspose.Email.lic");
            }
            catch { }
        }
        #endregion


        #region Radio Selection

        /// <summary>
        /// Shared CheckedChanged handler for all nine radio buttons. It fires for the button being
        /// unchecked as well as the one being checked, which is harmless because it rebuilds the
        /// panel state from scratch each time.
        /// </summary>
        private void rdSize_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Hides every option panel first so that at most one is visible afterwards.
                // Options other than Size, Folder and Year leave no panel showing.
                pnlSize.Visible = false;
                pnlFolder.Visible = false;
                pnlDate.Visible = false;
                pnlYear.Visible = false;

                if (rdSize.Checked)
                {
                    pnlSize.Visible = true;
                }
                else if (rdFolder.Checked)
                {
                    pnlFolder.Visible = true;
                    // The designer places pnlFolder and pnlYear below the form's client area
                    // (client height 607). Moving them to pnlSize's spot is what makes them
                    // visible in the layout.
                    pnlFolder.Location = new Point(pnlSize.Location.X, pnlSize.Location.Y);

                }
                else if (rdYear.Checked)
                {
                    pnlYear.Visible = true;
                    pnlYear.Location = new Point(pnlSize.Location.X, pnlSize.Location.Y);
                }
            }
            catch { }
        }

        #endregion


        #region Form Load

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                Program.ApplyEditionToFormTitle(this, "Bellano Split PST Pro");

                // Adds a blank placeholder row. This creates the table schema, so binding yields
                // columns that ConfigureFolderGridColumns can style before any file is chosen. The
                // selection and select/clear logic skip rows with an empty path, so this row never
                // counts as a folder.
                AddRow("", "");

                dataGridView1.DataSource = dt;
                ConfigureFolderGridColumns();

                if (dataGridView1.Columns["Number of Messages"] != null)
                    dataGridView1.Columns["Number of Messages"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // Binding selects the first row by default; clearing that keeps the grid from
                // looking as if a folder was picked.
                if (dataGridView1.Rows.Count > 0) dataGridView1.Rows[0].Selected = false;
                ReadEncodedLicenceRead();
                // Index 0 is MB, which is the unit IsValidSize and btnNext_Click assume unless GB
                // is chosen.
                drpSize.SelectedIndex = 0;
                drpFolder.SelectedIndex = 0;

                // Index 0 of each year list is a placeholder. btnNext_Click treats SelectedIndex 0
                // as "no year chosen".
                drpFromYear.Items.Add("Start Year");
                drpToYear.Items.Add("End Year");

                // Lists years newest first down to 2000. For a current year of 2025 each list ends
                // up with 28 items: the placeholder, 2025 through 2000, and Other.
                for (int i = DateTime.Now.Year; i >= 2000; i--)
                {
                    drpFromYear.Items.Add(i.ToString());
                    drpToYear.Items.Add(i.ToString());
                }

                // Other is the last item and lets the user type a year outside the listed range
                // into the matching text box.
                drpToYear.Items.Add("Other");
                drpFromYear.Items.Add("Other");
                drpToYear.SelectedIndex = 0;
                drpFromYear.SelectedIndex = 0;
            }
            catch
            {

            }
        }

        #endregion


        #region Source File


        private void btnSource_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the name first means a cancelled dialog leaves FileName empty.
                // FillDropDown then fails quietly instead of reloading the previous file.
                openFileDialog1.FileName = string.Empty;
                openFileDialog1.ShowDialog();
                txtFile.Text = openFileDialog1.FileName.Trim();
                FillDropDown(txtFile.Text);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Idempotent. It returns as soon as the Include column exists, so it can be called before
        /// every row add. Include defaults to true, so new rows start checked.
        /// </summary>
        private void EnsureFolderTableSchema()
        {
            if (dt.Columns.Contains("Include"))
                return;

            DataColumn inc = new DataColumn("Include", typeof(bool));
            inc.DefaultValue = true;
            dt.Columns.Add(inc);
            dt.Columns.Add("Folder Name", typeof(string));
            dt.Columns.Add("Number of Messages", typeof(string));
        }

        private void AddRow(string FolderName, string Count)
        {
            try
            {
                EnsureFolderTableSchema();
                drow = dt.NewRow();
                drow["Include"] = true;
                drow["Folder Name"] = FolderName;
                // A null or empty count is stored as an empty string rather than DBNull, which
                // keeps the string column uniform.
                drow["Number of Messages"] = string.IsNullOrEmpty(Count) ? "" : Count.Trim();
                dt.Rows.Add(drow);
            }
            catch { }
        }

        /// <summary>
        /// Runs after each binding. It returns early if binding has not produced columns yet.
        /// Columns are looked up by their DataTable names ("Include", "Folder Name", "Number of
        /// Messages") even though their header text is changed here.
        /// </summary>
        private void ConfigureFolderGridColumns()
        {
            if (dataGridView1.Columns.Count == 0)
                return;
            if (dataGridView1.Columns["Include"] != null)
            {
                DataGridViewColumn chk = dataGridView1.Columns["Include"];
                chk.HeaderText = "Include";
                chk.Width = 56;
                chk.DisplayIndex = 0;
                // Only the Include checkbox is editable; the path and count columns are set
                // read-only below.
                chk.ReadOnly = false;
            }
            if (dataGridView1.Columns["Folder Name"] != null)
            {
                dataGridView1.Columns["Folder Name"].HeaderText = "Folder path";
                dataGridView1.Columns["Folder Name"].Width = 400;
                dataGridView1.Columns["Folder Name"].ReadOnly = true;
            }
            if (dataGridView1.Columns["Number of Messages"] != null)
            {
                dataGridView1.Columns["Number of Messages"].HeaderText = "Items";
                dataGridView1.Columns["Number of Messages"].Width = 120;
                dataGridView1.Columns["Number of Messages"].ReadOnly = true;
            }
        }

        /// <summary>
        /// Turns the Include column into the StaticClass folder filter and returns false only when
        /// the user must fix the selection. The filter is cleared first, so it is set only when a
        /// strict subset is checked. For example, with 5 folder rows and 3 checked the 3 paths
        /// become the filter, while with all 5 checked no filter is set. With no file loaded (only
        /// blank rows), it returns true with no filter.
        /// </summary>
        private bool ApplyFolderSelectionFromGrid()
        {
            StaticClass.ClearIncludedFolderFilter();
            if (!dt.Columns.Contains("Include"))
                return true;

            int rowsWithPath = 0;
            List<string> selected = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                string folder = row["Folder Name"] as string;
                if (string.IsNullOrWhiteSpace(folder))
                    continue;
                rowsWithPath++;
                // A DBNull Include value counts as unchecked rather than being passed to
                // Convert.ToBoolean.
                bool chk = row["Include"] != DBNull.Value && Convert.ToBoolean(row["Include"]);
                if (chk)
                    selected.Add(folder);
            }

            if (rowsWithPath == 0)
                return true;

            if (selected.Count == 0)
            {
                MessageBox.Show(this, "Select at least one folder in the list (Include column).", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (selected.Count < rowsWithPath)
                StaticClass.SetIncludedFoldersFromMainGrid(selected);
            return true;
        }

        /// <summary>
        /// Edits the bound rows directly, so the grid updates without touching the cells.
        /// Blank-path rows are skipped, leaving the placeholder row alone.
        /// </summary>
        private void linkSelectAllFolders_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!dt.Columns.Contains("Include"))
                    return;
                foreach (DataRow row in dt.Rows)
                {
                    string folder = row["Folder Name"] as string;
                    if (string.IsNullOrWhiteSpace(folder))
                        continue;
                    row["Include"] = true;
                }
            }
            catch { }
        }

        private void linkClearFolders_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!dt.Columns.Contains("Include"))
                    return;
                foreach (DataRow row in dt.Rows)
                {
                    string folder = row["Folder Name"] as string;
                    if (string.IsNullOrWhiteSpace(folder))
                        continue;
                    row["Include"] = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// A checkbox click normally stays in the cell's edit state until focus leaves. Committing
        /// here pushes the new value into dt at once, so ApplyFolderSelectionFromGrid reads the
        /// latest toggle.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0)
                    return;
                if (dataGridView1.Columns[e.ColumnIndex].Name == "Include")
                    dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            catch { }
        }

        /// <summary>
        /// Loading a file clears the previous filter, the grid rows and the arrAllFolders and
        /// arrNoEmptyFolders lists before reading the new file.
        /// </summary>
        private void FillDropDown(string FileName)
        {
            PersonalStorage pstfile = null;
            try
            {
                // The filter, rows and lists are cleared before the file is opened, so a failed or
                // cancelled read still leaves the grid and lists empty.
                StaticClass.ClearIncludedFolderFilter();
                dt.Clear();
                StaticClass.arrAllFolders.Clear();
                StaticClass.arrNoEmptyFolders.Clear();
                pstfile = PersonalStorage.FromFile(FileName);
                // Only the root's direct children are walked here; deeper levels are reached
                // through AddSubFolderList.
                Aspose.Email.Storage.Pst.FolderInfoCollection fcollection = pstfile.RootFolder.GetSubFolders();
                drpFolder.Items.Clear();
                drpFolder.Items.Add("All Folders");
                foreach (Aspose.Email.Storage.Pst.FolderInfo folderinfo in fcollection)
                {
                    // Root folders for which StaticClass returns an empty key are skipped
                    // entirely, together with all their subfolders.
                    string key = StaticClass.MapPstRootFolderDisplayToListKey(folderinfo.DisplayName);
                    if (string.IsNullOrEmpty(key))
                        continue;
                    int count = folderinfo.ContentCount;
                    string label = StaticClass.GetPstRelativePath(folderinfo);
                    AddRow(label, count.ToString());
                    // Only top-level folders go into arrAllFolders, arrNoEmptyFolders and
                    // drpFolder. Their subfolders are added to the grid alone.
                    StaticClass.arrAllFolders.Add(label);
                    if (folderinfo.HasSubFolders)
                    {
                        AddSubFolderList(folderinfo);
                    }

                    // A top-level folder counts as non-empty by its own ContentCount, so a folder
                    // with zero direct items but populated subfolders is not added here.
                    if (count > 0)
                        StaticClass.arrNoEmptyFolders.Add(label);

                    drpFolder.Items.Add(label);

                }

                // Rebinding after the rows are replaced makes the grid regenerate its columns if
                // needed, which is why the column setup is repeated.
                dataGridView1.DataSource = dt;
                ConfigureFolderGridColumns();
                dataGridView1.Columns["Number of Messages"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                    dataGridView1.Rows[i].Selected = false;

                drpFolder.SelectedIndex = 0;

                // Disposed on both the success and failure paths, so the file is not held open
                // after the grid is filled.
                pstfile.Dispose();

            }
            catch (Exception ex)
            {
                if (pstfile != null) pstfile.Dispose();
                // A cancelled Browse passes an empty name; only a chosen file that cannot be read
                // is reported.
                if (FileName != string.Empty)
                    MessageBox.Show("Unable to read the selected file. " + ex.Message);
            }
        }


        /// <summary>
        /// Stores the chosen output directory in Program.outputDirectory only when the dialog
        /// returns OK; a cancel leaves the previous value.
        /// </summary>
        private void btnTarget_Click(object sender, EventArgs e)
        {
            try
            {
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                    Program.outputDirectory = folderBrowserDialog1.SelectedPath;
            }
            catch
            {

            }
        }


        /// <summary>
        /// Recurses depth-first, adding each subfolder's relative path and count to the grid right
        /// after its parent, so rows appear in tree order. An exception at any level is swallowed
        /// and stops that level's remaining siblings.
        /// </summary>
        private void AddSubFolderList(Aspose.Email.Storage.Pst.FolderInfo SFolder)
        {
            try
            {
                foreach (Aspose.Email.Storage.Pst.FolderInfo subfolder in SFolder.GetSubFolders())
                {
                    int count = subfolder.ContentCount;
                    AddRow(StaticClass.GetPstRelativePath(subfolder), count.ToString());
                    if (subfolder.HasSubFolders) AddSubFolderList(subfolder);
                }

            }
            catch { }
        }

        /// <summary>
        /// Returns the text after the last backslash. For example, "C:\\mail\\box.pst" gives
        /// "box.pst". A path with no backslash comes back unchanged, and a null path throws inside
        /// the try and yields an empty string.
        /// </summary>
        private string returnFileName(string path)
        {
            try
            {
                int i = path.LastIndexOf("\\");
                if (i == -1)
                {
                    return path;
                }
                else
                {
                    string fileName = path.Substring(i + 1, path.Length - i - 1);
                    return fileName;
                }
            }
            catch
            {

            }
            return string.Empty;
        }

        #region Start / End year

        private void drpFromYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Selecting Other only makes the text box for a typed year visible. A null
                // SelectedItem throws and is swallowed.
                if (drpFromYear.SelectedItem.ToString() == "Other") txtFromYear.Visible = true;
            }
            catch
            {

            }

        }

        private void drpToYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (drpToYear.SelectedItem.ToString() == "Other") txtToYear.Visible = true;
            }
            catch
            {

            }
        }
        #endregion

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Years are reset on every click, so any option other than custom Year passes 0
                // for both.
                StaticClass.StartYear = 0;
                StaticClass.EndYear = 0;
                if (txtFile.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Please enter file name");
                    return;
                }

                // Runs before the option checks, so a selection that leaves nothing checked stops
                // every split type, not just Folder.
                if (!ApplyFolderSelectionFromGrid())
                    return;

                #region Split by Size
                if (rdSize.Checked)
                {
                    if (txtSize.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show("Please enter size");
                        return;
                    }

                    bool Isvalid = IsValidSize();
                    if (Isvalid == false)
                    {
                        txtSize.Text = string.Empty;
                        // The unit decides which range message is shown; the ranges match those
                        // enforced in IsValidSize.
                        if (drpSize.SelectedItem.ToString() == "MB")
                        {
                            MessageBox.Show("This is  invalid split size. Please enter only numeric digit between 5 and 20480");
                            return;
                        }
                        MessageBox.Show("This is  invalid split size. Please enter only numeric digit between 1 and 20");

                        return;

                    }
                    StaticClass.SplitType = "Size";
                    // GB input is first converted to MB, and then MB is converted to bytes. For
                    // example, 50 MB gives 50 × 1024 × 1024 = 52,428,800 bytes, and 2 GB gives
                    // 2048 MB = 2,147,483,648 bytes. The largest allowed value, 20 GB or 20480 MB,
                    // is 21,474,836,480 bytes, which fits in a long.
                    long size = drpSize.SelectedItem.ToString() == "MB" ? Convert.ToInt64(txtSize.Text) : Convert.ToInt64(txtSize.Text) * 1024;
                    size = size * 1024 * 1024;
                    StaticClass.SplitFileSize = size;
                    Program.inputLength = size;

                }
                #endregion
                #region Split by Folder
                else if (rdFolder.Checked)
                {
                    StaticClass.SplitType = "Folder";

                }
                #endregion
                else if (rdDateRange.Checked)
                    StaticClass.SplitType = "DateRange";
                else if (rdSenderRecipient.Checked)
                    StaticClass.SplitType = "SenderRecipient";
                else if (rdCategoryTag.Checked)
                    StaticClass.SplitType = "CategoryTag";
                else if (rdAttachment.Checked)
                    StaticClass.SplitType = "Attachment";
                else if (rdSearchFilter.Checked)
                    StaticClass.SplitType = "SearchFilter";
                else if (rdItemType.Checked)
                    StaticClass.SplitType = "ItemType";
                #region Split by year
                else if (rdYear.Checked && chkCustom.Checked)
                {


                    // Index 0 is the placeholder added in Form1_Load, so it means no year was
                    // chosen.
                    if (drpFromYear.SelectedIndex == 0)
                    {
                        MessageBox.Show("Please select start year");
                        return;
                    }
                    else if (drpToYear.SelectedIndex == 0)
                    {
                        MessageBox.Show("Please select end year");
                        return;
                    }
                    else if (drpFromYear.SelectedItem.ToString() == "Other" && txtFromYear.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show("Please enter start year");
                        return;
                    }
                    else if (drpToYear.SelectedItem.ToString() == "Other" && txtToYear.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show("Please enter end year");
                        return;
                    }

                    int startYear;
                    // Each year is resolved from its own dropdown and text box pair. Either call
                    // shows its own message and aborts the click on a bad value.
                    if (!TryResolveYearFromSelection(drpFromYear, txtFromYear, "start year", out startYear))
                        return;
                    int endYear;
                    if (!TryResolveYearFromSelection(drpToYear, txtToYear, "end year", out endYear))
                        return;

                    // An equal start and end year is accepted, giving a single-year range.
                    if (endYear < startYear)
                    {
                        MessageBox.Show("End year must be greater than or equal to start year");
                        return;
                    }

                    StaticClass.StartYear = startYear;
                    StaticClass.EndYear = endYear;
                }
                #endregion

                // Set outside the else-if chain so Year is chosen even without Custom. In that
                // case StartYear and EndYear stay 0 from the reset above.
                if (rdYear.Checked)
                    StaticClass.SplitType = "Year";

                StaticClass.SourceFileName = txtFile.Text.Trim();
                // When StaticClass reports a grid-based restriction, the dropdown choice is
                // replaced by "All Folders" and the dropdown is reset, so the grid selection
                // rather than drpFolder limits the split.
                StaticClass.SelectedFolder = StaticClass.RestrictSplitToSelectedFolders
                    ? "All Folders"
                    : drpFolder.SelectedItem.ToString();
                if (StaticClass.RestrictSplitToSelectedFolders && drpFolder.Items.Count > 0)
                    drpFolder.SelectedIndex = 0;
                // The date picker's value is copied for every split type, even though pnlDate is
                // not shown by the radio handler.
                StaticClass.SplitDate = dpSplitDate.Value;

                if (rdDateRange.Checked)
                {
                    // Each follow-on form is disposed by its using block before this window is
                    // shown again. Hide, then ShowDialog, then Show and Activate keeps exactly one
                    // window visible, and the flow resumes here after the modal form closes.
                    using (FrmSplitDateRange dr = new FrmSplitDateRange())
                    {
                        Hide();
                        dr.ShowDialog(this);
                    }

                    Show();
                    Activate();
                }
                else if (rdSenderRecipient.Checked)
                {
                    using (FrmSplitBySenderRecipient sr = new FrmSplitBySenderRecipient())
                    {
                        Hide();
                        sr.ShowDialog(this);
                    }

                    Show();
                    Activate();
                }
                else if (rdCategoryTag.Checked)
                {
                    using (FrmSplitByCategoryTag ct = new FrmSplitByCategoryTag())
                    {
                        Hide();
                        ct.ShowDialog(this);
                    }

                    Show();
                    Activate();
                }
                else if (rdAttachment.Checked)
                {
                    using (FrmSplitByAttachment at = new FrmSplitByAttachment())
                    {
                        Hide();
                        at.ShowDialog(this);
                    }

                    Show();
                    Activate();
                }
                else if (rdSearchFilter.Checked)
                {
                    using (FrmSplitBySearchFilter sf = new FrmSplitBySearchFilter())
                    {
                        Hide();
                        sf.ShowDialog(this);
                    }

                    Show();
                    Activate();
                }
                else if (rdItemType.Checked)
                {
                    using (FrmSplitByItemType it = new FrmSplitByItemType())
                    {
                        Hide();
                        it.ShowDialog(this);
                    }

                    Show();
                    Activate();
                }
                else
                {
                    // Size, Folder and Year all reach this default form; StaticClass.SplitType
                    // tells them apart.
                    using (SecondFormDemo SP_Form = new SecondFormDemo())
                    {
                        Hide();
                        SP_Form.ShowDialog(this);
                    }

                    Show();
                    Activate();
                }
            }
            catch (Exception ex)
            {
                // Any failure in validation or in a follow-on form is logged under the "MainNext"
                // tag, and the user sees a generic message instead of the exception text.
                SessionLog.Error("Main next-click flow failed.", ex, "MainNext");
                MessageBox.Show("Unable to continue. Please review inputs and try again.");
            }
        }

        /// <summary>
        /// A numeric dropdown item is returned directly without a range check, since the list only
        /// holds 2000 through the current year. Otherwise the typed text must parse and fall within
        /// 1900 to the current year plus 20. Each failure shows a message naming the label and
        /// returns false.
        /// </summary>
        private bool TryResolveYearFromSelection(ComboBox combo, TextBox customText, string label, out int year)
        {
            year = 0;
            string selected = combo.SelectedItem != null ? combo.SelectedItem.ToString() : string.Empty;
            if (int.TryParse(selected, out year))
                return true;

            string raw = customText.Text != null ? customText.Text.Trim() : string.Empty;
            if (!int.TryParse(raw, out year))
            {
                MessageBox.Show("Please enter valid numeric " + label + ".");
                return false;
            }

            if (year < 1900 || year > DateTime.Now.Year + 20)
            {
                MessageBox.Show("Please enter valid range for " + label + ".");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Valid means the text parses as an integer and lies within 5–20480 for MB or 1–20 for GB.
        /// A failed parse leaves size at 0, which is below both lower bounds. A null unit selection
        /// throws and yields false.
        /// </summary>
        private bool IsValidSize()
        {
            try
            {
                bool Isvalid = false;
                int size;
                try
                {
                    Isvalid = int.TryParse(txtSize.Text.Trim(), out size);
                    if (drpSize.SelectedItem.ToString() == "MB")
                    {
                        if (size < 5 || size > 20480) Isvalid = false;
                    }
                    else
                    {
                        if (size < 1 || size > 20) Isvalid = false;
                    }
                }
                catch
                {
                    Isvalid = false;
                }

                return Isvalid;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Unchecking Custom disables the year inputs and resets both dropdowns to their
        /// placeholder, so stale years are not reused if Custom is checked again.
        /// </summary>
        private void chkCustom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkCustom.Checked)
                    pnlYear1.Enabled = true;
                else
                {
                    pnlYear1.Enabled = false;
                    drpFromYear.SelectedIndex = 0;
                    drpToYear.SelectedIndex = 0;
                }
            }
            catch { }


        }

        private void mnuSplitPstFile_Click(object sender, EventArgs e)
        {
        }

        #endregion
        #region toolstrip menus
        private void mnuBuyNow_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/buy-split-pst-pro");
        }

        private void mnuSupport_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/contact-us");
        }

        /// <summary>
        /// Shown modally without an owner, and the instance is not explicitly disposed.
        /// </summary>
        private void mnuAbout_Click(object sender, EventArgs e)
        {
            About About = new About();
            About.ShowDialog();
        }

        private void mnuLogCurrentSession_Click(object sender, EventArgs e)
        {
            // Opens the log at SessionLog.CurrentFilePath in a modal viewer owned by this form and
            // disposes the viewer when it closes.
            using (LogViewerForm log = new LogViewerForm("Current session log", SessionLog.CurrentFilePath, true))
            {
                log.ShowDialog(this);
            }
        }

        private void mnuLogPreviousSession_Click(object sender, EventArgs e)
        {
            using (LogViewerForm log = new LogViewerForm("Previous session log", SessionLog.PreviousFilePath, false))
            {
                log.ShowDialog(this);
            }
        }
        #endregion

        /// <summary>
        /// Runs on every close of the main window and opens the purchase page in the default
        /// browser. Nothing here cancels the close.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/buy-split-pst-pro");
        }
    }
}
