/*
 * Loads a GMB scene model and its companion files, turns the per-map text config into per-object
 * overrides and texture index lists, and writes the GMB, GMC, COB, COT and DES outputs from the
 * form's shared state. BtnOpen_Click checks the chosen file and creates any missing PST, CFG or
 * DES file beside it. It then reads the GMB and DES, fills the lists, and TextToWindow enables the
 * editing and output controls. ReadConfig matches config names against SceneObjectsArr and
 * TexturesNames, which must already hold the current map, and writes into DesSceneObjectsArr and
 * the Real/Blend lists. BtnWriteFile_Click runs the output steps in a fixed order, gated by check
 * boxes, while the other handlers keep the shader and texture lists in step and style buttons on
 * hover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;
using GMB编辑工具.Properties;

namespace GMB编辑工具
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The first line must equal ConfigStr, then each section is found by skipping lines until
        /// its marker token. The markers must therefore come in the order $1, $2, $3, $4, $5, $$$1,
        /// $$$2, [雾化效果], [混合效果], [阴影效果], #End. A marker that is missing or out of order makes the
        /// search run to end of file, and the method returns false; it returns true only after #End
        /// is reached.
        /// </summary>
        public bool ReadConfig(String path)
        {
            TextReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read));
            if(reader == null)
            {
                reader.Close();
                return false;
            }
            string str = string.Empty;

            str = reader.ReadLine();
            // The header is compared without trimming, so extra spaces on the first line make the
            // file count as invalid.
            if (str != ConfigStr)
            {
                reader.Close();
                return false;
            }
            //清空上一张地图的配置数据
            effectListName.Clear(); visibleListName.Clear(); billboardListName.Clear(); ObjectTypeListName.Clear(); animationListName.Clear(); RealCobListName.Clear(); RealCobListNum.Clear();
            // All config-derived lists are emptied before parsing, so a parse that fails part-way
            // leaves them holding only what was read from this file. DesSceneObjectsArr fields are
            // not reset here.
            BlendFogListNum.Clear(); BlendFloorListNum.Clear(); BlendShadowListNum.Clear(); BlendFogListNames.Clear(); BlendFloorListNames.Clear(); BlendShadowListNames.Clear();
            BlendFogListTexData.Clear(); BlendFloorListTexData.Clear(); BlendShadowListTexData.Clear();

            // 缺少某个段标记时会读到文件尾, ReadLine 返回 null: 此时返回 false, 出错时也关闭文件
            try
            {
            // Only NullReferenceException is caught. Other exceptions, such as an index error on a
            // line with too few tokens, still propagate after finally closes the reader.
            string[] newstr;
            do//读取effect属性
            {
                str = reader.ReadLine();
                // Each Replace shrinks a run of n spaces to n/2 rounded up, so the five passes
                // bring runs of up to 32 spaces down to one; for example 5 spaces become 3, then
                // 2, then 1. Longer runs leave empty tokens, and tabs are not treated as
                // separators.
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "$1");
            do//读取名字
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
                // The names block may span several lines. Every token of each line before the one
                // starting with *1 is taken as a name; the *1 line itself is not added.
                if (newstr.Length > 0 && newstr[0] != "*1")
                {
                    for (int i = 0; i < newstr.Length; i++)
                    {
                        effectListName.Add(newstr[i]);
                    }
                }
            } while (newstr[0] != "*1");
            // When the loop ends, newstr still holds the *1 line, so the applied value is that
            // line's third token. Quotes are turned into spaces and trimmed, so "fire" becomes
            // fire. Matching is exact and case-insensitive, and every matching object gets the
            // same value and CustomFlag.
            for(int i = 0; i < SceneObjectsCount; i++)//名字与属性结合,修改数值
            {
                for(int j = 0; j < effectListName.Count; j++)
                {
                    if (0 == string.Compare(effectListName[j].ToUpper(), SceneObjectsArr[i].name.ToUpper()))
                    {
                        DesSceneObjectsArr[i].CustomFlag = true;
                        DesSceneObjectsArr[i].effect = newstr[2].Replace("\"", " ").Trim();
                    }
                }
            }

            do//读取visible属性
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "$2");
            do
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
                if (newstr.Length > 0 && newstr[0] != "*2")
                {
                    for (int i = 0; i < newstr.Length; i++)
                    {
                        visibleListName.Add(newstr[i]);
                    }
                }
            } while (newstr[0] != "*2");
            // Same scheme as effect: the value is token 2 of the *2 line, stored as-is with any
            // quotes kept.
            for (int i = 0; i < SceneObjectsCount; i++)//名字与属性结合,修改数值
            {
                for (int j = 0; j < visibleListName.Count; j++)
                {
                    if (0 == string.Compare(visibleListName[j].ToUpper(), SceneObjectsArr[i].name.ToUpper()))
                    {
                        DesSceneObjectsArr[i].CustomFlag = true;
                        DesSceneObjectsArr[i].visible = newstr[2];
                    }
                }
            }

            do//读取billboard属性
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "$3");
            do
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
                if (newstr.Length > 0 && newstr[0] != "*3")//判断子项不为空
                {
                    for (int i = 0; i < newstr.Length; i++)
                    {
                        billboardListName.Add(newstr[i]);
                    }
                }
            } while (newstr[0] != "*3");
            // The billboard value comes from token 2 of the *3 terminator line, unchanged.
            for (int i = 0; i < SceneObjectsCount; i++)//名字与属性结合,修改数值
            {
                for (int j = 0; j < billboardListName.Count; j++)
                {
                    if (0 == string.Compare(billboardListName[j].ToUpper(), SceneObjectsArr[i].name.ToUpper()))
                    {
                        DesSceneObjectsArr[i].CustomFlag = true;
                        DesSceneObjectsArr[i].billboard = newstr[2];
                    }
                }
            }

            do//读取ObjectType属性
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "$4");
            do
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
                if (newstr.Length > 0 && newstr[0] != "*4")
                {
                    for (int i = 0; i < newstr.Length; i++)
                    {
                        ObjectTypeListName.Add(newstr[i]);
                    }
                }
            } while (newstr[0] != "*4");
            // The ObjectType value comes from token 2 of the *4 terminator line, unchanged.
            for (int i = 0; i < SceneObjectsCount; i++)//名字与属性结合,修改数值
            {
                for (int j = 0; j < ObjectTypeListName.Count; j++)
                {
                    if (0 == string.Compare(ObjectTypeListName[j].ToUpper(), SceneObjectsArr[i].name.ToUpper()))
                    {
                        DesSceneObjectsArr[i].CustomFlag = true;
                        DesSceneObjectsArr[i].ObjectType = newstr[2];
                    }
                }
            }

            do//读取animation属性
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "$5");
            do
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
                if (newstr.Length > 0 && newstr[0] != "*5")
                {
                    for (int i = 0; i < newstr.Length; i++)
                    {
                        animationListName.Add(newstr[i]);
                    }
                }
            } while (newstr[0] != "*5");
            // Tokens 2 to 6 of the *5 line give animation, deformref (quotes stripped),
            // deformsize, deformfreq and deformrange, so a matching name needs that line to have
            // at least seven tokens.
            for (int i = 0; i < SceneObjectsCount; i++)//名字与属性结合,修改数值
            {
                for (int j = 0; j < animationListName.Count; j++)
                {
                    if (0 == string.Compare(animationListName[j].ToUpper(), SceneObjectsArr[i].name.ToUpper()))
                    {
                        DesSceneObjectsArr[i].CustomFlag = true;
                        DesSceneObjectsArr[i].animation = newstr[2];
                        DesSceneObjectsArr[i].deformref = newstr[3].Replace("\"", " ").Trim();
                        DesSceneObjectsArr[i].deformsize = newstr[4];
                        DesSceneObjectsArr[i].deformfreq = newstr[5];
                        DesSceneObjectsArr[i].deformrange = newstr[6];
                    }
                }
                // A ninth token works as a name prefix. It is checked once per object, outside the
                // name loop, and applies the same five values to every object whose upper-cased
                // name starts with it; for example, prefix tree matches TREE_01 and Tree2.
                if(9 <= newstr.Length)
                {
                    String name = SceneObjectsArr[i].name.ToUpper();
                    String prefix = newstr[8].ToUpper();

                    if (name.Length >= prefix.Length && string.Compare(name.Substring(0, prefix.Length), prefix) == 0)
                    {
                        DesSceneObjectsArr[i].CustomFlag = true;
                        DesSceneObjectsArr[i].animation = newstr[2];
                        DesSceneObjectsArr[i].deformref = newstr[3].Replace("\"", " ").Trim();
                        DesSceneObjectsArr[i].deformsize = newstr[4];
                        DesSceneObjectsArr[i].deformfreq = newstr[5];
                        DesSceneObjectsArr[i].deformrange = newstr[6];
                    }
                }
            }

            // Names between $$$1 and ###1 are kept in RealCobListName and also used below as
            // prefixes.
            List<string> namelistTemp = new List<string>();//创建临时的顶点着色名字链表
            do//读取临时顶点颜色名字
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "$$$1");
            do
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
                if (newstr.Length > 0 && newstr[0] != "###1")
                {
                    for (int i = 0; i < newstr.Length; i++)
                    {
                        namelistTemp.Add(newstr[i]);
                        RealCobListName.Add(newstr[i]);
                    }
                }
            } while (newstr[0] != "###1");
            // RealCobListNum gets the scene-object index once per matching prefix, so an object
            // that matches two prefixes appears twice. Entries follow object order first, then
            // prefix order.
            for (int i = 0; i < SceneObjectsCount; i++)//名字与属性结合,修改数值
            {
                String name = SceneObjectsArr[i].name.ToUpper();
                for (int j = 0; j < namelistTemp.Count; j++)
                {
                    String prefix = namelistTemp[j].ToUpper();
                    if (name.Length >= prefix.Length && string.Compare(name.Substring(0, prefix.Length), prefix) == 0)
                    {
                        RealCobListNum.Add(i);//在场景满列表中的下标移动到这里
                    }
                }
            }
            namelistTemp.Clear();

            // $$$2 is only a marker to skip past; the three blend header lines follow it.
            do
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "$$$2");
            do//读取blendfog的各项参数
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "[雾化效果]");
            // Tokens after the [雾化效果] header are name*data pairs, so fog*12 splits into name fog
            // and data 12. Names and data stay index-aligned in their two lists, and each token
            // must contain a * for temp[1] to exist.
            for (int i = 1; i < newstr.Length; i++)
            {
                string[] temp = newstr[i].Split('*');
                BlendFogListNames.Add(temp[0]);
                BlendFogListTexData.Add(temp[1]);
            }
            // Each texture index whose upper-cased name starts with any fog name is added to
            // BlendFogListNum, once per matching prefix, scanning indices 0 to TexturesCount-1.
            for (int i = 0; i < TexturesCount; ++i)//名字与属性结合,修改数值
            {
                String name = TexturesNames[i].ToUpper();
                for (int j = 0; j < BlendFogListNames.Count; j++)
                {
                    String prefix = BlendFogListNames[j].ToUpper();
                    if (name.Length >= prefix.Length && string.Compare(name.Substring(0, prefix.Length), prefix) == 0)
                    {
                        BlendFogListNum.Add(i);//灯光列表的下标
                    }
                }
            }
            namelistTemp.Clear();

            do//读取floor的各项参数
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "[混合效果]");
            // Same name*data parsing as the fog line, filling the floor lists.
            for (int i = 1; i < newstr.Length; i++)
            {
                string[] temp = newstr[i].Split('*');
                BlendFloorListNames.Add(temp[0]);
                BlendFloorListTexData.Add(temp[1]);
            }
            for (int i = 0; i < TexturesCount; ++i)//名字与属性结合,修改数值
            {
                String name = TexturesNames[i].ToUpper();
                for (int j = 0; j < BlendFloorListNames.Count; j++)
                {
                    String prefix = BlendFloorListNames[j].ToUpper();
                    if (name.Length >= prefix.Length && string.Compare(name.Substring(0, prefix.Length), prefix) == 0)
                    {
                        BlendFloorListNum.Add(i);
                    }
                }
            }
            namelistTemp.Clear();

            do//读取shadow的各项参数
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "[阴影效果]");
            // Same name*data parsing as the fog line, filling the shadow lists.
            for (int i = 1; i < newstr.Length; i++)
            {
                string[] temp = newstr[i].Split('*');
                BlendShadowListNames.Add(temp[0]);
                BlendShadowListTexData.Add(temp[1]);
            }
            for (int i = 0; i < TexturesCount; ++i)//名字与属性结合,修改数值
            {
                String name = TexturesNames[i].ToUpper();
                for (int j = 0; j < BlendShadowListNames.Count; j++)
                {
                    String prefix = BlendShadowListNames[j].ToUpper();
                    if (name.Length >= prefix.Length && string.Compare(name.Substring(0, prefix.Length), prefix) == 0)
                    {
                        BlendShadowListNum.Add(i);
                    }
                }
            }

            // The tail is only searched for #End. A config without it returns false, even though
            // every section was already applied.
            do
            {
                str = reader.ReadLine();
                newstr = str.Trim().Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Split(' ');
            } while (newstr[0] != "#End");
            return true;
            }
            catch (NullReferenceException)
            {
                return false;
            }
            finally
            {
                // This runs on the success return and on the caught end-of-file case, so the file
                // is closed either way.
                reader.Close();
            }
        }

        /// <summary>
        /// Creates or overwrites path with a fixed PST script template. The template has header
        /// comment lines stamped with the current local time, include lines pointing to a
        /// PScriptLib folder one level up, and Scene_OnInit and Scene_OnLoad bodies with fixed init
        /// calls and snow settings. Nothing from the loaded map is written. It returns true
        /// whenever it gets to the end; I/O errors propagate as exceptions.
        /// </summary>
        public bool WritePST(String path)
        {
            TextWriter writer = new StreamWriter(path);
            String timeStr;
            timeStr = DateTime.Now.ToString();
            writer.WriteLine("# PST File");
            writer.WriteLine("# The function is realized by Li Ming");
            writer.WriteLine("# First compile time: 2021/2/20");
            writer.WriteLine("# Last modification time of file: " + timeStr);
            writer.WriteLine("");
            writer.WriteLine("#include \"..\\PScriptLib\\Def.h\"");
            writer.WriteLine("#include \"..\\PScriptLib\\box.pst\"");
            writer.WriteLine("#include \"..\\PScriptLib\\desk.pst\"");
            writer.WriteLine("#include \"..\\PScriptLib\\chair.pst\"");
            writer.WriteLine("#include \"..\\PScriptLib\\jug.pst\"");
            writer.WriteLine("");
            writer.WriteLine("Scene_OnInit()");
            writer.WriteLine("{");
            writer.WriteLine("\tInitBoxes(g_iNumBoxes);");
            writer.WriteLine("\tInitBBoxes(g_iNumBBoxes);");
            writer.WriteLine("\tInitChairs(g_iNumChairs);");
            writer.WriteLine("\tInitDeskes(g_iNumDeskes);");
            writer.WriteLine("\tInitJugs(g_iNumJugs);");
            writer.WriteLine("}");
            writer.WriteLine("Scene_OnLoad()");
            writer.WriteLine("{");
            writer.WriteLine("\tSetScene(\"snow\", 0);");
            writer.WriteLine("\tSetScene(\"snowdensity\", 500);");
            writer.WriteLine("\tSetScene(\"winddir\", 50, 0, 0);");            
            writer.WriteLine("\tSetScene(\"snowspeed\", 10, 5000);");
            writer.WriteLine("\tSetScene(\"snowsize\", 1, 500);");
            writer.WriteLine("}");
            writer.Flush();
            writer.Close();
            return true;
        }

        /// <summary>
        /// Order matters here: the header check runs before the full GMB read, and companion files
        /// are created before they are read. The DES file is regenerated when it is missing or
        /// shorter than 50 bytes, and only then read.
        /// </summary>
        private void BtnOpen_Click(object sender, EventArgs e)
        {
            ClearBuff();
            str = "";
            TextBoxRead3.Text = str;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "GMB文件(*.GMB)|*.GMB";
            DialogResult dr = openFileDialog1.ShowDialog();
            // On cancel the change and write buttons are disabled, and BtnSelect keeps whatever
            // state it had.
            if (dr != DialogResult.OK)
            {
                BtnChangeData.Enabled = false;
                BtnWriteFile.Enabled = false;
                BtnChangeData.Enabled = false;
                return;
            }
            fileNameGMB = openFileDialog1.FileName;

            
            // The four-byte header check comes first, so a non-GMB file is rejected before
            // MeteorMod.ReadGMBData parses it.
            doneFile = IsGmbMod(fileNameGMB);
            if (false == doneFile)
            {
                BtnChangeData.Enabled = false;
                BtnWriteFile.Enabled = false;
                BtnChangeData.Enabled = false;
                BtnSelect.Enabled = false;
                MessageBox.Show("这个不是gmb文件!");
                return;
            }
            doneFile = MeteorMod.ReadGMBData(fileNameGMB);
            if (false == doneFile)
            {
                MessageBox.Show("这不是GMB文件!");
                return;
            }
            /**********************  PST ***********************/
            string FilePSTName = fileNameGMB.Substring(0, fileNameGMB.Length - 3) + "pst";
            // Companion names replace the last three characters of the path, so town.GMB gives
            // town.pst, town.cfg and town.des. This relies on the three-letter extension that the
            // dialog filter asks for.
            bool IsMetPST = File.Exists(FilePSTName);
            if (false == IsMetPST)
            {
                // An existing PST is never overwritten; only a missing one gets the template.
                WritePST(FilePSTName);
            }
            fileConfig = fileNameGMB.Substring(0, fileNameGMB.Length - 3) + "cfg";
            bool IsMetconfig = File.Exists(fileConfig);//记忆的文件名
            if (false == IsMetconfig)
            {
                CreateConfig(fileConfig);//如果不存在文件，生成相应的文件并写入默认配置  
            }
            // TexturesFlush runs only when CBFilter is checked, while TextureDdsToTga runs on
            // every open that gets this far.
            if(true == CBFilter.Checked)
            {
                TexturesFlush();
            }            
            TextureDdsToTga();
            fileNameDES = fileNameGMB.Substring(0, fileNameGMB.Length - 3) + "des";
            if (File.Exists(fileNameDES))//文件存在
            {
                FileInfo fileInfo = new FileInfo(fileNameDES);
                // A short DES file is regenerated and its CreateDes result is ignored. The
                // missing-file branch instead stops with a message when creation fails.
                if(fileInfo.Length < 50)
                {
                    CreateDes(fileNameDES);
                }                
            }else//目录下不存在DES文件；重新创建操作
            {
                if(!CreateDes(fileNameDES))
                {
                    str = "创建DES文件失败!";
                    TextBoxRead3.Text = str;
                    return;
                }
            }
            doneFile = MeteorDes.ReadDES(fileNameDES);
            if (false == doneFile)
            {
                MessageBox.Show("DES文件读取失败!");
                return;
            }
            // ListBoxDisplay fills the lists before TextToWindow selects shader 0 in them.
            ListBoxDisplay();//List界面的数值填充
            TextToWindow();            
        }

        /// <summary>
        /// Writes the load summary to TextBoxRead3 and enables the editing and output controls; it
        /// always returns true.
        /// </summary>
        public bool TextToWindow()
        {
            string vertexStr, faceStr;
            int n, k, num;
            // Adds one thousands separator by hand: 12345 splits into 12 and 345 and shows as
            // 12,345, and 1005 shows as 1,005 because num is padded to three digits. Only one
            // separator is inserted, so 1234567 shows as 1234,567.
            if (VerticesCount >= 1000)
            {
                n = VerticesCount / 1000;
                num = VerticesCount % 1000;
                vertexStr = n.ToString() + ',' + num.ToString("000");
            }
            else
            {
                vertexStr = VerticesCount.ToString();
            }
            if (FacesCount >= 1000)
            {
                k = FacesCount / 1000;
                num = FacesCount % 1000;
                faceStr = k.ToString() + ',' + num.ToString("000");
            }
            else
            {
                faceStr = FacesCount.ToString();
            }

            TextBoxRead3.Text = "场景模载入成功...\r\n";
            TextBoxRead3.Text = TextBoxRead3.Text + "场景模数:" + SceneObjectsCount + " 道具数:" + DummeyObjectsCount;
            TextBoxRead3.Text = TextBoxRead3.Text + "\r\n材质数:" + ShaderCount + " 贴图数:" + TexturesCount;
            TextBoxRead3.Text = TextBoxRead3.Text + "\r\n点总数: 【" + vertexStr + "】\r\n面总数: 【" + faceStr + "】";
            TextBoxRead3.Text = TextBoxRead3.Text + "\r\n配置文件读取成功!";           

            
            
            // Selecting index 0 needs at least one shader item. It also raises
            // checkedlistBoxShader_SelectedIndexChanged, which loads shader 0 into the editors.
            checkedlistBoxShader.SelectedValue = 0;
            checkedlistBoxShader.SelectedIndex = 0;
            BtnChangeData.Enabled = true;
            BtnWriteFile.Enabled = true;
            BtnCheckedBuff.Enabled = true;
            BtnSelect.Enabled = true;
            BtnLoadGmb.Enabled = true;
            CBAutoSet.Enabled = true;
            BtnAll.Enabled = true;

            // GMB and COB output are checked after every load; the other output boxes are only
            // enabled.
            CBGMB.Checked = true;
            CBCOB.Checked = true;
            CBGMC.Enabled = true;
            CBGMB.Enabled = true;
            CBCOB.Enabled = true;
            CBCOT.Enabled = true;
            CBConfig.Enabled = true;
            return true;
        }

        /// <summary>
        /// Returns true only when the first four bytes, read as a little-endian Int32, equal
        /// gmbHead1, the "GMDL" of the "GMDL V1.00" header that WriteGMB writes. A file shorter
        /// than four bytes makes ReadInt32 throw.
        /// </summary>
        public bool IsGmbMod(string path)
        {
            int pos = 0;
            //接收头
            int gmbHead1 = 0x4C444D47;
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);            
            br.BaseStream.Position = pos;//最好是用long型，读取文件大的时
            int head1 = br.ReadInt32();           
            if (gmbHead1 != head1 )
            {
                fs.Close();
                br.Close();
                return false;//文件类型不是GMB
            }
            fs.Close();
            br.Close();
            return true;//文件类型是GMB
        }

        /// <summary>
        /// Returns true at the first line whose first space-separated token is exactly Textures,
        /// and false at end of file. The match is case-sensitive, and a leading space makes that
        /// first token empty.
        /// </summary>
        public bool IsGmcMod(string path)
        {
            TextReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read));
            string str = string.Empty;//字符串初始化
            string[] newstr;//处理后的字符串容器
            int n = 0;
            while((str = reader.ReadLine()) != null)
            {
                newstr = str.Split(' ');
                if(10 < n)//如果是配置文件的头 则返回空 反馈给主函数不需要修改的消息
                {
                    return false;//文件类型不是GMC
                }
                if(newstr[0] == "Textures")//判断单词，文件类型是GMC是
                {
                    reader.Close();
                    return true;//文件类型是GMC
                }
            }
            reader.Close();
            return false;
        }

        /// <summary>
        /// Shows a fixed help text listing the name prefixes that auto-set recognises, plus the
        /// steps for vertex colouring and the bounding box.
        /// </summary>
        private void BtnCandle_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("1.自动设置->勾选此项\n" +
                                "\t1> 实体模: real.. ens.. solid.. umenon.. esse.. entity.. cob_..\n" +
                                "\t2> 透明模: wallair.. glass.. ensop.. hyaline.. \n" +
                                "\t3> 着色模: enscr.. enscb.. enscb..\n" +
                                "\t4> 空模型: empty..(晨星自用)\n" +
                                "\t5> 羽化图: quill.. eclosion.. \n" +
                                "\t5> 通道图: wu..(雾) fog..(雾) cloud..(云) sun..(太阳) " +
                                "  moon..(月亮) \r\t" +
                                "                light..(灯) fire..(火) ripple..(涟漪) dew..(露水) \r\n" +
                                "\t\t  drip..(水滴) fountain..(喷泉)  sault..(瀑布) rain..(雨)\n" +
                                "\t\t  waterop..(水) rain..(雨)\n"+ 
                                "\t6> ......\n" +
                                "2.顶点着色->勾选此项\n" +
                                "\t1> 勾选需要修改颜色场景模\n" +
                                "\t2> 设置RGB-O的值,点击读入,读入完成后，取消顶点着色的勾选,执行\n" +
                                "\t   3.包围盒:8顶点的长方体(用滴风插件导出)生成文件即可!\n\n\n\t" +
                                "晨星QQ:123456789 (原始时间:2021年3月23日17:12:41)", "syrerix说明");
        }

        /// <summary>
        /// Stores the edits for the shader that is currently selected and names its texture.
        /// </summary>
        private void BtnChangeData_Click(object sender, EventArgs e)
        {
            TextBoxRead3.Text = "";
            int i = checkedlistBoxShader.SelectedIndex;//记录当前选中的索引值
            if (-1 == TextEditReadData(checkedlistBoxShader.SelectedIndex))//修改某一行文件数据
            {
                return;//如果处理文本过程出现错误，返回
            }
            //提示窗文件的编辑...
            str = str + " " + checkedlistBoxShader.SelectedIndex.ToString();
            // i was read before TextEditReadData ran, so the texture named is the one belonging to
            // the shader that was selected on entry.
            TextBoxRead3.Text = "\r\n" + TexturesNames[ShadersArr[i].TextureArg0] + "->已经录入";
        }
        
        /// <summary>
        /// Runs the output steps in a fixed order: texture conversion, GMB, GMC, cut size, the COB
        /// pipeline, COT text, then DES. An early return inside the COB pipeline skips the COT and
        /// DES writes and the timing report.
        /// </summary>
        private void BtnWriteFile_Click(object sender, EventArgs e)
        {
            TextBoxRead3.Text = "";
            //获得当前时间  
            str = "";
            String timeStr;
            timeStr = DateTime.Now.ToString();
            Stopwatch sw = new Stopwatch();
            sw.Start();
            TextureDdsToTga();
            if (CBGMB.Checked)
            {
                // The GMB result is kept in doneFile, which the GMC and COB messages below also
                // test.
                doneFile = MeteorMod.WriteGMB(fileNameGMB);
                if (true == doneFile)
                {
                    TextBoxRead3.Text = "GMB成功生成!";
                }
            }
            string fileNameGMC = fileNameGMB.Substring(0, fileNameGMB.Length - 3) + "gmc";
            if (CBGMC.Checked)
            {
                MeteorMod.WriteGMC(fileNameGMC);
                if (true == doneFile)
                {
                    TextBoxRead3.Text = TextBoxRead3.Text + "\r\nGMC成功生成!";
                }
            }

            // CBCutSize index 0 gives a factor of 100 and index 1 gives 101.6; any other index
            // keeps the previous CutSizeNum.
            switch (CBCutSize.SelectedIndex)
            {
                case 0:
                    CutSizeNum = 100;
                    break;
                case 1:
                    CutSizeNum = 101.6f;
                    break;
            }

            // TBCut is parsed with the current culture, and non-numeric text throws. The result is
            // clamped to the range CutSizeNum to 100000: with factor 100, 5 gives 500, 0.5 gives
            // 50 and is raised to 100, and 2000 gives 200000 and is cut to 100000.
            CutSize = float.Parse(TBCut.Text) * CutSizeNum;
            CutSize = (CutSize < CutSizeNum) ? CutSizeNum : CutSize;
            CutSize = (CutSize > 100000) ? 100000 : CutSize;

            //策划第一次做的方案
            if (CBCOB.Checked)//自动设置的方案
            {                
                // ForceCob runs only when auto-set is checked, and always before GetcobFaceData.
                if (CBAutoSet.Checked)
                {
                    ForceCob();
                }

                if(!GetcobFaceData())//得到选中模型的数据 有多少个点属于哪些三角面 来自顶点bsp
                {
                    return;
                }
                if(true == doneFile)
                {
                    TextBoxRead3.Text = TextBoxRead3.Text + "\r\n获取COB信息...";
                }
                // A failed FindSafeVessel only adds a message; the pipeline still goes on to
                // initboxcob.
                if (-1 == FindSafeVessel())
                {
                    TextBoxRead3.Text = TextBoxRead3.Text + "包围盒获取失败！";
                    
                }
                else
                {
                    TextBoxRead3.Text = TextBoxRead3.Text + "成功获取包围盒！";
                }
                // initboxcob, FaceToBox and intersectBox run in this order, and a false from
                // either of the first two aborts the whole write, DES included.
                if (!initboxcob())
                {
                    return;
                }
                if (!FaceToBox())//面信分配到相对应的包围盒中
                {
                    return;
                }
                string COBFileName = fileNameGMB.Substring(0, fileNameGMB.Length - 3) + "cob";                     
                if(!intersectBox())//is写cob文件
                {
                    TextBoxRead3.Text = TextBoxRead3.Text + "\r\n###写cob失败!###\r\n请选择需要实体模型...";
                }
                else
                {
                    if (CBCOB.Checked)
                    {
                        // The binary COB is written only when CLB has items, but the completion
                        // message below is added either way.
                        if (0 < CLB.Items.Count)
                        {
                            writeCOBByte(COBFileName);                            
                        }
                        else
                        {
                            TextBoxRead3.Text = TextBoxRead3.Text + "没有选中需要的实体,cob生成失败！";
                        }
                    }
                    TextBoxRead3.Text = TextBoxRead3.Text + "\r\n写COB文件完成!";
                }
            }
            if (CBCOT.Checked)
            {
                string COTFileName = fileNameGMB.Substring(0, fileNameGMB.Length - 3) + "cot";
                if (0 < CLB.Items.Count)
                {
                    // doneFile takes the COT result, yet the completion message is shown
                    // regardless.
                    doneFile = writeCOBTxt(COTFileName);
                    TextBoxRead3.Text = TextBoxRead3.Text + "\r\n写COT文件完成!";
                }
                else
                {
                    TextBoxRead3.Text = TextBoxRead3.Text + "没有选中需要的实体,COT生成失败！";
                }
                
            }
            fileNameDESWrite = fileNameGMB.Substring(0, fileNameGMB.Length - 3) + "des";
            MeteorDes.WriteDES(fileNameDESWrite);
            TextBoxRead3.Text = TextBoxRead3.Text + "\r\n写des文件完成!";            
            // The elapsed time covers everything since sw.Start, including texture conversion and
            // every file write.
            sw.Stop();
            TextBoxRead3.Text = TextBoxRead3.Text + "\r\n" + "耗时" + sw.ElapsedMilliseconds + "ms"+ " 么么哒!";
            TextBoxRead3.Text = TextBoxRead3.Text + "\r\n文件生成时间:";
            TextBoxRead3.Text = TextBoxRead3.Text + timeStr;
            TextBoxRead3.Text = TextBoxRead3.Text + "\r\n初次编译时间:2021年4月12日17:47:42";            
        }
        
        /// <summary>
        /// Selects, in turn, every shader whose first texture has the same name, using a
        /// case-sensitive compare; shaders with a negative TextureArg0 are skipped. The last match
        /// stays selected, and each assignment raises checkedlistBoxShader_SelectedIndexChanged.
        /// </summary>
        private void listBoxTextures_DoubleClick(object sender, EventArgs e)
        {
            if (checkedlistBoxTextures.SelectedIndex < 0) return;//没有选中的贴图
            String textureName = TexturesNames[checkedlistBoxTextures.SelectedIndex];
            for (int i = 0; i < checkedlistBoxShader.Items.Count; ++i)
            {
                if (0 <= ShadersArr[i].TextureArg0)
                {
                    if (0 == String.Compare(TexturesNames[ShadersArr[i].TextureArg0], textureName))
                    {
                        checkedlistBoxShader.SelectedIndex = i;
                    }
                }
            }
        }
        

        /// <summary>
        /// Hover styling: moving over a button turns its text red at 14 pt, and leaving turns it
        /// green at 13 pt. A new Font is created on every event.
        /// </summary>
        private void BtnChangeData_MouseLeave(object sender, System.EventArgs e)
        {
            BtnChangeData.ForeColor = Color.Green;
            BtnChangeData.Font = new Font("楷体", 13F);
        }

        private void BtnChangeData_MouseMove(object sender, MouseEventArgs e)
        {
            BtnChangeData.ForeColor = Color.Red;
            BtnChangeData.Font = new Font("楷体", 14F);
        }

        private void BtnWriteFile_MouseLeave(object sender, EventArgs e)
        {
            BtnWriteFile.ForeColor = Color.Green;
            BtnWriteFile.Font = new Font("楷体", 13F);
        }

        private void BtnWriteFile_MouseMove(object sender, MouseEventArgs e)
        {
            BtnWriteFile.ForeColor = Color.Red;
            BtnWriteFile.Font = new Font("楷体", 14F);
        }

        /// <summary>
        /// These two BtnOpen handlers style BtnLoadGmb.
        /// </summary>
        private void BtnOpen_MouseLeave(object sender, EventArgs e)
        {
            BtnLoadGmb.ForeColor = Color.Green;
            BtnLoadGmb.Font = new Font("楷体", 13F);
        }

        private void BtnOpen_MouseMove(object sender, MouseEventArgs e)
        {
            BtnLoadGmb.ForeColor = Color.Red;
            BtnLoadGmb.Font = new Font("楷体", 14F);
        }

        private void BtnCandle_MouseLeave(object sender, EventArgs e)
        {
            BtnCandle.ForeColor = Color.Green;
            BtnCandle.Font = new Font("楷体", 13F);
        }

        private void BtnCandle_MouseMove(object sender, MouseEventArgs e)
        {
            BtnCandle.ForeColor = Color.Red;
            BtnCandle.Font = new Font("楷体", 14F);
        }

        /// <summary>
        /// Passes the newly selected shader index to TextEditSetData and selects the shader's
        /// texture. A TextureArg0 of -1 clears the texture selection, which makes
        /// checkedlistBoxTextures_SelectedIndexChanged uncheck this shader.
        /// </summary>
        private void checkedlistBoxShader_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = checkedlistBoxShader.SelectedIndex;//返回列表框中当前选中项的索引                                      
            TextEditSetData(i);
            checkedlistBoxTextures.SelectedIndex = ShadersArr[i].TextureArg0;//绑定的贴图索引

            // Both branches store i, so beginIndex always ends up as the newly selected shader.
            if (0 <= checkedlistBoxTextures.SelectedIndex)
            {
                beginIndex = i;
            }
            else//材质中没有对应的贴图
            {
                beginIndex = i;
            }
        }

        /// <summary>
        /// Works like the texture double-click handler, but also checks every shader that uses the
        /// texture; the last one checked stays selected.
        /// </summary>
        private void checkedlistBoxTextures_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (checkedlistBoxTextures.SelectedIndex < 0) return;//没有选中的贴图
            String textureName = TexturesNames[checkedlistBoxTextures.SelectedIndex];
            for (int i = 0; i < checkedlistBoxShader.Items.Count; ++i)
            {
                if (0 <= ShadersArr[i].TextureArg0)
                {
                    string checkname = TexturesNames[ShadersArr[i].TextureArg0];
                    if (0 == String.Compare(checkname, textureName))
                    {
                        checkedlistBoxShader.SelectedIndex = i;
                        checkedlistBoxShader.SetItemChecked(i, true);
                    }
                }
            }
        }


        /// <summary>
        /// Toggles all items in both lists. With listSwitch 0, everything is unchecked and
        /// listSwitch becomes 1; otherwise everything is checked and it becomes 0. listSwitch is
        /// only set inside the loops, so with both lists empty it stays unchanged.
        /// </summary>
        private void BtnEmpty_Click(object sender, EventArgs e)
        {
                if (listSwitch == 0)
                {
                    for (int i = 0; i < checkedlistBoxShader.Items.Count; i++)
                    {
                        checkedlistBoxShader.SetItemChecked(i, false);
                        listSwitch = 1;
                    }
                    for (int k = 0; k < checkedlistBoxTextures.Items.Count; k++)
                    {
                        checkedlistBoxTextures.SetItemChecked(k, false);
                        listSwitch = 1;
                    }
                }
                else
                {
                    for (int j = 0; j < checkedlistBoxShader.Items.Count; j++)
                    {
                        checkedlistBoxShader.SetItemChecked(j, true);
                        listSwitch = 0;
                    }
                    for (int m = 0; m < checkedlistBoxTextures.Items.Count; m++)
                    {
                        checkedlistBoxTextures.SetItemChecked(m, true);
                        listSwitch = 0;
                    }
                }
        }



        /// <summary>
        /// Calls TextEditReadData for every checked shader in index order and lists their indices,
        /// for example 0 3 7. A -1 result is ignored, so indices whose edit failed are listed too.
        /// </summary>
        private void BtnCheckedBuff_Click(object sender, EventArgs e)
        {
            TextBoxRead3.Text = "";
            str = "";
            CheckState isChecked;
            for (int i = 0; i < checkedlistBoxShader.Items.Count; ++i)
            {
                isChecked = checkedlistBoxShader.GetItemCheckState(i);
                if (isChecked == CheckState.Checked)
                {
                    TextEditReadData(i);
                    str = str + " " + i;
                }
            }
            TextBoxRead3.Text = "\r\n已录入编号:\r\n" + str;
        }

        /// <summary>
        /// When the texture selection is cleared, the selected shader is unchecked; otherwise a
        /// checked selected shader stays checked. Nothing is done while no shader is selected.
        /// </summary>
        private void checkedlistBoxTextures_SelectedIndexChanged(object sender, EventArgs e)
        {
            int textureIndex = checkedlistBoxTextures.SelectedIndex;
            int shaderNum = checkedlistBoxShader.SelectedIndex;//贴图号不是材质号, 用选中的材质
            if (-1 == shaderNum)
            {
                return;
            }
            // Reached when a shader without a texture is selected, since
            // checkedlistBoxShader_SelectedIndexChanged sets this list's index to -1.
            if (-1 == textureIndex)
            {
                checkedlistBoxShader.SetItemChecked(shaderNum, false);
            }
            else
            {
                CheckState isChecked = checkedlistBoxShader.GetItemCheckState(shaderNum);
                if (isChecked == CheckState.Checked)
                {
                    checkedlistBoxShader.SetItemChecked(shaderNum, true);
                }
            }            
        }
    }
}
