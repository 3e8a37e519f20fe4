/*
 * Edits materials through the form. 载入 loads five materials over three textures, and 设定 sets the
 * four controls whose expected results are 新值. The shader blocks in the written .gmc then show
 * which materials took the change. The cases cover storing the selected material, double-clicking
 * a texture to select its material, and the batch store of checked materials.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GMB编辑工具.Tests
{
    public class MaterialTests
    {
        // 5 个材质, 3 张贴图: 材质 3 用贴图 1, 材质 4 用贴图 2
        static 窗口 载入(out string dir)
        {
            dir = 模型.新目录();
            string gmb = Path.Combine(dir, "map.gmb");
            模型.写GMB(gmb, new[] { "a.tga", "b.tga", "c.tga" }, new[] { 0, 1, 2, 1, 2 },
                物体.盒子("one", 0, 10, 0), 物体.盒子("two", 20, 30, 4));
            var w = new 窗口();
            // Clearing CBFilter makes 窗口.载入 skip the texture flush.
            w.勾选("CBFilter", false);
            w.载入(gmb);
            return w;
        }

        static void 设定(窗口 w)
        {
            // These combo indices, trackbar value 50 and the TwoSide click are expected to produce
            // exactly the four lines in 新值.
            w.控件<ComboBox>("comboBox1").SelectedIndex = 1;
            w.控件<ComboBox>("comboBox3").SelectedIndex = 8;
            w.控件<TrackBar>("trackBarOpaque").Value = 50;
            w.点击("BtnTwoSide");
        }

        static readonly string[] 新值 = { "Texture 2 ALPHACHANNEL", "TwoSide 1", "Blend ENABLE sa 1", "Opaque 0.500" };
        /// <summary>
        /// These are the lines 写GMB gives every material, with the texture number changed per
        /// material.
        /// </summary>
        static readonly string[] 原值 = { "Texture 2 NORMAL", "TwoSide 0", "Blend DISABLE 1 0", "Opaque 1.000" };

        [Fact]
        public void 录入_存入选中的材质并报出它的贴图()
        {
            string dir;
            using (var w = 载入(out dir))
            {
                w.控件<CheckedListBox>("checkedlistBoxShader").SelectedIndex = 4;
                // The box shows 2, the texture number of material 4.
                Assert.Equal("2", w.控件<TextBox>("TextBoxShareNum").Text);
                设定(w);
                w.点击("BtnChangeData");
                Assert.Contains("c.tga->已经录入", w.输出);
                string gmc = w.只写GMC();
                Assert.Equal(新值, 模型.材质块(gmc, 4));
                // Material 2 shares texture 2 with material 4 but keeps its original lines, so
                // only the selected material was stored.
                Assert.Equal(原值, 模型.材质块(gmc, 2));
            }
        }

        [Fact]
        public void 贴图比材质多_选贴图_双击贴图()
        {
            string gmb = Path.Combine(模型.新目录(), "map.gmb");
            模型.写GMB(gmb, new[] { "a.tga", "b.tga", "c.tga" }, new[] { 0, 1 }, 物体.盒子("one", 0, 10, 1));
            using (var w = new 窗口())
            {
                w.勾选("CBFilter", false);
                w.载入(gmb);
                var shaders = w.控件<CheckedListBox>("checkedlistBoxShader");
                var textures = w.控件<CheckedListBox>("checkedlistBoxTextures");
                // The handler is private, so it is called by reflection with a left-button
                // double-click event.
                Action 双击 = () => typeof(Form1).GetMethod("checkedlistBoxTextures_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(w.F, new object[] { textures, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
                textures.SelectedIndex = 2;
                // The first double-click happens with no texture selected. Texture 2 is used by no
                // material, since only materials 0 and 1 exist.
                textures.SelectedIndex = -1;
                双击();
                textures.SelectedIndex = 1;
                双击();
                // Texture 1 belongs to material 1, which ends up selected and is the only one
                // checked.
                Assert.Equal(1, shaders.SelectedIndex);
                Assert.Equal(new[] { 1 }, shaders.CheckedIndices.Cast<int>());
            }
        }

        [Fact]
        public void 批量录入_存入每个勾选的材质()
        {
            string dir;
            using (var w = 载入(out dir))
            {
                var shaders = w.控件<CheckedListBox>("checkedlistBoxShader");
                shaders.SelectedIndex = 0;
                shaders.SetItemChecked(2, true);
                shaders.SetItemChecked(4, true);
                设定(w);
                w.点击("BtnCheckedBuff");
                // Selected row 0 is not listed; the stored numbers come from the checked rows 2
                // and 4.
                Assert.Contains("已录入编号:\r\n 2 4", w.输出);
                string gmc = w.只写GMC();
                Assert.Equal(新值, 模型.材质块(gmc, 2));
                Assert.Equal(新值, 模型.材质块(gmc, 4));
                // Material 3 was not checked and keeps its original blend line.
                Assert.Equal("Blend DISABLE 1 0", 模型.材质块(gmc, 3)[2]);
            }
        }
    }
}
