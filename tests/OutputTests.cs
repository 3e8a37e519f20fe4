/*
 * Checks the collision and model outputs. After 载入, the checked scene objects become the solid
 * set, and the .cob, its .cot listing, the .gmc and the .des are compared with expected cells and
 * lines. 写模型 puts a 400-unit box first and the cube real_s second, so real_s's faces are numbers
 * 12..23. 有面的格 reduces a .cot to the cells that list faces. The static CutSize sets the cell step;
 * one case changes it and restores it. The last case covers picking the solid set by prefix,
 * index, all and invert.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GMB编辑工具.Tests
{
    public class OutputTests
    {
        // 400 见方的包围盒, 实体 real_s 在 130..170, 它的面是第 13..24 个 (文件里 0 起: C..17)
        const string 实体格 = "〖C〗 〔 C D E F 10 11 12 13 14 15 16 17 〕";

        static string 写模型(string dir, params 物体[] 其他)
        {
            string gmb = Path.Combine(dir, "map.gmb");
            模型.写GMB(gmb, new[] { "a.tga" }, new[] { 0 },
                new[] { 物体.盒子("box", 0, 400), 物体.盒子("real_s", 130, 170) }.Concat(其他).ToArray());
            return gmb;
        }

        static string[] 有面的格(string cot)
        {
            // A line containing "->〖" names a cell. Cells marked 〖0〗 hold no faces and are
            // dropped.
            return File.ReadAllLines(cot).Where(l => l.Contains("->〖") && !l.Contains("〖0〗")).ToArray();
        }

        [Fact]
        public void COB转COT_列出文件里的步距()
        {
            string dir = 模型.新目录(), cob = Path.Combine(dir, "map.cob"), cot = Path.Combine(dir, "list.cot");
            using (var w = new 窗口())
            {
                w.载入(写模型(dir));
                w.模型列表.SetItemChecked(1, true);
                // This is set after the window opened, because 窗口's constructor resets CutSize to
                // 100.
                Form1.CutSize = 200f;
                Assert.True(w.F.GetcobFaceData());
                Assert.NotEqual(-1, w.F.FindSafeVessel());
                // The calls are chained with &&, so the first failing step skips the rest and
                // fails the assertion.
                Assert.True(w.F.initboxcob() && w.F.FaceToBox() && w.F.intersectBox() && w.F.writeCOBByte(cob));
                // The value is static and outlives this window, so it is put back here.
                Form1.CutSize = 100f;
            }
            var c = new Form1.COB2TXT();
            c.readCOB(cob);
            Assert.True(c.writeCOBTxt(cot));
            string[] lines = File.ReadAllLines(cot);
            // The count per axis is one more than 400 divided by the step: 200 gives 3 here, and
            // 100 gives 5 in the next case.
            Assert.Contains("2.包围盒XYZ分割数目和乘积<int*4>:3 3 3 27", lines);
            Assert.Contains("3.切割步距 200 <float*3>:200 200 200", lines);
            // real_s (130..170) falls in cell 0.0.0 at step 200; at step 100 it falls in cell
            // 1.1.1.
            Assert.Equal(new[] { "0.0.0->" + 实体格 }, 有面的格(cot));
        }

        [Fact]
        public void 生成文件_写出GMB_GMC_COB_COT和DES()
        {
            string dir = 模型.新目录(), stem = Path.Combine(dir, "map.");
            using (var w = new 窗口())
            {
                w.载入(写模型(dir, 物体.盒子("other", 300, 310)));
                w.勾选("CBGMC"); w.勾选("CBCOT");
                w.模型列表.SetItemChecked(1, true);
                w.点击("BtnWriteFile");
                Assert.Contains("写COB文件完成!", w.输出);

                string[] gmc = 模型.正文(stem + "gmc");
                w.F.ClearBuff();
                // Reading back the written .gmb and rewriting it as .gmc has to give the same body
                // as the .gmc written directly.
                new Form1.METEORMODEL().ReadGMBData(stem + "gmb");
                new Form1.METEORMODEL().WriteGMC(stem + "copy");
                Assert.Equal(gmc, 模型.正文(stem + "copy"));
                Assert.Contains("SceneObjects 3 DummeyObjects 2", gmc);
            }
            using (var r = new BinaryReader(File.OpenRead(stem + "cob")))
            {
                // The tag is eight characters padded with two zero bytes to 10 bytes.
                Assert.Equal("COL V1.0\0\0", Encoding.ASCII.GetString(r.ReadBytes(10)));
                Assert.Equal(new[] { 5, 5, 5, 125 }, Enumerable.Range(0, 4).Select(i => r.ReadInt32()));
                // These are the step on each axis, then the box minimum (0, 0, 0) and maximum
                // (400, 400, 400).
                Assert.Equal(new[] { 100f, 100, 100, 0, 0, 0, 400, 400, 400 }, Enumerable.Range(0, 9).Select(i => r.ReadSingle()));
            }
            Assert.Equal(new[] { "1.1.1->" + 实体格 }, 有面的格(stem + "cot"));
            string[] des = 模型.正文(stem + "des");
            Assert.Contains("SceneObjects 3 DummeyObjects 2", des);
            // After the three scene objects, the .des adds two more, matching DummeyObjects 2.
            Assert.Equal(new[] { "Object box", "Object real_s", "Object other", "Object D_BBox01", "Object D_user01" }, des.Where(l => l.StartsWith("Object ")));
        }

        [Fact]
        public void 生成文件_首点在x和z格面上的面也记入前面的格()
        {
            string dir = 模型.新目录(), gmb = Path.Combine(dir, "map.gmb");
            // s spans x 100..150, y 130..170 and z 100..150, so its x and z minimums lie on a
            // step-100 cell boundary.
            模型.写GMB(gmb, new[] { "a.tga" }, new[] { 0 }, 物体.盒子("box", 0, 400), 物体.盒子("s", 100, 150, 130, 170, 100, 150));
            using (var w = new 窗口())
            {
                w.载入(gmb);
                w.模型列表.SetItemChecked(1, true);
                w.勾选("CBCOT");
                w.点击("BtnWriteFile");
            }
            // Face C is s's first face {0, 1, 3}. Its first vertex 0 is (100, 130, 100), on both
            // the x and z boundaries, so C is listed in all four cells.
            Assert.Equal(new[] {
                "0.1.0->〖8〗 〔 C D 10 11 12 13 14 15 〕", "0.1.1->〖A〗 〔 C D 10 11 12 13 14 15 16 17 〕",
                "1.1.0->〖A〗 〔 C D E F 10 11 12 13 14 15 〕", "1.1.1->〖C〗 〔 C D E F 10 11 12 13 14 15 16 17 〕" },
                有面的格(Path.Combine(dir, "map.cot")));
        }

        [Fact]
        public void 生成文件_没有勾选实体时不写COB()
        {
            string dir = 模型.新目录();
            using (var w = new 窗口())
            {
                w.载入(写模型(dir));
                w.点击("BtnWriteFile");
                // With no object checked, the write reports a COB failure and no .cob is created.
                Assert.Contains("###写cob失败!###", w.输出);
                Assert.False(File.Exists(Path.Combine(dir, "map.cob")));
            }
        }

        [Fact]
        public void 选择实体_前缀_索引_全选和反选()
        {
            string dir = 模型.新目录();
            using (var w = new 窗口())
            {
                w.载入(写模型(dir, 物体.盒子("wall1", 10, 20), 物体.盒子("wall2", 30, 40)));
                var prefix = w.控件<TextBox>("TBIndex");
                prefix.Text = "wa";
                Assert.Equal(new[] { 2, 3 }, w.模型列表.CheckedIndices.Cast<int>());
                prefix.Text = "REAL";
                // real_s joins despite the case difference, and rows 2 and 3 stay checked.
                Assert.Equal(new[] { 1, 2, 3 }, w.模型列表.CheckedIndices.Cast<int>());
                w.勾选("CBIndex");
                prefix.Text = "wall";
                Assert.Equal(new[] { 2, 3 }, w.模型列表.CheckedIndices.Cast<int>());
                w.点击("BtnAll");
                Assert.Equal(4, w.模型列表.CheckedIndices.Count);
                // BtnAll toggles: the first click checks all four rows, and the second clears
                // them.
                w.点击("BtnAll");
                Assert.Empty(w.模型列表.CheckedIndices);

                // 反选: 勾选的模型变虚, 没勾选的 real_s 成为实体
                foreach (int i in new[] { 0, 2, 3 }) w.模型列表.SetItemChecked(i, true);
                w.勾选("CBInvert");
                w.勾选("CBCOT");
                w.点击("BtnWriteFile");
            }
            // The result is the same single cell as selecting real_s directly, so inverting left
            // real_s as the only solid.
            Assert.Equal(new[] { "1.1.1->" + 实体格 }, 有面的格(Path.Combine(dir, "map.cot")));
        }
    }
}
