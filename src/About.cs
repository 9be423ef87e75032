/*
 * A fixed-size About dialog with no taskbar entry and no minimize or maximize box. A centred label
 * shows Program.GetEditionCaption(), and a single OK button closes the dialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SplitTool;

/// <summary>
/// File → About: shows the edition caption.
/// </summary>
internal sealed class About : Form
{
	public About()
	{
		base.Text = "About";
		base.StartPosition = FormStartPosition.CenterParent;
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.ShowInTaskbar = false;
		base.ClientSize = new Size(360, 100);
		Label lblCaption = new Label
		{
			AutoSize = false,
			TextAlign = ContentAlignment.MiddleCenter,
			Text = Program.GetEditionCaption()
		};
		lblCaption.SetBounds(12, 12, 336, 40);
		Button btnOk = new Button
		{
			Text = "OK",
			DialogResult = DialogResult.OK
		};
		btnOk.SetBounds(136, 64, 88, 26);
		// The OK button is both the accept and the cancel button, so Enter and Esc each close the
		// dialog with DialogResult.OK.
		base.AcceptButton = btnOk;
		base.CancelButton = btnOk;
		base.Controls.Add(lblCaption);
		base.Controls.Add(btnOk);
	}
}
