using System.Drawing;
using System.Windows.Forms;

namespace SplitTool;

/// <summary>
/// Read-only view of a session log. The current session also shows the detail log after the
/// JSON lines.
/// </summary>
internal sealed class LogViewerForm : Form
{
	private readonly TextBox _txtLog;

	private readonly Button _btnClose;

	public LogViewerForm(string title, string logPath, bool currentSession)
	{
		base.Text = title;
		base.StartPosition = FormStartPosition.CenterParent;
		base.MinimizeBox = false;
		base.ShowInTaskbar = false;
		base.ClientSize = new Size(760, 480);
		string logText = currentSession ? SessionLog.ReadCurrentSafe() : SessionLog.ReadPreviousSafe();
		if (currentSession)
		{
			string detail = SessionLog.ReadDetailSafe();
			if (detail.Length > 0)
			{
				logText = logText + "\r\n----- " + SessionLog.DetailLogPath + " -----\r\n" + detail;
			}
		}
		if (string.IsNullOrWhiteSpace(logText))
		{
			logText = "No log yet.";
		}
		_txtLog = new TextBox
		{
			Multiline = true,
			ReadOnly = true,
			ScrollBars = ScrollBars.Both,
			WordWrap = false,
			Font = new Font(FontFamily.GenericMonospace, 9f),
			Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
		};
		_txtLog.SetBounds(12, 12, 736, 420);
		_txtLog.Text = (logPath ?? string.Empty) + "\r\n\r\n" + logText;
		_btnClose = new Button
		{
			Text = "Close",
			DialogResult = DialogResult.OK,
			Anchor = AnchorStyles.Bottom | AnchorStyles.Right
		};
		_btnClose.SetBounds(660, 444, 88, 26);
		base.AcceptButton = _btnClose;
		base.CancelButton = _btnClose;
		// Close is added first so it takes the focus, rather than the text being shown selected.
		base.Controls.Add(_btnClose);
		base.Controls.Add(_txtLog);
	}
}
