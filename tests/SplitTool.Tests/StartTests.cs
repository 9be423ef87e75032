/*
 * Shows the main window as at start-up and checks its trial caption, its nine split-type radio
 * buttons and that its folder grid holds no folder names yet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SplitTool.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsTheTrialCaptionNineSplitOptionsAndAnEmptyGrid()
        {
            // Disposed without Close: closing the main window opens the vendor's page.
            using (var form = new MainForm())
            {
                form.Show();
                Assert.Equal("Bellano Split PST Pro - Trial Version 7.0", form.Text);
                Assert.Equal(9, Descendants(form).OfType<RadioButton>().Count());
                var grid = Descendants(form).OfType<DataGridView>().Single();
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.True(string.IsNullOrEmpty(r.Cells["Folder Name"].Value as string)));
            }
        }

        /// <summary>
        /// Yields every control below the given one, depth-first and each before its children, so
        /// nested radio buttons and the grid are found.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
    }
}
