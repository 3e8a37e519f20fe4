/*
 * Event handlers and helpers for the editor form. One converts a chosen COB file into a cot text
 * file. Another finds or creates the .cfg file beside the loaded GMB and applies it. A third turns
 * the opacity track bar into a text value. TexturesFlush merges duplicate texture names and
 * rebuilds the shader table so that shader i uses texture i, then re-points every face at its new
 * shader. All of these work through form fields such as the texture lists, shader arrays, scene
 * objects and counts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace GMB编辑工具
{
    public partial class Form1 : Form
    {
        private void Form1_Load(object sender, EventArgs e)
        {
            // Selecting index 0 needs the cut-size combo box to hold at least one item.
            this.CBCutSize.SelectedIndex = 0;
            this.CBFilter.Checked = true;
            this.TextBoxRead3.Text = TextBoxRead3.Text + "\r\n\r\n" + "1.请认真阅读说明(重点自动设置部分)..." + "\r\n\r\n" + "2.请载入GMB或GMC..."  ;
        }

        private void BtnLoadCob_Click(object sender, EventArgs e)
        {
            OpenFileDialog openCobDialog = new OpenFileDialog();
            //初始化SaveFileDialog类的新实例
            SaveFileDialog saveCotDialog = new SaveFileDialog();
            openCobDialog.Filter = "COB文件(*.COB)|*.COB";
            saveCotDialog.Filter = "cot文件(*.cot)|*.cot";
            // Both dialogs must be confirmed. Cancelling either one returns before anything is
            // read or written.
            if (openCobDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (saveCotDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string fileCOB = openCobDialog.FileName;
            string fileCOT = saveCotDialog.FileName;
            openCOB.readCOB(fileCOB);
            // The success message appears only when writeCOBTxt reports true.
            if (openCOB.writeCOBTxt(fileCOT))
            {
                this.TextBoxRead3.Text = "\r\n\r\n\r\n" + " 1.cob文件解读成功!";
                this.TextBoxRead3.Text = TextBoxRead3.Text + "\r\n\r\n" +" 2.cot位置:cob同目录!";
            }
            // The write button is disabled and the buffers are cleared whether or not the
            // conversion succeeded.
            BtnWriteFile.Enabled = false;
            this.ClearBuff();
        }
        /// <summary>
        /// Returns false, changing nothing but TexturesNamesNew and the new counts, when the names
        /// are already unique and the shader count matches. Otherwise it rebuilds the shaders,
        /// remaps the faces and returns true. TexturesNames must hold at least one entry because
        /// index 0 is read unconditionally.
        /// </summary>
        public  bool TexturesFlush()
        {
            int i, j;
            int duplicate = 0;
            TexturesNamesNew.Add(TexturesNames[0]);
            // Keeps the first occurrence of each name in its original order. For example, [a, b,
            // a, c] becomes [a, b, c], giving a count of 3.
            for (i = 1; i < TexturesCount; i++)
            {
                duplicate = 0;
                for (j = 0; j < i; j++)
                {
                    if (string.Compare(TexturesNames[i], TexturesNames[j]) == 0)
                    {
                        duplicate = 1;
                        break;
                    }
                }
                if (duplicate == 0)
                {
                    TexturesNamesNew.Add(TexturesNames[i]);
                }
            }

            TexturesCountNew = TexturesNamesNew.Count;
            ShaderCountNew = TexturesCountNew;

            if (TexturesNames.Count == TexturesCountNew && ShaderCount == ShaderCountNew)
                return false;

            // dataNum maps each old texture index to its new one. For [a, b, a, c] the newnum
            // values are 0, 1, 0, 2.
            dataNum = new DataNumber[TexturesNames.Count];
            // Only the first ShaderCountNew slots are filled. The extra slot stays default.
            ShadersArrNew = new ShaderInfo[TexturesCountNew + 1];
            for (i = 0; i < ShaderCountNew; i++)
            {
                ShadersArrNew[i].TextureArg0 = i;
                ShadersArrNew[i].TextureArg1 = "NORMAL";
                ShadersArrNew[i].TwoSideArg0 = 0;
                ShadersArrNew[i].BlendArg0 = "DISABLE";
                ShadersArrNew[i].BlendArg1 = "1";
                ShadersArrNew[i].BlendArg2 = "0";
                ShadersArrNew[i].OpaqueArg0 = 1.0f;
            }            
            for (i = 0; i < TexturesCount; i++)
            {
                for (j = 0; j < TexturesCountNew; j++)
                {
                    if (string.Compare(TexturesNames[i], TexturesNamesNew[j]) == 0)
                    {
                        dataNum[i].newnum = j;
                        break;
                    }
                }
            }

            for (i = 0; i < SceneObjectsCount; i++)
            {
                for (j = 0; j < SceneObjectsArr[i].FacesNum; j++)
                {
                    // Example: a face on old shader 2, whose TextureArg0 is 2 (the second "a"),
                    // gets dataNum[2].newnum = 0 and so uses new shader 0.
                    int m = SceneObjectsArr[i].FacesArr[j].shaderIndex;
                    // A face moves to the new shader of its old shader's texture. Indices outside
                    // the old shader range, and shaders without a texture, become -1 rather than
                    // pointing at a shader that no longer exists.
                    if (m < 0 || m >= ShaderCount || ShadersArr[m].TextureArg0 < 0 || ShadersArr[m].TextureArg0 >= dataNum.Length)
                        SceneObjectsArr[i].FacesArr[j].shaderIndex = -1;
                    else
                        SceneObjectsArr[i].FacesArr[j].shaderIndex = dataNum[ShadersArr[m].TextureArg0].newnum;
                }
            }
            // Must run after faces are remapped, because the remap above reads the old ShadersArr with
            // dataNum. Clearing here leaves any slots past the new count zeroed.
            Array.Clear(ShadersArr, 0, ShadersArr.Length);
            // ShadersArr is reused rather than reallocated, so it must have at least
            // ShaderCountNew slots.
            for (i = 0; i < ShaderCountNew; i++)
            {
                ShadersArr[i].TextureArg0 = ShadersArrNew[i].TextureArg0;
                ShadersArr[i].TextureArg1 = "NORMAL";
                ShadersArr[i].TwoSideArg0 = 0;
                ShadersArr[i].BlendArg0 = "DISABLE";
                ShadersArr[i].BlendArg1 = "1";
                ShadersArr[i].BlendArg2 = "0";
                ShadersArr[i].OpaqueArg0 = 1.0f;
            }

            // The unique names replace the old list, and both counts become the unique count.
            TexturesNames.Clear();
            TexturesCount = TexturesCountNew;
            ShaderCount = ShaderCountNew;
            for (i = 0; i < TexturesCountNew; i++)
            {
                str = TexturesNamesNew[i];
                TexturesNames.Add(str);
            }
            return true;
        }

        private void CBConfig_CheckedChanged(object sender, EventArgs e)
        {
            // The colour change and the Checked assignment happen before the GMB check, so they
            // apply even when no GMB is loaded.
            if (this.CBConfig.CheckState == CheckState.Checked)
            {
                CBAutoSet.ForeColor = Color.Teal;
                CBConfig.Checked = true;
            }
            else
            {
                CBAutoSet.ForeColor = Color.Red;
                CBConfig.Checked = false;
            }
            this.TextBoxRead3.Text = "";

                // Without an existing GMB file the handler stops here, and no config path is
                // derived.
                if (!File.Exists(fileNameGMB))
                {
                    this.TextBoxRead3.Text = TextBoxRead3.Text + "\r\n" + "请先载入GMB文件!";
                    return;
                }
                else
                {
                    // Swaps the last three characters of the path for "cfg", so model.gmb becomes
                    // model.cfg.
                    fileConfig = fileNameGMB.Substring(0, fileNameGMB.Length - 3) + "cfg";
                }

            if (this.CBConfig.Checked)
            {
                CBConfig.ForeColor = Color.Red;
                if (!File.Exists(fileConfig))
                {
                    CreateConfig(fileConfig); Thread.Sleep(15);
                }
                ReadConfig(fileConfig);
                // A failed read deletes the file and writes a fresh one with CreateConfig.
                // ConfigToData and ForceConfigCob then run either way.
                if (!ReadConfig(fileConfig))
                {
                    File.Delete(fileConfig); CreateConfig(fileConfig);
                }
                Thread.Sleep(15);
                ConfigToData(); Thread.Sleep(15);
                ForceConfigCob();
                Thread.Sleep(30);
                this.TextBoxRead3.Text = "\r\n\r\n\r\n" + "配置数据成功读取!";
            }
            else
            {
                CBConfig.ForeColor = Color.Teal;
                // Turning the config option off switches automatic setting back on.
                CBAutoSet.Checked = true;
            }
        }

        private void trackBarOpaque_Scroll(object sender, EventArgs e)
        {
            // Gives the fraction of the maximum. For example, Value 50 with Maximum 100 shows
            // "0.5".
            var value = (float)this.trackBarOpaque.Value / this.trackBarOpaque.Maximum;
            textBoxOpaque.Text = value.ToString();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
