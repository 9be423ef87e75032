using Xunit;

namespace SplitTool.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowCaptionIsTheTrialEdition()
        {
            Assert.Equal("Bellano Split PST Pro - Trial Version 7.0", Program.GetEditionCaption());
        }
    }
}
