/*
 * Builds the shared fixtures: 物体.盒子 makes box meshes, 写GMB and 写GMC write them into a fresh temp
 * folder from 新目录, and 窗口 opens Form1 and drives it by control name. 窗口.载入 has to run before
 * 只写GMC, because it sets the static Form1 file names that the .gmc path is derived from. The other
 * 模型 readers return trimmed slices of written .gmc and .des files, so assertions can compare whole
 * lines. Form1 fields such as CutSize are static, and every new 窗口 resets CutSize to 100.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GMB编辑工具.Tests
{
    /// <summary>测试用的场景物体: 顶点 (x y z), 面 (材质号 v1 v2 v3)。顶点色都是 128 128 128 255。</summary>
    class 物体
    {
        /// <summary>
        /// Written through 串, which stores the character count followed by ASCII bytes, so only
        /// ASCII names come back unchanged.
        /// </summary>
        public string 名;
        public float[][] 点;
        /// <summary>
        /// Each entry is {material, v1, v2, v3}, and the vertex numbers index this object's 点 from
        /// 0.
        /// </summary>
        public int[][] 面;

        /// <summary>8 顶点 12 面的长方体, 各轴从 a 到 b。</summary>
        public static 物体 盒子(string 名, float x0, float x1, float y0, float y1, float z0, float z1, int 材质 = 0)
        {
            var o = new 物体 { 名 = 名, 点 = new float[8][] };
            for (int i = 0; i < 8; i++)
            {
                // Bit 0 of i picks x, bit 1 picks y and bit 2 picks z. For example, i = 5 (binary
                // 101) gives (x1, y0, z1).
                o.点[i] = new[] { (i & 1) == 0 ? x0 : x1, (i & 2) == 0 ? y0 : y1, (i & 4) == 0 ? z0 : z1 };
            }
            // The entries are read three at a time as twelve triangles, two per side: faces 0-1
            // lie on z0 (vertices 0 1 3 2), 2-3 on z1, 4-5 on y0, 6-7 on y1, 8-9 on x0 and 10-11
            // on x1.
            int[] v = { 0, 1, 3, 0, 3, 2, 4, 5, 7, 4, 7, 6, 0, 1, 5, 0, 5, 4, 2, 3, 7, 2, 7, 6, 0, 2, 6, 0, 6, 4, 1, 3, 7, 1, 7, 5 };
            // Face f takes entries 3f to 3f+2, so face 1 becomes {材质, 0, 3, 2}, and all twelve
            // faces get the same material.
            o.面 = Enumerable.Range(0, 12).Select(f => new[] { 材质, v[3 * f], v[3 * f + 1], v[3 * f + 2] }).ToArray();
            return o;
        }

        public static 物体 盒子(string 名, float a, float b, int 材质 = 0)
        {
            return 盒子(名, a, b, a, b, a, b, 材质);
        }
    }

    static class 模型
    {
        public static string 新目录()
        {
            // A new GUID for each call keeps separate runs apart, so the .pst, .cfg and .des files
            // that 载入 writes are not already there.
            string dir = Path.Combine(Path.GetTempPath(), "gmb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>按 "GMDL V1.00" 的格式写 .gmb; 材质[i] 是材质 i 的贴图号。</summary>
        public static void 写GMB(string path, string[] 贴图, int[] 材质, params 物体[] 物体们)
        {
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("GMDL V1.00"));
                w.Write(贴图.Length);
                foreach (string t in 贴图) 串(w, t);
                w.Write(材质.Length);
                foreach (int m in 材质)
                {
                    // Each material is its texture number followed by fixed defaults, the same
                    // values 写GMC prints as NORMAL, TwoSide 0, Blend DISABLE 1 0 and Opaque 1.000.
                    w.Write(m); 串(w, "NORMAL"); w.Write((byte)0); 串(w, "DISABLE 1 0"); w.Write(1f);
                }
                // The object count comes first, then 2 (the number 写GMC prints after
                // DummeyObjects), then the file-wide vertex and face totals ahead of the
                // per-object counts.
                w.Write(物体们.Length); w.Write(2);
                w.Write(物体们.Sum(o => o.点.Length)); w.Write(物体们.Sum(o => o.面.Length));
                foreach (物体 o in 物体们)
                {
                    串(w, o.名); w.Write(o.点.Length); w.Write(o.面.Length);
                    foreach (float[] p in o.点)
                    {
                        w.Write(p[0]); w.Write(p[1]); w.Write(p[2]); w.Write(0f); w.Write(0f); w.Write(1f);
                        w.Write(new byte[] { 128, 128, 128, 255 }); w.Write(0f); w.Write(0f);
                    }
                    foreach (int[] f in o.面)
                    {
                        w.Write(f[0]); w.Write(f[1]); w.Write(f[2]); w.Write(f[3]); w.Write(0f); w.Write(0f); w.Write(1f);
                    }
                }
            }
        }

        static void 串(BinaryWriter w, string s)
        {
            // The character count is written as an Int32, then the ASCII bytes; Write(byte[]) adds
            // no length of its own.
            w.Write(s.Length); w.Write(Encoding.ASCII.GetBytes(s));
        }

        /// <summary>按 WriteGMC 的格式写 .gmc。</summary>
        public static void 写GMC(string path, string[] 贴图, int[] 材质, params 物体[] 物体们)
        {
            var sb = new StringBuilder("# GMC File\n# 测试模型\n");
            sb.Append("Textures " + 贴图.Length + "\n{\n");
            foreach (string t in 贴图) sb.Append("  " + t + "\n");
            sb.Append("}\nShaders " + 材质.Length + "\n");
            for (int i = 0; i < 材质.Length; i++)
            {
                sb.Append("shader " + i + "\n{\n  Texture " + 材质[i] + " NORMAL\n  TwoSide 0\n  Blend DISABLE 1 0\n  Opaque " + string.Format("{0:F3}", 1f) + "\n}\n");
            }
            sb.Append("SceneObjects " + 物体们.Length + " DummeyObjects 2\n");
            sb.Append("Vertices " + 物体们.Sum(o => o.点.Length) + " Faces " + 物体们.Sum(o => o.面.Length) + "\n");
            foreach (物体 o in 物体们)
            {
                sb.Append("Object " + o.名 + "\n{\n  Vertices " + o.点.Length + " Faces " + o.面.Length + "\n");
                foreach (float[] p in o.点)
                {
                    sb.Append(string.Format("  v {0:F3} {1:F3} {2:F3} n {3:F3} {4:F3} {5:F3} c 128 128 128 255 t {6:F3} {7:F3}\n", p[0], p[1], p[2], 0f, 0f, 1f, 0f, 0f));
                }
                foreach (int[] f in o.面)
                {
                    sb.Append(string.Format("  f {0} {1} {2} {3} {4:F3} {5:F3} {6:F3}\n", f[0], f[1], f[2], f[3], 0f, 0f, 1f));
                }
                sb.Append("}\n");
            }
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>文件里不以 '#' 开头的行 (去掉时间等注释头)。</summary>
        public static string[] 正文(string path)
        {
            return File.ReadAllLines(path).Where(l => !l.StartsWith("#")).ToArray();
        }

        /// <summary>.gmc 里第 n 个材质块的四行 (Texture TwoSide Blend Opaque)。</summary>
        public static string[] 材质块(string gmc, int n)
        {
            string[] lines = File.ReadAllLines(gmc);
            int i = Array.IndexOf(lines, "shader " + n);
            return lines.Skip(i + 2).Take(4).Select(l => l.Trim()).ToArray();
        }

        /// <summary>.gmc 里某物体的顶点行。</summary>
        public static string[] 顶点行(string gmc, string 名)
        {
            // Skip(3) passes the Object line, "{" and the "  Vertices … Faces …" line, and
            // TakeWhile stops at the first face line. If no object matches, the result is empty.
            return File.ReadAllLines(gmc).SkipWhile(l => l != "Object " + 名).Skip(3)
                .TakeWhile(l => l.StartsWith("  v ")).ToArray();
        }

        /// <summary>.des 里某物体块的行, 到它的 '}' 为止。</summary>
        public static string[] 描述块(string des, string 名)
        {
            // The block ends at the first line that is exactly "}" before trimming, so indented
            // inner lines can't end it early. The lines are trimmed only after that.
            return File.ReadAllLines(des).SkipWhile(l => l != "Object " + 名).Skip(1)
                .TakeWhile(l => l != "}").Select(l => l.Trim()).ToArray();
        }
    }

    /// <summary>显示出来的主窗口, 按控件名操作。</summary>
    class 窗口 : IDisposable
    {
        public readonly Form1 F = new Form1();

        public 窗口()
        {
            // This is set before Show, so whatever step an earlier window left in the static
            // CutSize is undone.
            Form1.CutSize = 100f;
            F.Show();
            Application.DoEvents();
        }

        public T 控件<T>(string name) where T : Control
        {
            // Find searches nested containers too. An unknown name throws on [0], and a control of
            // the wrong type throws on the cast.
            return (T)F.Controls.Find(name, true)[0];
        }

        public void 点击(string name)
        {
            控件<Button>(name).PerformClick();
        }

        /// <summary>像点击一样改 CheckState (Mono 设 Checked 不发 CheckStateChanged)。</summary>
        public void 勾选(string name, bool on = true)
        {
            控件<CheckBox>(name).CheckState = on ? CheckState.Checked : CheckState.Unchecked;
        }

        public CheckedListBox 模型列表 { get { return 控件<CheckedListBox>("CLB"); } }

        public string 输出 { get { return 控件<TextBox>("TextBoxRead3").Text; } }

        /// <summary>
        /// 载入GMB / 载入GMC 选好文件之后的步骤, 与 BtnOpen_Click、BtnLoadGmc_Click 的调用顺序相同。
        /// </summary>
        public void 载入(string path)
        {
            bool gmc = path.EndsWith(".gmc");
            F.ClearBuff();
            Assert.True(gmc ? F.IsGmcMod(path) : F.IsGmbMod(path));
            var mod = new Form1.METEORMODEL();
            Assert.True(gmc ? mod.ReadGMCData(path) : mod.ReadGMBData(path));
            // The three-letter extension is dropped but the dot is kept: ".../map.gmc" gives
            // ".../map.", and from that come map.gmb, map.pst, map.cfg and map.des.
            string stem = path.Substring(0, path.Length - 3);
            Form1.fileNameGMB = stem + "gmb";
            // The .pst and .cfg files are created only when absent, so existing ones are kept.
            if (!File.Exists(stem + "pst")) F.WritePST(stem + "pst");
            Form1.fileConfig = stem + "cfg";
            if (!File.Exists(Form1.fileConfig)) F.CreateConfig(Form1.fileConfig);
            if (控件<CheckBox>("CBFilter").Checked) F.TexturesFlush();
            F.TextureDdsToTga();
            Form1.fileNameDES = stem + "des";
            // A .des shorter than 50 bytes is treated like a missing one and is regenerated.
            if (!File.Exists(Form1.fileNameDES) || new FileInfo(Form1.fileNameDES).Length < 50) F.CreateDes(Form1.fileNameDES);
            Assert.True(new Form1.METEORDES().ReadDES(Form1.fileNameDES));
            F.ListBoxDisplay();
            F.TextToWindow();
        }

        /// <summary>只勾选 GMC 输出, 点 生成文件, 返回写出的 .gmc。</summary>
        public string 只写GMC()
        {
            // All four output boxes are set explicitly, so the click writes only the .gmc.
            勾选("CBGMB", false); 勾选("CBCOB", false); 勾选("CBCOT", false); 勾选("CBGMC");
            点击("BtnWriteFile");
            return Form1.fileNameGMB.Substring(0, Form1.fileNameGMB.Length - 3) + "gmc";
        }

        public void Dispose()
        {
            F.Dispose();
        }
    }
}
