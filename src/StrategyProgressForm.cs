using System.Drawing;
using System.Windows.Forms;

namespace SplitTool;

/// <summary>
/// A fixed-size status dialog. The marquee bar shows activity without reporting a percentage.
/// </summary>
internal sealed class StrategyProgressForm : Form
{
	private readonly Label _lblMain;

	private readonly Label _lblSub;

	private readonly ProgressBar _bar;

	public StrategyProgressForm()
	{
		Program.ApplyEditionToFormTitle(this, "Split in progress");
		base.StartPosition = FormStartPosition.CenterParent;
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.ShowInTaskbar = false;
		base.ClientSize = new Size(560, 118);
		_lblMain = new Label
		{
			AutoSize = false
		};
		_lblMain.SetBounds(12, 10, 536, 24);
		_lblMain.Text = "Preparing split...";
		_lblSub = new Label
		{
			AutoSize = false
		};
		_lblSub.SetBounds(12, 36, 536, 24);
		_lblSub.ForeColor = Color.DarkGreen;
		_lblSub.Text = "Opening PST...";
		_bar = new ProgressBar();
		_bar.SetBounds(12, 72, 536, 20);
		_bar.Style = ProgressBarStyle.Marquee;
		_bar.MarqueeAnimationSpeed = 40;
		base.Controls.Add(_lblMain);
		base.Controls.Add(_lblSub);
		base.Controls.Add(_bar);
	}

	public void SetMainStatus(string text)
	{
		if (!string.IsNullOrEmpty(text))
		{
			// Callers may be on worker threads. BeginInvoke queues the update on the UI thread
			// without blocking the caller. Empty text is ignored, so the label keeps its last
			// value.
			if (base.InvokeRequired)
			{
				BeginInvoke(new System.Action<string>(SetMainStatus), text);
			}
			else
				_lblMain.Text = text;
		}
	}

	public void SetSubStatus(string text)
	{
		if (!string.IsNullOrEmpty(text))
		{
			if (base.InvokeRequired)
			{
				BeginInvoke(new System.Action<string>(SetSubStatus), text);
			}
			else
				_lblSub.Text = text;
		}
	}

	/// <summary>
	/// The close box does not end the dialog while the split runs: only SafeClose, which sets
	/// DialogResult OK when the worker is done, does. Closing otherwise would dispose the dialog
	/// and leave the caller waiting on the worker with nothing shown.
	/// </summary>
	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		if (e.CloseReason == CloseReason.UserClosing && DialogResult != DialogResult.OK)
			e.Cancel = true;
		base.OnFormClosing(e);
	}

	public void SafeClose()
	{
		if (!base.IsDisposed)
		{
			// Close is queued on the UI thread. Once the form is disposed, calls do nothing.
			// DialogResult ends the modal loop even while the trial notice has this form disabled
			// (Mono ignores Close on a disabled form).
			if (base.InvokeRequired)
			{
				BeginInvoke(new System.Action(SafeClose));
			}
			else
				DialogResult = DialogResult.OK;
		}
	}
}
