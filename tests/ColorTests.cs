/*
 * Checks that vertex colouring changes only the models checked in 模型列表. 载入 writes a three-box GMB
 * and loads it into a 窗口. Each test sets controls by name and writes a GMC with 只写GMC, then
 * compares each vertex's colour field. Unchecked models keep 128 128 128 255.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GMB编辑工具.Tests
{
    public class ColorTests
    {
        static 窗口 载入()
        {
            string gmb = Path.Combine(模型.新目录(), "map.gmb");
            模型.写GMB(gmb, new[] { "a.tga" }, new[] { 0 },
                物体.盒子("a", 0, 10), 物体.盒子("b", 20, 30), 物体.盒子("ENSOPc", 40, 50));
            var w = new 窗口();
            w.载入(gmb);
            return w;
        }

        /// <summary>
        /// Takes the text between " c " and " t " in each vertex line of the named model, so a line
        /// "... c 1 0 0 200 t ..." yields "1 0 0 200".
        /// </summary>
        static string[] 颜色(string gmc, string 名)
        {
            return 模型.顶点行(gmc, 名).Select(l => l.Substring(l.IndexOf(" c ") + 3, l.IndexOf(" t ") - l.IndexOf(" c ") - 3)).ToArray();
        }

        [Fact]
        public void 顶点渐变_只给勾选的模型()
        {
            using (var w = 载入())
            {
                w.模型列表.SetItemChecked(0, true);
                w.模型列表.SetItemChecked(2, true);
                w.控件<TextBox>("TBVerbegin").Text = "0";
                w.控件<TextBox>("TBVerend").Text = "3";
                w.控件<TextBox>("TBAlpha").Text = "200";
                w.勾选("CBVerColor");
                string gmc = w.只写GMC();
                Assert.Equal(new[] { "1 0 0 200", "2 0 0 200", "0 0 0 200", "0 1 0 200" }, 颜色(gmc, "a").Take(4));
                Assert.All(颜色(gmc, "b"), c => Assert.Equal("128 128 128 255", c));
                // ENSOPc is checked too, yet its expected alpha is 0 rather than the 200 typed
                // into TBAlpha.
                Assert.Equal(new[] { "1 0 0 0", "2 0 0 0" }, 颜色(gmc, "ENSOPc").Take(2));
            }
        }

        [Fact]
        public void 顶点着色_读入后只改勾选的模型()
        {
            using (var w = 载入())
            {
                w.模型列表.SetItemChecked(1, true);
                w.勾选("CBColor");
                // While CBColor is checked, writing stays disabled, so the test reads the typed
                // RGBA with BtnColorRead and unchecks CBColor before calling 只写GMC.
                Assert.False(w.控件<Button>("BtnWriteFile").Enabled);
                string[] rgba = { "255", "0", "0", "255" };
                for (int i = 0; i < 4; i++) w.控件<TextBox>("TBC" + (i + 1)).Text = rgba[i];
                w.点击("BtnColorRead");
                w.勾选("CBColor", false);
                string gmc = w.只写GMC();
                Assert.All(颜色(gmc, "b"), c => Assert.Equal("255 0 0 255", c));
                Assert.All(颜色(gmc, "a"), c => Assert.Equal("128 128 128 255", c));
            }
        }
    }
}
