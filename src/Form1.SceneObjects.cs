/*
 * Holds the editor form's scene-object handlers and helpers. It checks scene objects in CLB by
 * name prefix, writes vertex colours into SceneObjectsArr, marks shaders as fog or floor by
 * texture, files faces into the boxcob grid, and drives loading a GMC and writing a COB. A CLB row
 * index is also used as the SceneObjectsArr index, so both must list objects in the same order.
 * Loading a GMC sets fileNameGMB, which the COB writer later turns into its output name. The two
 * colouring checkboxes untick each other, so only one colouring mode is active at a time.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;

namespace GMB编辑工具
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Files each real face into every boxcob cell that its begin/end range overlaps. Cells are
		/// CutSize wide and counted from baoweihe's begin corner, and boxcob is indexed [z,y,x].
		/// Cell indices run up to xnum, ynum and znum inclusive, so the grid must hold num+1 cells
		/// per axis. Always returns true.
		/// </summary>
		public bool FaceToSafe()
		{
			
			int i;
			int NumX1, NumY1, NumZ1, NumX2, NumY2,NumZ2;
			
			for(i=0; i<FacesCount;i++)
			{
                // A face whose end lies below the box start on any axis cannot reach a cell, so it
                // is skipped. A face lying wholly past the far end is not skipped here but still
                // gets no cells: its start cell then exceeds the capped end cell, and the loops
                // run zero times.
                if (cobfaceArr[i].endx < baoweihe.beginx) continue;
                if (cobfaceArr[i].endy < baoweihe.beginy) continue;
                if (cobfaceArr[i].endz < baoweihe.beginz) continue;

                float difx = cobfaceArr[i].beginx - baoweihe.beginx;
                float dify = cobfaceArr[i].beginy - baoweihe.beginy;
                float difz = cobfaceArr[i].beginz - baoweihe.beginz;

				// Truncating to int gives the cell index. With beginx 0 and CutSize 10, a face
				// spanning x 20..35 gives NumX1 2 and NumX2 3, so cells 2 and 3 are visited.
				NumX1 = (int)(difx / CutSize);
				NumY1 = (int)(dify / CutSize);
				NumZ1 = (int)(difz / CutSize);
				NumX2 = (int)((cobfaceArr[i].endx - baoweihe.beginx) / CutSize);
				NumY2 = (int)((cobfaceArr[i].endy - baoweihe.beginy) / CutSize);
				NumZ2 = (int)((cobfaceArr[i].endz - baoweihe.beginz) / CutSize);
				
				// Parts of a face that lie before the box start fold into cell 0.
				if(NumX1<0) NumX1=0;
				if(NumY1<0) NumY1=0;
				if(NumZ1<0) NumZ1=0;
				if(NumX2<0) NumX2=0;
				if(NumY2<0) NumY2=0;
				if(NumZ2<0) NumZ2=0;
				// 末格不超过网格的最后一格, 否则下面把计数器压回 num 后循环永远结束不了
				if(NumX2>baoweihe.xnum) NumX2=baoweihe.xnum;
				if(NumY2>baoweihe.ynum) NumY2=baoweihe.ynum;
				if(NumZ2>baoweihe.znum) NumZ2=baoweihe.znum;
				
				// Walks z, then y, then x over inclusive ranges, so a face inside a single cell
				// still visits that one cell.
				for(int k=NumZ1;k<NumZ2+1;k++)
				{
					for(int l=NumY1;l<NumY2+1;l++)
					{
						for(int m=NumX1;m<NumX2+1;m++)
						{
							// Faces whose isreal is false are visited but never added to any cell.
							if( cobfaceArr[i].isreal )
							{
								
								//刚好切入边界，切入盒子比原trl小集合的盒子要少一格
								//预留一格空间
								if(difx%CutSize == 0)
								{
									int m1 = m-1;
									m1 = (m1 < 0) ? 0 : m1;
									// Only the last entry is tested for duplicates. That is enough
									// because all of one face's numbers are added one after
									// another before the next face is handled. If the neighbour
									// already ends with this face, continue moves on to the next
									// m, and the remaining adds for this cell are skipped.
									if( boxcob[k,l,m1].NumberArr.Count > 0 && 
										boxcob[k,l,m1].NumberArr[boxcob[k,l,m1].NumberArr.Count-1] == cobfaceArr[i].Number ) continue;
									boxcob[k,l,m1].NumberArr.Add( cobfaceArr[i].Number );
								}
								// Same boundary rule along y, using the previous row l-1.
								if(dify%CutSize == 0)
								{
									int l1 = l-1;
									l1 = (l1 < 0) ? 0 : l1;
									if( boxcob[k,l1,m].NumberArr.Count > 0 && 
										boxcob[k,l1,m].NumberArr[boxcob[k,l1,m].NumberArr.Count-1] == cobfaceArr[i].Number ) continue;
									boxcob[k,l1,m].NumberArr.Add( cobfaceArr[i].Number );
								}
								// Same boundary rule along z, using the previous layer k-1.
								if(difz%CutSize == 0)
								{
									int k1 = k-1;
									k1 = (k1 < 0) ? 0 : k1;
									if( boxcob[k1,l,m].NumberArr.Count > 0 && 
										boxcob[k1,l,m].NumberArr[boxcob[k1,l,m].NumberArr.Count-1] == cobfaceArr[i].Number ) continue;
									boxcob[k1,l,m].NumberArr.Add( cobfaceArr[i].Number );
								}
								
								// These clamps rewrite the loop counters themselves. The end cells
								// are already capped at xnum, ynum and znum above, so the upper
								// clamps change nothing.
								m = (m<0) ? 0 : m;
								l = (l<0) ? 0 : l;
								k = (k<0) ? 0 : k;
								
								m = (m>baoweihe.xnum) ? baoweihe.xnum : m;
								l = (l>baoweihe.ynum) ? baoweihe.ynum : l;
								k = (k>baoweihe.znum) ? baoweihe.znum : k;
								
								// This is the main add for the current cell. It is skipped when
								// the face is already the cell's last entry, for example when the
								// boundary step above has just put it into the same cell at index
								// 0.
								if( boxcob[k,l,m].NumberArr.Count > 0 && 
									boxcob[k,l,m].NumberArr[boxcob[k,l,m].NumberArr.Count-1] == cobfaceArr[i].Number )
								{ }
								else
								{
									boxcob[k,l,m].NumberArr.Add( cobfaceArr[i].Number );
								}
							}
						}
					}
				}
				
			}
			
			return true;
		}
		
		/// <summary>
		/// Copies the RGBA values typed in TBC1..TBC4 into every vertex of each checked object,
		/// reading SceneObjectsArr at the checked row's index. int.Parse throws on empty or
		/// non-numeric text, so all four boxes must hold numbers first.
		/// </summary>
		public bool GetObjectColor()
		{
			int c1, c2, c3, c4;
			
			c1 = int.Parse(TBC1.Text);
			c2 = int.Parse(TBC2.Text);
			c3 = int.Parse(TBC3.Text);
            c4 = int.Parse(TBC4.Text);

			int count = 0;
			
			// Only the upper bound is enforced: 300 becomes 255, and smaller values pass
			// unchanged.
			c1 = (c1 > 255) ? 255 : c1;
			c2 = (c2 > 255) ? 255 : c2;
			c3 = (c3 > 255) ? 255 : c3;
            c4 = (c4 > 255) ? 255 : c4;
			
			for(int i=0; i<CLB.Items.Count; i++)
			{
				if(CLB.GetItemCheckState(i) == CheckState.Checked)
				{
					for(count=0; count<SceneObjectsArr[i].VerticesNum; count++)
					{
						SceneObjectsArr[i].VerticesArr[count].c1 = c1;
						SceneObjectsArr[i].VerticesArr[count].c2 = c2;
						SceneObjectsArr[i].VerticesArr[count].c3 = c3;
						SceneObjectsArr[i].VerticesArr[count].c4 = c4;
					}
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Toggles every CLB item between all checked and all unchecked. flagcob records which was
		/// done last: 0 means the next click checks everything. With an empty list nothing happens
		/// and flagcob keeps its value.
		/// </summary>
		void BtnAll_Click(object sender, EventArgs e)
		{
			int i=0;

			//贴图全选或不选
            if (CLB.Items.Count > 0)
            {
                if (flagcob == 0)
                {

                    // A do-while is sound here because the Count > 0 test above guarantees that
                    // item 0 exists.
                    do
                    {
                        CLB.SetItemChecked(i, true);
                        i++;
                    }
                    while (i < CLB.Items.Count);

                    flagcob = 1;

                    return;
                }

                else
                {
                    do
                    {
                        CLB.SetItemChecked(i, false);
                        i++;
                    }
                    while (i < CLB.Items.Count);

                    flagcob = 0;

                    return;
                }
            }
			
			
			
		}
		/// <summary>
		/// Builds the COB file for the loaded model in a fixed order. Face data is gathered and a
		/// bounding vessel is found, where -1 aborts without writing. Then the box grid is
		/// initialised, faces are placed into it, and box intersections are worked out before
		/// anything is written.
		/// </summary>
		void BtnCobWrite_Click(object sender, EventArgs e)
		{
		    //修正模型面数
			GetcobFaceData();
			int safevesselNumber = FindSafeVessel();
			
			if(-1 == safevesselNumber)
			{
				return;
			}
			
			initboxcob();
			FaceToBox();
			intersectBox();
			
			string COBFileName;
			// Replaces the last three characters of fileNameGMB, which is set when a GMC is
			// loaded, with "cob": "scene.gmb" becomes "scene.cob". This assumes a three-letter
			// extension.
			COBFileName = fileNameGMB.Substring(0, fileNameGMB.Length-3);		//GMB,COT,COB 文件名
			COBFileName += "cob";
			
			// If the write fails, an error message is shown and the success message is skipped.
			if(!writeCOBByte(COBFileName))
			{
				MessageBox.Show("写cob失败!!", "提示");
				
				return;
			}
			
			MessageBox.Show("提示:文件成功生成cob!\n\n感谢人员:小明，阿强", "QQ：123456789");
			
			
		}
		
		
		/// <summary>
		/// Live prefix filter over CLB. The typed text is trimmed and upper-cased, then compared
		/// with the same-length start of each trimmed, upper-cased object name, so typing "ens"
		/// checks "EnsCR_wall". Names shorter than the prefix are always unchecked. Non-matching
		/// names are unchecked only while CBIndex is ticked; otherwise their state is kept.
		/// </summary>
		void TBIndex_TextChanged(object sender, EventArgs e)
		{
			string prefix = TBIndex.Text.Trim().ToUpper();
			string namePrefix = "";
			int prefixLength = prefix.Length;
			
			for(int i=0;i<SceneObjectsCount;i++)
			{
				if(SceneObjectsArr[i].name.Length < prefixLength)
				{
					CLB.SetItemChecked(i, false);
					continue;
				}
				else namePrefix = SceneObjectsArr[i].name.Trim().Substring(0, prefixLength).ToUpper();
				
				if(string.Compare(namePrefix, prefix) == 0)
				{
					// With an empty prefix every name matches an empty start, yet nothing gets
					// checked, so clearing the box leaves all checks as they were.
					if(prefixLength >= 1) CLB.SetItemChecked(i, true);
				}
				else
				{
					if(this.CBIndex.Checked == true) CLB.SetItemChecked(i, false);
				}
			}
		}
		
		/// <summary>
		/// Applies fixed naming rules. It checks every object whose name starts with one of
		/// IndexName's words, ignoring case. It then marks a shader as fog or floor when the name
		/// of its first texture starts with a word from SRealFogName or SRealFloorName. It only
		/// adds checks and settings, never clears them, and always returns true.
		/// </summary>
		public bool ForceCob()
		{
			string IndexCompare;		//索引值
			string name;				//物体名称
			int length;
			
			string[] IndexName = new string[10]{"real", "ens", "solid", "umenon", "esse", "entity", "cob_", "hyaline", "glass", "wallair" };
			
			for(int j=0;j<SceneObjectsCount;j++)
			{
				for(int i=0;i<IndexName.Length;i++)
				{
					IndexCompare = IndexName[i].Trim().ToUpper();
					length = IndexCompare.Length;
					
					// A name shorter than the word cannot match, so it is skipped before Substring
					// runs.
					if( SceneObjectsArr[j].name.Length < length ) continue;
					name = SceneObjectsArr[j].name.Trim().Substring(0, length).ToUpper();
					
					if(string.Compare(name, IndexCompare) == 0)
					{
						CLB.SetItemChecked(j, true);
						
					}
				}
				
			}//end check for listbox
			
			string[] SRealFogName = new string[14]{"wu", "fog", "cloud", "sun", "moon", "light", "fire", "ripple", "dew", "drip", "fountain", "sault", "waterop","rain"};
			
			string[] SRealFloorName = new string[1]{"eclosion"};
			
			int tindex = 0;
			// Shader row g is read from ShadersArr[g], so the shader list and ShadersArr must
			// share the same order.
			for(int g=0;g<checkedlistBoxShader.Items.Count; g++)
			{
				for(int h=0;h<SRealFogName.Length; h++)
				{
					IndexCompare = SRealFogName[h].Trim().ToUpper();
					length = IndexCompare.Length;
					
					tindex = ShadersArr[g].TextureArg0;
					
					// A negative TextureArg0 cannot index TexturesNames, so that shader is
					// skipped. Matching is by prefix, so "wu" also matches a texture named
					// "wulin.tga".
					if(tindex < 0 || TexturesNames[tindex].Length < length) continue;
					
					name = TexturesNames[tindex].Substring(0, length).ToUpper();
					
					if(string.Compare(IndexCompare,name) == 0)
					{
						SetShaderFog(g);
					}
				}
				
				// The floor words are tested the same way; a shader can end up set as both fog and
				// floor if its texture matches one word from each list.
				for(int h=0;h<SRealFloorName.Length; h++)
				{
					IndexCompare = SRealFloorName[h].Trim().ToUpper();
					length = IndexCompare.Length;
					
					tindex = ShadersArr[g].TextureArg0;
					
					if(tindex < 0 || TexturesNames[tindex].Length < length) continue;
					
					name = TexturesNames[tindex].Substring(0, length).ToUpper();
					
					if(string.Compare(IndexCompare,name) == 0)
					{
						SetShaderFloor(g);
					}
				}
				
			}//end check for shader
			
			return true;
		}
		
		
		//自动对自定义指定的名称强制进行CFG配置
		public bool ForceConfigCob()
		{
			// Uses the same prefix checking as ForceCob, but takes the prefixes from
			// RealCobListName. Fog and floor shaders are picked by texture number instead of by
			// texture name.
			int count = 0;
			
			// An empty RealCobListName returns false at once, so the BlendFogListNum and
			// BlendFloorListNum passes below are skipped as well.
			if(RealCobListName.Count < 1) return false;

			
			string IndexCompare;		
			int length;
			string name;				
			
			int count2 = 0;
			
			for(count=0;count<SceneObjectsCount;count++)
			{
				for(count2=0;count2<RealCobListName.Count;count2++)
				{
					IndexCompare = RealCobListName[count2].Trim().ToUpper();
					length = IndexCompare.Length;
					
					if( SceneObjectsArr[count].name.Length < length ) continue;
					name = SceneObjectsArr[count].name.Trim().Substring(0, length).ToUpper();
					
					if(string.Compare(name, IndexCompare) == 0)
					{
						CLB.SetItemChecked(count, true);
					}
				}
			}
			
			for(count=0;count<BlendFogListNum.Count;count++)
			{
				//列表里是贴图号: 设置用这张贴图的材质
				for(count2=0;count2<ShaderCount;count2++)
				{
					// Every shader whose first texture equals the listed number becomes fog, so a
					// texture shared by several shaders affects all of them.
					if(ShadersArr[count2].TextureArg0 == BlendFogListNum[count]) SetShaderFog(count2);
				}
			}
			
			for(count=0;count<BlendFloorListNum.Count;count++)
			{
				//列表里是贴图号: 设置用这张贴图的材质
				for(count2=0;count2<ShaderCount;count2++)
				{
					// Same texture-number match for floor shaders.
					if(ShadersArr[count2].TextureArg0 == BlendFloorListNum[count]) SetShaderFloor(count2);
				}
			}
			
			return true;
		}

		

		/// <summary>
		/// Sets each object's centre to the midpoint of its vertex bounding box. Max and min start
		/// from the first vertex, so x values 10..30 give a centre of 20. An object with no
		/// vertices gets centre (0,0,0).
		/// </summary>
		public bool GetModelAxiePosition()
		{
			// A new array is made on every call, so earlier centres and settings are dropped and
			// the length always follows SceneObjectsCount.
			AxiePosArr = new VerticeAxiePosition[SceneObjectsCount];
			
			float maxx1,maxy1,maxz1;
			float minx1,miny1,minz1;
			
			for(int count=0; count<SceneObjectsCount; count++)
			{
				maxx1 = 0; maxy1 = 0; maxz1 = 0;
				minx1 = 0; miny1 = 0; minz1 = 0;

				//传入顶点采集临界坐标
				if(SceneObjectsArr[count].VerticesNum > 0)
				{
					// Seeding from the first vertex rather than 0 matters: starting at 0, x values
					// 10..30 would give a min of 0 and a centre of 15.
					maxx1 = minx1 = SceneObjectsArr[count].VerticesArr[0].x;
					maxy1 = miny1 = SceneObjectsArr[count].VerticesArr[0].y;
					maxz1 = minz1 = SceneObjectsArr[count].VerticesArr[0].z;
					for(int j=0; j<SceneObjectsArr[count].VerticesNum; j++)		//物体对应的顶点数量
					{
						maxx1 = SceneObjectsArr[count].VerticesArr[j].x > maxx1 ? SceneObjectsArr[count].VerticesArr[j].x : maxx1;
						minx1 = SceneObjectsArr[count].VerticesArr[j].x < minx1 ? SceneObjectsArr[count].VerticesArr[j].x : minx1;
						
						maxy1 = SceneObjectsArr[count].VerticesArr[j].y > maxy1 ? SceneObjectsArr[count].VerticesArr[j].y : maxy1;
						miny1 = SceneObjectsArr[count].VerticesArr[j].y < miny1 ? SceneObjectsArr[count].VerticesArr[j].y : miny1;

						maxz1 = SceneObjectsArr[count].VerticesArr[j].z > maxz1 ? SceneObjectsArr[count].VerticesArr[j].z : maxz1;
						minz1 = SceneObjectsArr[count].VerticesArr[j].z < minz1 ? SceneObjectsArr[count].VerticesArr[j].z : minz1;
					}
				}
				
				//获取坐标
				AxiePosArr[count].x = (maxx1+minx1)/2;
				AxiePosArr[count].y = (maxy1+miny1)/2;
				AxiePosArr[count].z = (maxz1+minz1)/2;
				
				//初始化
				AxiePosArr[count].QuaX = -1;
				AxiePosArr[count].QuaY = 0;
				AxiePosArr[count].QuaZ = 0;
				AxiePosArr[count].QuaBase = 0;
				AxiePosArr[count].TexSwitch = 0;
				AxiePosArr[count].TexX = 0;
				AxiePosArr[count].TexY = 0;
			}
			
			return true;
		}
		
		/// <summary>
		/// Loads a GMC model and its companion files, stopping at the first failure: a cancelled
		/// dialog, a file IsGmcMod rejects, unreadable GMC data, or a DES file that cannot be
		/// created or read. Missing PST and CFG files are created next to the model and textures
		/// are processed. The lists and text fields are refilled only at the end.
		/// </summary>
		void BtnLoadGmc_Click(object sender, EventArgs e)
		{
			// ClearBuff runs before the dialog opens, so it runs even when the user cancels.
			ClearBuff();
			TextBoxRead3.Text = str;
			
			OpenFileDialog FileDia = new OpenFileDialog();
			FileDia.Filter = "GMC文件(*.GMC)|*.GMC";
			
			DialogResult DResult = FileDia.ShowDialog();
			
			// A cancelled dialog disables the change and write buttons.
			if(DResult != DialogResult.OK)
			{
				BtnChangeData.Enabled = false;
				BtnWriteFile.Enabled = false;
				BtnChangeData.Enabled = false;
				
				return;
				
			}
			
			fileNameGMC = FileDia.FileName;
			
			
			// doneFile holds the result of each step in turn, and IsGmcMod is checked before any
			// model data is read.
			doneFile = IsGmcMod(fileNameGMC);
			
            if (!doneFile)
			{
				BtnChangeData.Enabled = false;
				BtnWriteFile.Enabled = false;
				BtnChangeData.Enabled = false;
				BtnSelect.Enabled = false;
				MessageBox.Show("这个不是gmc文件!");
				
				return;
			}
			
            doneFile = MeteorMod.ReadGMCData(fileNameGMC);

			if(!doneFile)
			{
				MessageBox.Show("GMC文件错误!");
				return ;
			}
			
			string pstfile;
			//GMC的pst cfg des和生成的文件都在GMC旁边同名,对应的GMB就是转换出来的模型
			fileNameGMB = fileNameGMC.Substring(0, fileNameGMC.Length-3) + "gmb";
			pstfile = fileNameGMB.Substring(0, fileNameGMB.Length-3);
			pstfile += "pst";
			// Existing PST and CFG files are kept; only missing ones are written.
			if(!File.Exists(pstfile))
			{
				WritePST(pstfile);
			}
			
            fileConfig = fileNameGMB.Substring(0, fileNameGMB.Length - 3);
            fileConfig += "cfg";
            if (!File.Exists(fileConfig))
            {
                CreateConfig(fileConfig);

            }
            // TexturesFlush runs only while CBFilter is ticked, and always before TextureDdsToTga.
            if (CBFilter.Checked)
            {             
                TexturesFlush();
            }

            TextureDdsToTga();
            
            fileNameDES = fileNameGMB.Substring(0, fileNameGMB.Length - 3);

            fileNameDES += "des";
            if (!File.Exists(fileNameDES))
            {
                if (!CreateDes(fileNameDES))
                {
                    str = "缺少Des文件,DES文件打开失败!";
                    TextBoxRead3.Text = str;
                    return;
                }
            }
            else
            {
                // A DES file under 50 bytes is rewritten by CreateDes without checking the result;
                // ReadDES below then decides whether it loads.
                FileInfo finfo = new FileInfo(fileNameDES);
                if (finfo.Length < 50)
                {
                    CreateDes(fileNameDES);
                }
            }

			// The DES file must exist before this read, which is why the create steps come first.
			doneFile = MeteorDes.ReadDES(fileNameDES);
			if(!doneFile)
			{
				MessageBox.Show("DES文件读取失败!");
				return ;
			}

            // The display methods run only after both the GMC read and the DES read have
            // succeeded.
            ListBoxDisplay();

			TextToWindow();
			
			
		}
		
		/// <summary>
		/// Hover effect: the button turns red and grows from 13 to 14 points while the mouse is
		/// over it, and turns back to green at 13 points on leave.
		/// </summary>
		void BtnLoadGmc_MouseLeave(object sender, EventArgs e)
		{
			BtnLoadGmc.ForeColor = Color.Green;
			BtnLoadGmc.Font = new Font("楷体",13);
		}
		
		void BtnLoadGmc_MouseMove(object sender, MouseEventArgs e)
		{
			BtnLoadGmc.ForeColor = Color.Red;
			BtnLoadGmc.Font = new Font("楷体",14);
		}
		
		/// <summary>
		/// The switch image follows TwoSideFlag. When off, it shows switch1 at rest and switch2
		/// under the mouse; when on, it shows switch3 in both cases.
		/// </summary>
		void BtnTwoSide_MouseLeave(object sender, EventArgs e)
		{
			if(TwoSideFlag == false)
			{
				BtnTwoSide.BackgroundImage = Properties.Resources.switch1;

			}

			if(TwoSideFlag)
			{
				BtnTwoSide.BackgroundImage = Properties.Resources.switch3;

			}
			
		}
		
		void BtnTwoSide_MouseMove(object sender, MouseEventArgs e)
		{
			if(TwoSideFlag == false)
			{
				BtnTwoSide.BackgroundImage = Properties.Resources.switch2;
				
			}

			if(TwoSideFlag)
			{
				BtnTwoSide.BackgroundImage = Properties.Resources.switch3;
				
			}
			
		}
		
		/// <summary>
		/// The click only flips the flag; the image changes on the next mouse move or leave event.
		/// </summary>
		void BtnTwoSide_Click(object sender, EventArgs e)
		{
			//开关切换
            TwoSideFlag = !TwoSideFlag;
		}
			
		
		/// <summary>
		/// Same hover effect as the load button, from 13 to 14 points.
		/// </summary>
		void BtnCheckedBuff_MouseLeave(object sender, EventArgs e)
		{
			BtnCheckedBuff.ForeColor = Color.Green;
			BtnCheckedBuff.Font = new Font("楷体",13);
		}
		
		void BtnCheckedBuff_MouseMove(object sender, MouseEventArgs e)
		{
			BtnCheckedBuff.ForeColor = Color.Red;
			BtnCheckedBuff.Font = new Font("楷体",14);
		}
		
		//着色前弹出文本框
		void CBColor_CheckStateChanged(object sender, EventArgs e)
		{
            // While manual colouring is on, the write button is disabled and the four RGBA boxes
            // are editable; turning it off reverses both.
            if (CBColor.Checked)
            {
                BtnWriteFile.Enabled = false;

                TBC1.Enabled = true;
                TBC2.Enabled = true;
                TBC3.Enabled = true;
                TBC4.Enabled = true;
            }
            else
            {
                BtnWriteFile.Enabled = true;

                TBC1.Enabled = false;
                TBC2.Enabled = false;
                TBC3.Enabled = false;
                TBC4.Enabled = false;
            }
		}
		
		
		/// <summary>
		/// Only digits and backspace (char code 8) get through; any other key is marked handled and
		/// dropped, so a minus sign cannot be typed.
		/// </summary>
		void TBC1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
			{
				e.Handled = true;
			}
			
		}
		
		/// <summary>
		/// Same digit-and-backspace filter as TBC1.
		/// </summary>
		void TBC2_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
			{
				e.Handled = true;
			}
			
		}
		
		/// <summary>
		/// Applies the colour only while CBColor is ticked, but the summary text is shown either
		/// way.
		/// </summary>
		void BtnColorRead_Click(object sender, EventArgs e)
		{
			

            if (this.CBColor.Checked) GetObjectColor();
			
			str = "即将存入RGB颜色\r\nRED: "+TBC1.Text
				+"\r\nGREEN: "+TBC2.Text
				+"\r\nBLUE: "+TBC3.Text
				+"\r\n不透明度: "+TBC4.Text
				+" \r\nRGB颜色成功存入";

			str += "\r\n已存入点材质值";
			TextBoxRead3.Text = str;
			
		}
		
		//自动设置开关
		void CBAutoSet_CheckedChanged(object sender, EventArgs e)
		{
            //开关状态监视
            if (this.CBAutoSet.CheckState == CheckState.Checked)
            {
                // Ticking auto-set unticks CBConfig and unticking it ticks CBConfig again, so the
                // two switches stay opposite.
                this.CBAutoSet.ForeColor = Color.Red;
                this.CBConfig.Checked = false;
            }
            else
            {
                this.CBAutoSet.ForeColor = Color.Teal;
                this.CBConfig.Checked = true;
            }

            int c1, c2, c3, c4 = int.Parse(TBAlpha.Text);

            int k = 0;
            c1 = c2 = c3 = 0;
            c4 = 255;

            // Objects whose names start with one of these words, ignoring case, are made white
            // with alpha 0.
            string[] transparentPrefixes = new string[] { "wallair", "glass", "ensop", "hyaline", "empty" };

            int count;
            string str2 = "ENS";
            int leng = 3;
            // Vertex colours change only when auto-set is switched on; switching it off touches no
            // colours. ForceCob runs first, so its checks are in place before the colour rules
            // run.
            if (this.CBAutoSet.Checked)
            {
                ForceCob();
                Thread.Sleep(15);
                str = "\r\n\r\n\r\n自动设置参数成功!";
                TextBoxRead3.Text = str;

                // The rules run in order for each object, and later rules overwrite earlier ones.
                // An object named "GlassBox" matching TBBaoweiName first turns black with alpha 0,
                // then the "glass" rule makes it white with alpha 0.
                for (int i = 0; i < CLB.Items.Count; i++)
                {
                    str2 = "";
                    str2 = SceneObjectsArr[i].name.ToUpper();
                    // This is an exact, case-insensitive match of the whole untrimmed name against
                    // TBBaoweiName.
                    if (string.Compare(str2, TBBaoweiName.Text.ToUpper()) == 0)
                    {
                        c1 = c2 = c3 = 0;//前面的物体可能留下了白色或 ENS 颜色
                        c4 = 0;

                        for (k = 0; k < SceneObjectsArr[i].VerticesNum; k++)
                        {
                            SceneObjectsArr[i].VerticesArr[k].c1 = c1;
                            SceneObjectsArr[i].VerticesArr[k].c2 = c2;
                            SceneObjectsArr[i].VerticesArr[k].c3 = c3;
                            SceneObjectsArr[i].VerticesArr[k].c4 = c4;
                        }
                    }
                    //指定贴图的部分自动设置; (特例加载)
                    for (count = 0; count < transparentPrefixes.Length; count++)
                    {
                        if (SceneObjectsArr[i].name.Length >= transparentPrefixes[count].Length)
                        {
                            str2 = SceneObjectsArr[i].name.Substring(0, transparentPrefixes[count].Length).ToUpper();
                            if (string.Compare(str2, transparentPrefixes[count].ToUpper()) == 0)
                            {
                                c1 = 255;
                                c2 = 255;
                                c3 = 255;
                                c4 = 0;

                                for (k = 0; k < SceneObjectsArr[i].VerticesNum; k++)
                                {
                                    SceneObjectsArr[i].VerticesArr[k].c1 = c1;
                                    SceneObjectsArr[i].VerticesArr[k].c2 = c2;
                                    SceneObjectsArr[i].VerticesArr[k].c3 = c3;
                                    SceneObjectsArr[i].VerticesArr[k].c4 = c4;
                                }
                            }
                        }
                    }

                    //ens_op
                    if (SceneObjectsArr[i].name.Length >= 5)
                    {
                        // Names of at least five characters that start with "ENS" take their
                        // colour from characters 3 and 4. "ENSCR" gives red, "ENSCG" green and
                        // "ENSCB" blue, all with alpha 255. Any other pair, such as "OP" in
                        // "ENSOP", keeps the colour set by the earlier rules.
                        leng = 3;
                        str2 = "";
                        str2 = SceneObjectsArr[i].name.Substring(0, leng).ToUpper();
                        if (string.Compare(str2, "ENS") == 0)
                        {
                            leng = 2;
                            string str1 = "";
                            str1 = SceneObjectsArr[i].name.Substring(3, leng).ToUpper();

                            switch (str1)
                            {
                                case "CR": //red
                                    c1 = 255;
                                    c2 = 0;
                                    c3 = 0;
                                    c4 = 255;

                                    k = 0;
                                    while (k < SceneObjectsArr[i].VerticesNum)
                                    {
                                        SceneObjectsArr[i].VerticesArr[k].c1 = c1;
                                        SceneObjectsArr[i].VerticesArr[k].c2 = c2;
                                        SceneObjectsArr[i].VerticesArr[k].c3 = c3;
                                        SceneObjectsArr[i].VerticesArr[k].c4 = c4;
                                        k++;

                                    }

                                    break;

                                case "CG"://   green
                                    c1 = 0;
                                    c2 = 255;
                                    c3 = 0;
                                    c4 = 255;

                                    k = 0;
                                    while (k < SceneObjectsArr[i].VerticesNum)
                                    {
                                        SceneObjectsArr[i].VerticesArr[k].c1 = c1;
                                        SceneObjectsArr[i].VerticesArr[k].c2 = c2;
                                        SceneObjectsArr[i].VerticesArr[k].c3 = c3;
                                        SceneObjectsArr[i].VerticesArr[k].c4 = c4;
                                        k++;

                                    }

                                    break;

                                case "CB"://        blue
                                    c1 = 0;
                                    c2 = 0;
                                    c3 = 255;
                                    c4 = 255;

                                    k = 0;
                                    while (k < SceneObjectsArr[i].VerticesNum)
                                    {
                                        SceneObjectsArr[i].VerticesArr[k].c1 = c1;
                                        SceneObjectsArr[i].VerticesArr[k].c2 = c2;
                                        SceneObjectsArr[i].VerticesArr[k].c3 = c3;
                                        SceneObjectsArr[i].VerticesArr[k].c4 = c4;
                                        k++;

                                    }

                                    break;

                            }
                        }

                    }
                }//end for 循环
            }
        }//end AutoSet Function	
		
		
		//顶点渐变
		void CBVerColor_CheckedChanged(object sender, EventArgs e)
		{
            // Ticking vertex gradient unticks CBColor, keeping the two colouring modes exclusive;
            // unticking returns before any vertex is touched.
            if (this.CBVerColor.CheckState == CheckState.Checked)
            {
                this.CBColor.Checked = false;
                this.CBVerColor.ForeColor = Color.Red;
                this.TextBoxRead3.Text = "\r\n顶点录入渐变数据成功!";
            }
            else
            {
                this.CBVerColor.ForeColor = Color.Black;
                return;
            }

			
			int c1 = 0;
			int c2 = 0;
			int c3 = 0;
			int TK;
			int m = 1;
			
			// max is the base value for all three channels, and min is the value at which the
			// counter wraps. Both, along with c4, are capped at 255 from above only.
			int max = int.Parse(TBVerbegin.Text);		//MAX 255
			int min = int.Parse(TBVerend.Text);		//MIN 0
            int c4 = int.Parse(TBAlpha.Text);         //对物体现实不透明处理

			max = max > 255 ? 255 : max;
			min = min > 255 ? 255 : min;
            c4 = c4 > 255 ? 255 : c4;

            if (CBVerColor.Checked)
            {
                //顶点颜色运算循环
                for (int i = 0; i < CLB.Items.Count; i++)
                {
                    if (CLB.GetItemCheckState(i) != CheckState.Checked) continue;
                    m = 1;
                    TK = max;

                    // Each vertex bumps TK; when TK reaches min it falls back to max and the
                    // varying channel moves on R, G, B, then R again. With max 100 and min 103,
                    // the vertices get (101,100,100), (102,100,100), then (100,100,100) with G now
                    // varying, then (100,101,100). If min is at most max+1, every vertex wraps and
                    // all channels equal max: max 255 with min 0 gives white.
                    for (int j = 0; j < SceneObjectsArr[i].VerticesNum; j++)
                    {
                        TK++;
                        if (TK >= min)
                        {
                            TK = max;
                            m++;
                            if (m >= 4)
                            {
                                m = 1;
                            }
                        }

                        switch (m)
                        {
                            case 1:
                                c1 = TK;
                                c2 = max;
                                c3 = max;
                                break;

                            case 2:
                                c1 = max;
                                c2 = TK;
                                c3 = max;
                                break;

                            case 3:
                                c1 = max;
                                c2 = max;
                                c3 = TK;
                                break;

                        }

                        SceneObjectsArr[i].VerticesArr[j].c1 = c1;
                        SceneObjectsArr[i].VerticesArr[j].c2 = c2;
                        SceneObjectsArr[i].VerticesArr[j].c3 = c3;
                        SceneObjectsArr[i].VerticesArr[j].c4 = c4;

                    }

                    //对物体实现不透明处理
                    //ENS_OP处理
                    if (SceneObjectsArr[i].name.Length >= 5)
                    {
                        string str1 = "";
                        // Objects whose names start with "ENSOP" get alpha 0 after the gradient,
                        // overriding TBAlpha.
                        str1 = SceneObjectsArr[i].name.Substring(0, 5).ToUpper();
                        if (string.Compare(str1, "ENSOP") == 0)
                        {
                            for (int j = 0; j < SceneObjectsArr[i].VerticesNum; j++)
                            {
                                SceneObjectsArr[i].VerticesArr[j].c4 = 0;
                            }
                        }
                    }
                }
            }
            else
            {
                return;
            }
				
		}

		
		
		
		
		
		//取值
		void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Same digit-and-backspace filter for textBox1.
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
			{
				e.Handled = true ;
			}
		}
		
		/// <summary>
		/// Same digit-and-backspace filter for the cut-size box.
		/// </summary>
		void TBCut_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
			{
				e.Handled = true ;
			}
		}
		
		void CBColor_CheckedChanged(object sender, EventArgs e)
		{

            // Ticking manual colour unticks the gradient mode, applies the colours at once through
            // GetObjectColor, then shows the stored values.
            if (this.CBColor.CheckState == CheckState.Checked)
            {
                //点着色，取消顶点渐变开关
                this.CBVerColor.Checked = false;
                this.CBColor.ForeColor = Color.Red;
                GetObjectColor();
                str = "着色顶点:";
                str = str + "\r\n即将存入RGB颜色\r\nRED: " + TBC1.Text
                 + "\r\nGREEN: " + TBC2.Text
                 + "\r\nBLUE: " + TBC3.Text
                 + "\r\n不透明度: " + TBC4.Text
                 + " \r\nRGB颜色成功存入";
                str += "\r\n已存入点材质值";
                TextBoxRead3.Text = str;

            }
            else
            {
                this.CBColor.ForeColor = Color.Black;
            }
		}
		
		/// <summary>
		/// Same digit-and-backspace filter for this shader field.
		/// </summary>
		void BtnShader1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
			{
				e.Handled = true;
			}
		}
		
		/// <summary>
		/// Same digit-and-backspace filter for this shader field.
		/// </summary>
		void BtnShader2_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
			{
				e.Handled = true;
			}
		}


        /// <summary>
        /// Write is enabled while at least one of the GMC, GMB, COB and COT outputs is ticked. Each
        /// of the four handlers repeats this test, so the rule holds whichever box changes.
        /// </summary>
        void CBGMC_CheckedChanged(object sender, EventArgs e)
        {
            if (CBGMC.CheckState == CheckState.Checked)
                CBGMC.ForeColor = Color.Red;
            else
                CBGMC.ForeColor = Color.Black;

            if ((CBGMC.CheckState != CheckState.Checked) && (CBGMB.CheckState != CheckState.Checked)
                && (CBCOB.CheckState != CheckState.Checked) && (CBCOT.CheckState != CheckState.Checked))
                BtnWriteFile.Enabled = false;
            else
                BtnWriteFile.Enabled = true;
        }
        void CBGMB_CheckedChanged(object sender, EventArgs e)
        {
            if (CBGMB.CheckState == CheckState.Checked)
                CBGMB.ForeColor = Color.Red;
            else
                CBGMB.ForeColor = Color.Black;

            if ((CBGMC.CheckState != CheckState.Checked) && (CBGMB.CheckState != CheckState.Checked)
                && (CBCOB.CheckState != CheckState.Checked) && (CBCOT.CheckState != CheckState.Checked))
                BtnWriteFile.Enabled = false;
            else
                BtnWriteFile.Enabled = true;
        }
        void CBCOB_CheckedChanged(object sender, EventArgs e)
        {
            if (CBCOB.CheckState == CheckState.Checked)
                CBCOB.ForeColor = Color.Red;
            else
                CBCOB.ForeColor = Color.Black;

            if ((CBGMC.CheckState != CheckState.Checked) && (CBGMB.CheckState != CheckState.Checked)
                && (CBCOB.CheckState != CheckState.Checked) && (CBCOT.CheckState != CheckState.Checked))
                BtnWriteFile.Enabled = false;
            else
                BtnWriteFile.Enabled = true;
        }
        void CBCOBT_CheckedChanged(object sender, EventArgs e)
        {
            if (CBCOT.CheckState == CheckState.Checked)
                CBCOT.ForeColor = Color.Red;
            else
                CBCOT.ForeColor = Color.Black;

            if ((CBGMC.CheckState != CheckState.Checked) && (CBGMB.CheckState != CheckState.Checked)
                && (CBCOB.CheckState != CheckState.Checked) && (CBCOT.CheckState != CheckState.Checked))
                BtnWriteFile.Enabled = false;
            else
                BtnWriteFile.Enabled = true;
        }
		/// <summary>
		/// Selects the first texture whose name, minus its last four characters, equals the typed
		/// text, ignoring case: typing "rock" finds "Rock.tga". The length is taken before Trim. If
		/// nothing matches, the selection stays where it was.
		/// </summary>
		void textBox1_TextChanged_1(object sender, EventArgs e)
		{
			int tindex = 0;
			int length;
			string name;
			
			string searchName = textBox1.Text.Trim().ToUpper();
			
			for(tindex = 0; tindex<TexturesCount; tindex++)
			{
				length = TexturesNames[tindex].Length;
				name = TexturesNames[tindex].Trim().ToUpper().Substring(0, length-4);
				
				if(searchName.Length == name.Length && string.Compare(name, searchName) == 0)
				{
					checkedlistBoxTextures.SelectedIndex = tindex;
					break;
				}
			}
		}
		
		/// <summary>
		/// Same hover effect for the exit button, from 14 to 15 points.
		/// </summary>
		void BtnExit_MouseLeave(object sender, EventArgs e)
		{
			BtnExit.ForeColor = Color.Green;
			BtnExit.Font = new Font("楷体",14);
		}
		
		void BtnExit_MouseMove(object sender, MouseEventArgs e)
		{
			BtnExit.ForeColor = Color.Red;
			BtnExit.Font = new Font("楷体",15);
		}
		
		void BtnExit_Click(object sender, EventArgs e)
		{
			// Application.Exit closes all of the application's forms and ends its message loop.
			Application.Exit();
		}
		
		/// <summary>
		/// Only recolours the box; its checked state is read by TBIndex_TextChanged to decide
		/// whether non-matching objects get unchecked.
		/// </summary>
		void CBIndex_CheckedChanged(object sender, EventArgs e)
		{
			if(CBIndex.CheckState == CheckState.Checked)
			{
				CBIndex.ForeColor = Color.Red;
			}
			else
			{
				CBIndex.ForeColor = Color.Blue;
			}
				
		}
		
	}
	
}
