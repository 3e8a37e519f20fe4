using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GMB编辑工具.Tests
{
    public class StartTests
    {
        [Fact]
        public void 窗口载入后的初始状态()
        {
            using (var f = new Form1())
            {
                f.Show();
                Application.DoEvents();
                Assert.Equal(0, ((ComboBox)f.Controls.Find("CBCutSize", true)[0]).SelectedIndex);
                Assert.True(((CheckBox)f.Controls.Find("CBFilter", true)[0]).Checked);
                Assert.False(f.Controls.Find("BtnWriteFile", true)[0].Enabled);
            }
        }
    }
}
