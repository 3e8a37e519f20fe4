/*
 * Exercises the CBConfig and CBAutoSet paths of 窗口. Each test writes a GMB, loads it and ticks the
 * option. It then asserts which models end up checked in 模型列表 and the material blocks of the GMC
 * from 只写GMC. For the config path it also checks the per-model blocks of the .des file written
 * beside the GMB.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace GMB编辑工具.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Expected four-line material block for a material whose texture name starts with fog;
        /// both the config-file and the auto-set tests expect it for material 0.
        /// </summary>
        static readonly string[] 雾化 = { "Texture 0 ALPHACHANNEL", "TwoSide 1", "Blend ENABLE sa 1", "Opaque 1.000" };

        static string[] 勾选的模型(窗口 w)
        {
            // Each 模型列表 entry has four characters before the model name; Substring(4) drops them
            // so the result compares with plain names.
            return w.模型列表.CheckedItems.Cast<string>().Select(s => s.Substring(4)).ToArray();
        }

        [Fact]
        public void 配置文件_材质0的雾化贴图_第二张地图不沿用()
        {
            string dir = 模型.新目录(), gmb = Path.Combine(dir, "map.gmb"), des = Path.Combine(dir, "map.des");
            模型.写GMB(gmb, new[] { "fog1.tga", "wall.tga" }, new[] { 0, 1 },
                物体.盒子("fogplane", 0, 10, 0), 物体.盒子("real_wall", 20, 30, 1), 物体.盒子("hide568", 40, 50, 1),
                物体.盒子("glass", 60, 70, 1), 物体.盒子("treehua1", 80, 90, 1), 物体.盒子("stone", 100, 110, 1));
            using (var w = new 窗口())
            {
                w.载入(gmb);
                w.勾选("CBConfig");
                // Only real_wall and glass are expected to be checked; hide568, treehua1, stone
                // and fogplane stay unchecked even though the .des still gets effect, visibility
                // or animation entries for them.
                Assert.Equal(new[] { "real_wall", "glass" }, 勾选的模型(w));
                string gmc = w.只写GMC();
                Assert.Contains("TextureAnimation: 1.000000 0.120000 0.000000", 模型.描述块(des, "fogplane"));
                Assert.Contains("TextureAnimation: 0.000000 0.000000 0.000000", 模型.描述块(des, "stone"));
                Assert.Equal(雾化, 模型.材质块(gmc, 0));
                Assert.Equal("Texture 1 NORMAL", 模型.材质块(gmc, 1)[0]);
                Assert.Contains("effect = \"SSWind01\"", 模型.描述块(des, "hide568"));
                Assert.Contains("visible = 0", 模型.描述块(des, "glass"));
                Assert.Contains("animation = sin", 模型.描述块(des, "treehua1"));
            }

            // A second map in a fresh directory has no fog texture. Enabling the config must check
            // nothing and leave material 0 at the default NORMAL, one-sided, unblended block, so
            // nothing from the first map carries over.
            string gmb2 = Path.Combine(模型.新目录(), "map2.gmb");
            模型.写GMB(gmb2, new[] { "stone.tga", "wall.tga" }, new[] { 0, 1 }, 物体.盒子("floor", 0, 10, 0), 物体.盒子("wall", 20, 30, 1));
            using (var w = new 窗口())
            {
                w.载入(gmb2);
                w.勾选("CBConfig");
                Assert.Empty(勾选的模型(w));
                Assert.Equal(new[] { "Texture 0 NORMAL", "TwoSide 0", "Blend DISABLE 1 0", "Opaque 1.000" }, 模型.材质块(w.只写GMC(), 0));
            }
        }

        [Fact]
        public void 配置文件_按材质的贴图设置_缺少段标记时重建()
        {
            // 不过滤贴图: 材质 0 用 fog1 (贴图 1), 材质 1 用 wall (贴图 0)
            string dir = 模型.新目录(), gmb = Path.Combine(dir, "map.gmb"), des = Path.Combine(dir, "map.des");
            模型.写GMB(gmb, new[] { "wall.tga", "fog1.tga" }, new[] { 1, 0 },
                物体.盒子("box", 0, 400, 1), 物体.盒子("fogplane", 10, 20, 0), 物体.盒子("stone", 30, 40, 1));
            using (var w = new 窗口())
            {
                w.勾选("CBFilter", false);
                w.载入(gmb);
                w.勾选("CBConfig");
                string gmc = w.只写GMC();
                // The fog block follows the texture a material maps to, not the texture at index
                // 0.
                Assert.Equal("Texture 1 ALPHACHANNEL", 模型.材质块(gmc, 0)[0]);
                Assert.Equal("Texture 0 NORMAL", 模型.材质块(gmc, 1)[0]);
                Assert.Contains("TextureAnimation: 1.000000 0.120000 0.000000", 模型.描述块(des, "fogplane"));
                Assert.Contains("TextureAnimation: 0.000000 0.000000 0.000000", 模型.描述块(des, "stone"));
            }

            // The first run leaves map.cfg beside the GMB. Deleting its [阴影效果] line and loading
            // again expects the config to still read successfully and the missing section marker
            // to be written back to the file.
            string cfg = Path.Combine(dir, "map.cfg");
            File.WriteAllLines(cfg, File.ReadAllLines(cfg).Where(l => !l.Contains("[阴影效果]")));
            using (var w = new 窗口())
            {
                w.载入(gmb);
                w.勾选("CBConfig");
                Assert.Contains("配置数据成功读取!", w.输出);
                Assert.Contains(File.ReadAllLines(cfg), l => l.Contains("[阴影效果]"));
            }
        }

        [Fact]
        public void 自动设置_按名字前缀设实体_颜色和雾化材质()
        {
            string gmb = Path.Combine(模型.新目录(), "map.gmb");
            模型.写GMB(gmb, new[] { "fog_x.tga", "wall.tga" }, new[] { 0, 1 },
                物体.盒子("real_a", 0, 10, 1), 物体.盒子("ens_b", 20, 30, 1), 物体.盒子("glass_c", 40, 50, 1),
                物体.盒子("ENSCR_d", 60, 70, 1), 物体.盒子("other", 80, 90, 1), 物体.盒子("fogp", 100, 110, 0));
            using (var w = new 窗口())
            {
                w.载入(gmb);
                w.勾选("CBAutoSet");
                // Prefixes real_, ens_, glass_ and ENSCR_ check their models, while other and fogp
                // stay unchecked. ENSCR_ vertices turn red and glass_ white with alpha 0, while
                // unmatched models keep 128 128 128 255.
                Assert.Equal(new[] { "real_a", "ens_b", "glass_c", "ENSCR_d" }, 勾选的模型(w));
                string gmc = w.只写GMC();
                Assert.All(模型.顶点行(gmc, "ENSCR_d"), l => Assert.Contains(" c 255 0 0 255 ", l));
                Assert.All(模型.顶点行(gmc, "glass_c"), l => Assert.Contains(" c 255 255 255 0 ", l));
                Assert.All(模型.顶点行(gmc, "other"), l => Assert.Contains(" c 128 128 128 255 ", l));
                Assert.Equal(雾化, 模型.材质块(gmc, 0));
                Assert.Equal("Texture 1 NORMAL", 模型.材质块(gmc, 1)[0]);
            }
        }
    }
}
