/*
 * Holds a PST file name paired with a year, both freely settable.
 */
namespace SplitTool;

public class PSTName
{
	public string FileName { get; set; }

	public int year { get; set; }
}
