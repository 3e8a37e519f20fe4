/*
 * Loads generated .gmb and .gmc files through 窗口.载入, then checks the companion files, the object
 * and texture lists, merged materials and a GMC read-write round trip. Two cases give malformed
 * headers to the format checks.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace GMB编辑工具.Tests
{
    public class LoadTests
    {
        [Fact]
        public void 载入GMB_合并重复贴图_生成描述文件()
        {
            string dir = 模型.新目录(), gmb = Path.Combine(dir, "map.gmb");
            // 材质 0 用贴图 1, 材质 1 用贴图 0: 材质号与贴图号不同
            模型.写GMB(gmb, new[] { "wall.tga", "floor.tga", "wall.tga" }, new[] { 1, 0, 2 },
                物体.盒子("box", 0, 400),
                物体.盒子("stone", 50, 150, 10, 20, 30, 40, 2),
                物体.盒子("grass", 200, 210, 1));
            using (var w = new 窗口())
            {
                w.载入(gmb);
                foreach (string ext in new[] { "pst", "cfg", "des" }) Assert.True(File.Exists(Path.Combine(dir, "map." + ext)));
                Assert.Equal(new[] { "0->>box", "1->>stone", "2->>grass" }, w.模型列表.Items.Cast<string>());
                // wall.tga sits at texture 0 and at texture 2, so only two names remain after
                // loading.
                Assert.Equal(new[] { "wall.tga", "floor.tga" }, Form1.TexturesNames);
                Assert.Equal(2, w.控件<System.Windows.Forms.CheckedListBox>("checkedlistBoxTextures").Items.Count);
                Assert.Contains("场景模数:3", w.输出);
                // stone spans x 50..150, y 10..20 and z 30..40; the expected position is the
                // midpoint of each range.
                Assert.Contains("Position: 100.000000 15.000000 35.000000", 模型.描述块(Path.Combine(dir, "map.des"), "stone"));
                // 每个面换成它原来贴图的新材质: 重复贴图的材质 2 与材质 1 合并到材质 0
                string[] gmc = File.ReadAllLines(w.只写GMC()).Select(l => l.Trim()).ToArray();
                // Substring(0, 9) keeps "f m a b c" from each object's first face {m, 0, 1, 3}.
                // box used material 0 (floor.tga) and becomes 1. stone's material 2 and grass's
                // material 1 both pointed at wall.tga, so both become 0.
                Assert.Equal(new[] { "f 1 0 1 3", "f 0 0 1 3", "f 0 0 1 3" }, new[] { "box", "stone", "grass" }
                    .Select(o => gmc.SkipWhile(l => l != "Object " + o).First(l => l.StartsWith("f ")).Substring(0, 9)));
            }
        }

        [Fact]
        public void 不是GMDL开头的文件被拒绝()
        {
            string bad = Path.Combine(模型.新目录(), "bad.gmb");
            // The header has the same length as a valid one, but reads "GMBL" instead of "GMDL".
            File.WriteAllText(bad, "GMBL V1.00 xxxxxxxx");
            using (var w = new 窗口()) Assert.False(w.F.IsGmbMod(bad));
        }

        [Fact]
        public void 载入GMC_读回的模型与原文件相同()
        {
            string dir = 模型.新目录(), gmc = Path.Combine(dir, "map.gmc");
            模型.写GMC(gmc, new[] { "a.tga", "b.tga" }, new[] { 0, 1 },
                物体.盒子("box", 0, 400), 物体.盒子("rock", 50.5f, 60.25f, 1));
            string[] before = 模型.正文(gmc);
            using (var w = new 窗口())
            {
                w.载入(gmc);
                // The file has two textures, two shaders and two objects, with 2 × 8 vertices and
                // 2 × 12 faces.
                Assert.Equal(new[] { 2, 2, 2, 16, 24 }, new[] { Form1.TexturesCount, Form1.ShaderCount, Form1.SceneObjectsCount, Form1.VerticesCount, Form1.FacesCount });
                // Vertex 1 of rock has only bit 0 set, so it is (x1, y0, z0) = (60.25, 50.5,
                // 50.5).
                Assert.Equal("v 60.250 50.500 50.500 n 0.000 0.000 1.000 c 128 128 128 255 t 0.000 0.000", 模型.顶点行(gmc, "rock")[1].Trim());
                Assert.True(File.Exists(Path.Combine(dir, "map.des")));
                string copy = Path.Combine(dir, "copy.gmc");
                new Form1.METEORMODEL().WriteGMC(copy);
                // The copy is written from the loaded data. Equal bodies without the '#' lines
                // show the round trip changed nothing.
                Assert.Equal(before, 模型.正文(copy));
            }
        }

        [Fact]
        public void 没有Textures行的文件不是GMC()
        {
            string bad = Path.Combine(模型.新目录(), "bad.gmc");
            File.WriteAllText(bad, "# GMC File\nShaders 0\n");
            using (var w = new 窗口()) Assert.False(w.F.IsGmcMod(bad));
        }
    }
}
