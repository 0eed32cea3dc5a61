using System.Windows.Forms;
using Xunit;

namespace PanelExpress.Tests.PanelExpress
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensBehindTheLicenceCheck()
        {
            MainForm form = MainFormHost.Create();
            try
            {
                Assert.True(form.Visible);
                Assert.NotNull(MainFormHost.Table.pFileDialog);
            }
            finally { MainFormHost.Close(form); }
        }
    }
}
