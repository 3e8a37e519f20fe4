/*
 * Checks the form's state right after it opens. The assembly attribute runs tests one at a time,
 * because they share Form1's static fields such as CutSize.
 */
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
            using (var w = new 窗口())
            {
                Assert.Equal(0, w.控件<ComboBox>("CBCutSize").SelectedIndex);
                Assert.True(w.控件<CheckBox>("CBFilter").Checked);
                Assert.False(w.控件<Button>("BtnWriteFile").Enabled);
            }
        }
    }
}
