/*
 * Holds one loaded scene's textures, shaders and scene objects in static arrays with matching
 * counts, shows them in three checked lists, and edits one shader at a time through combo boxes, a
 * two-side button and an opacity track bar. TextEditSetData copies a shader into the controls and
 * TextEditReadData copies the controls back, so both use the same index-to-string tables and must
 * change together. FindSafeVessel picks the largest box-like object, and CreateDes uses its bounds
 * to place two extra dummy objects after every scene object in a description file. ConfigToData
 * applies one of three fixed shader presets to objects whose first face's shader uses a listed
 * texture, and ClearBuff empties counts, arrays and lists before the next load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace GMB编辑工具
{
	public partial class Form1 : System.Windows.Forms.Form
	{
				/// <summary>
				/// The control fields are null until InitializeComponent builds them, so methods
				/// that touch controls need a finished constructor; ClearBuff null-checks its list
				/// boxes for that reason.
				/// </summary>
				public Form1()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		//******************************
		//全局变量定义
		//******************************
		
		private METEORMODEL MeteorMod = new METEORMODEL();
		private METEORDES MeteorDes = new METEORDES();

		//私有变量
		private string str="";
		//计数 纹理 材质队列

		public static int TexturesCount;
		/// <summary>
		/// The counts are static, so every Form1 instance shares them; the display loops use them
		/// as upper bounds, so the arrays and name lists they guard must hold at least that many
		/// entries.
		/// </summary>
		public static int ShaderCount;
		public static int SceneObjectsCount;
		public static int TexturesCountNew;
		public static int ShaderCountNew;
		/// <summary>
		/// CreateDes sets this to 2 before writing the header, matching the two dummy objects it
		/// appends after the scene objects.
		/// </summary>
		public static int DummeyObjectsCount;
		public static int VerticesCount;
		public static int FacesCount;

		//COB 转换为TXT
		COB2TXT openCOB = new COB2TXT();

		//材质队列 地图加载的
		private static ShaderInfo[] ShadersArr;

		//最终需要输出GMB材质队列
		private static ShaderInfo[] ShadersArrNew;

		//DES 队列 （场景模型）实际
		private static DesInfo[] DesSceneObjectsArr;
		//DES 队列 （背包体） 实际
		private static DesInfo[] DesDummeyObjectsArr;
		//坐标队列 地图加载的
		private static VerticeAxiePosition[] AxiePosArr;

		private static DataNumber[] dataNum;
		//场景模型队列 地图加载的
		private static SenceObject[] SceneObjectsArr;

		//场景模型队列 地图原始模型
		private static SenceObject[] SceneObjectsArrOLD;

		//cobface 队列 实际使用的
		private static cobFace[] cobfaceArr;

		//cobbox 三维矩阵 实际使用的
		private static BoxCob[,,] boxcob;

		//实际使用CobFaceToBox
		private static cobFaceToBox[] cobfacetobox;

		private bool doneFile;

		//最大字节长度
		public static long maxLength = 1024 *1024*20;

		public static string fileNameGMB;
		public static string fileNameGMC;
		public static string fileNameDES;
		public static string fileNameDESWrite;
		public static string fileConfig;
		
		private int flagcob;
		//包围盒像素
		public static float CutSize = 100f;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Opacity is stored as Value / Maximum, so this control's Maximum sets how finely opacity
		/// can be edited.
		/// </summary>
		private System.Windows.Forms.TrackBar trackBarOpaque;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button BtnWriteFile;
		private System.Windows.Forms.Button BtnChangeData;
		private System.Windows.Forms.TextBox textBoxOpaque;
		private System.Windows.Forms.TextBox TextBoxShareNum;
		private System.Windows.Forms.Button BtnCandle;
		/// <summary>
		/// The two checked lists and CLB list items by position, so an item's index matches the
		/// index of the array or list entry it was built from.
		/// </summary>
		private System.Windows.Forms.CheckedListBox checkedlistBoxTextures;
		private System.Windows.Forms.CheckedListBox checkedlistBoxShader;
		private System.Windows.Forms.Button BtnCheckedBuff;
		private System.Windows.Forms.Button BtnSelect;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button BtnLoadGmb;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox TBBaoweiName;
		private System.Windows.Forms.CheckedListBox CLB;
		private System.Windows.Forms.TextBox TBIndex;
		private System.Windows.Forms.Button BtnAll;
		private System.Windows.Forms.CheckBox CBCOB;
		private System.Windows.Forms.CheckBox CBGMB;
		private System.Windows.Forms.CheckBox CBGMC;
		private System.Windows.Forms.CheckBox CBCOT;
		private System.Windows.Forms.CheckBox CBIndex;
		private System.Windows.Forms.CheckBox CBColor;
		private System.Windows.Forms.TextBox TBC4;
		private System.Windows.Forms.TextBox TBC3;
		private System.Windows.Forms.TextBox TBC2;
		private System.Windows.Forms.TextBox TBC1;
		private System.Windows.Forms.CheckBox CBAutoSet;
		private System.Windows.Forms.CheckBox CBVerColor;
		private System.Windows.Forms.TextBox TBVerend;
		private System.Windows.Forms.TextBox TBVerbegin;
		private System.Windows.Forms.TextBox TBAlpha;
		private System.Windows.Forms.TextBox TBCut;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button BtnExit;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox CBCutSize;
		private System.Windows.Forms.Button BtnLoadCob;
		private System.Windows.Forms.Button BtnLoadGmc;
		private System.Windows.Forms.Button BtnCobWrite;
		private System.Windows.Forms.Button BtnColorRead;
		private System.Windows.Forms.Button BtnTwoSide;
		private System.Windows.Forms.CheckBox CBFilter;
		private System.Windows.Forms.CheckBox CBInvert;
		private System.Windows.Forms.TextBox TextBoxRead3;
		private System.Windows.Forms.CheckBox CBConfig;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.IO.FileSystemWatcher fileSystemWatcher1;

		/// <summary>
		/// CreateConfig writes this string as the first line of every config file.
		/// </summary>
		private string ConfigStr = "#Candle map profile V1.10";

		/// <summary>
		/// Items are appended without clearing, so ClearBuff must empty the lists first or a second
		/// call duplicates every entry.
		/// </summary>
		public void ListBoxDisplay()
		{
			//添加显示材质号
			for (int i = 0; i < ShaderCount; i++)
			{
				checkedlistBoxShader.Items.Add("材质号->"+i.ToString());
			}


			//添加显示纹理贴图
			for (int i = 0; i < TexturesCount; i++)
			{
				// Texture 5 named "rock.dds" shows as "5->rock.dds"; the prefix is already three
				// characters, so the padding adds nothing.
				checkedlistBoxTextures.Items.Add((i.ToString()+"->").PadRight(3,' ')+TexturesNames[i]);
			}

			//添加显示模型
			for (int i = 0; i < SceneObjectsCount; i++)
			{
				// PadRight(4,'>') evens out the prefix width: object 5 shows as "5->>name" and
				// object 12 as "12->name".
				CLB.Items.Add(((i.ToString()+"->").PadRight(4,'>')+SceneObjectsArr[i].name));
			}
		}

		//文本编辑输出对应数据 值
		public void TextEditSetData(int curFaceShaderID)
		{
			//输出编辑贴图的序号
			if(ShadersArr[curFaceShaderID].TextureArg0>=0)
			{
				TextBoxShareNum.Text = ShadersArr[curFaceShaderID].TextureArg0.ToString();
			}else
			{
				TextBoxShareNum.Text="无贴图";
			}

			//选上对应的 透明度 值
			string str;
			str = ShadersArr[curFaceShaderID].TextureArg1;
			// With no texture mode string the method stops here, so the two-side button, blend box
			// and opacity controls keep the values of the previously shown shader.
			if (str == null) return;
			// An unrecognised mode string leaves comboBox1 on its previous selection.
			switch (str)
			{
				case "NORMAL":
					comboBox1.SelectedIndex = 0 ;
					break;
				case "ALPHACHANNEL":
					comboBox1.SelectedIndex =1 ;
					break;
				case "COLORKEY":
					comboBox1.SelectedIndex =2 ;
					break;
				default:
					break;
			}
			//材质模式 0 = OneSide 单面  1 = TwoSide 双面
			// Values other than 0 or 1 leave the button image and TwoSideFlag unchanged.
			switch (ShadersArr[curFaceShaderID].TwoSideArg0)
			{
				// Values other than 0 or 1 leave the button image and TwoSideFlag unchanged.
				case 0:
					BtnTwoSide.BackgroundImage = global::GMB编辑工具.Properties.Resources.switch1;
					TwoSideFlag =false;
					break;
				case 1:
					BtnTwoSide.BackgroundImage = global::GMB编辑工具.Properties.Resources.switch3;
					TwoSideFlag =true;
					break;
				default:
					break;
			}
			

			//选上对应的 通道图配合 值
			string strBlend;
			// The three blend fields are joined with spaces, e.g. ENABLE, sa, 1 becomes "ENABLE sa
			// 1" and selects index 8. These cases must stay in the same order as the switch in
			// TextEditReadData.
			strBlend = ShadersArr[curFaceShaderID].BlendArg0+" "+ShadersArr[curFaceShaderID].BlendArg1+" "+ShadersArr[curFaceShaderID].BlendArg2;
			switch (strBlend)
			{
				case "DISABLE 1 0":
					comboBox3.SelectedIndex = 0;
					break;
				case "ENABLE 0 s":
					comboBox3.SelectedIndex = 1;
					break;
				case "ENABLE 0 sa":
					comboBox3.SelectedIndex = 2;
					break;
				case "ENABLE 0 1-s":
					comboBox3.SelectedIndex = 3;
					break;
				case "ENABLE 0 1-sa":
					comboBox3.SelectedIndex = 4;
					break;
				case "ENABLE sa sa":
					comboBox3.SelectedIndex = 5;
					break;
				case "ENABLE s 1":
					comboBox3.SelectedIndex = 6;
					break;
				case "ENABLE s 1-s":
					comboBox3.SelectedIndex = 7;
					break;
				case "ENABLE sa 1":
					comboBox3.SelectedIndex = 8;
					break;
				case "ENABLE sa 1-sa":
					comboBox3.SelectedIndex = 9;
					break;
				case "ENABLE 1 s":
					comboBox3.SelectedIndex = 10;
					break;
				case "ENABLE 1 sa":
					comboBox3.SelectedIndex = 11;
					break;
				case "ENABLE sa 0":
					comboBox3.SelectedIndex = 12;
					break;
				case "ENABLE 0 d":
					comboBox3.SelectedIndex = 13;
					break;
				case "ENABLE 0 1-d":
					comboBox3.SelectedIndex = 14;
					break;
				default:
					break;
			}
			
			//输出选择框 透明数值
			textBoxOpaque.Text = ShadersArr[curFaceShaderID].OpaqueArg0 .ToString("F3");
			
			//使用滚动条显示
			float opaque = ShadersArr[curFaceShaderID].OpaqueArg0 * trackBarOpaque.Maximum;
			// The track bar gets the opacity scaled by its Maximum and truncated: 0.755 with a
			// Maximum of 100 gives 75.
			trackBarOpaque.Value = (int)opaque;
		}


		//dds 转换为 TGA
		public void TextureDdsToTga()
		{
			// Only the last three characters are checked, without regard to case, so "stone.dds"
			// becomes "stone.TGA" and other names are left alone. Names are changed in place, so
			// list items built earlier keep the old text.
			string extension = "";
			int nameLength;
			for (int i = 0; i < TexturesCount; i++)
			{
				nameLength = TexturesNames[i].Length;
				extension = TexturesNames[i].Substring((nameLength - 3), 3).ToUpper();
				if (string.Compare(extension, "DDS") == 0)
				{
					TexturesNames[i] = TexturesNames[i].Substring(0,(nameLength - 3)) + "TGA";
				}
			}
			
		}

		//文本编辑输出对应数据 计算
		public int TextEditReadData(int curFaceShaderID)
		{
			// A shader without a texture is left completely untouched, including its two-side and
			// blend values, even though TextEditSetData still shows them.
			if(ShadersArr[curFaceShaderID].TextureArg0<0)
			{
				return -1;
			}
			// A selection of -1 or above 2 leaves TextureArg1 as it was.
			int i=comboBox1.SelectedIndex;
			switch(i)
			{
				case 0:
					ShadersArr[curFaceShaderID].TextureArg1="NORMAL";
					break;
				case 1:
					ShadersArr[curFaceShaderID].TextureArg1="ALPHACHANNEL";
					break;
				case 2:
					ShadersArr[curFaceShaderID].TextureArg1="COLORKEY";
					break;
			}
			//材质模式 0 = OneSide 单面  1 = TwoSide 双面
			if(TwoSideFlag ==false)ShadersArr[curFaceShaderID].TwoSideArg0 = 0;
			else ShadersArr[curFaceShaderID].TwoSideArg0 = 1;

			// This mapping mirrors TextEditSetData. With nothing selected (-1) the default writes
			// "ENABLE sa 1", the same as index 8.
			switch (comboBox3.SelectedIndex)
			{
				case 0:
					ShadersArr[curFaceShaderID].BlendArg0="DISABLE";
					ShadersArr[curFaceShaderID].BlendArg1="1";
					ShadersArr[curFaceShaderID].BlendArg2="0";
					break;
				case 1:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="0";
					ShadersArr[curFaceShaderID].BlendArg2="s";
					break;
				case 2:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="0";
					ShadersArr[curFaceShaderID].BlendArg2="sa";
					break;
				case 3:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="0";
					ShadersArr[curFaceShaderID].BlendArg2="1-s";
					break;
				case 4:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="0";
					ShadersArr[curFaceShaderID].BlendArg2="1-sa";
					break;
				case 5:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="sa";
					ShadersArr[curFaceShaderID].BlendArg2="sa";
					break;
				case 6:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="s";
					ShadersArr[curFaceShaderID].BlendArg2="1";
					break;
				case 7:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="s";
					ShadersArr[curFaceShaderID].BlendArg2="1-s";
					break;
				case 8:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="sa";
					ShadersArr[curFaceShaderID].BlendArg2="1";
					break;
				case 9:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="sa";
					ShadersArr[curFaceShaderID].BlendArg2="1-sa";
					break;
				case 10:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="1";
					ShadersArr[curFaceShaderID].BlendArg2="s";
					break;
				case 11:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="1";
					ShadersArr[curFaceShaderID].BlendArg2="sa";
					break;
				case 12:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="sa";
					ShadersArr[curFaceShaderID].BlendArg2="0";
					break;
				case 13:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="0";
					ShadersArr[curFaceShaderID].BlendArg2="d";
					break;
				case 14:
					ShadersArr[curFaceShaderID].BlendArg0="ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1="0";
					ShadersArr[curFaceShaderID].BlendArg2="1-d";
					break;
				default:
					ShadersArr[curFaceShaderID].BlendArg0 = "ENABLE";
					ShadersArr[curFaceShaderID].BlendArg1 = "sa";
					ShadersArr[curFaceShaderID].BlendArg2 = "1";
					break;
			}

			// The cast to float comes before the division so that it isn't integer division: Value
			// 75 with Maximum 100 gives 0.75, not 0.
			ShadersArr[curFaceShaderID].OpaqueArg0 = (float)trackBarOpaque.Value / trackBarOpaque.Maximum;
			
			return 1;
		}

		//设置雾化
		public int SetShaderFog(int curFaceShaderID)
		{
			if(ShadersArr[curFaceShaderID].TextureArg0<0)
			{
				return -1;
			}
			// The fog preset: alpha channel, two-sided, blending enabled with "sa 1", full
			// opacity. TextEditSetData shows this blend as index 8.
			ShadersArr[curFaceShaderID].TextureArg1 = "ALPHACHANNEL";
			ShadersArr[curFaceShaderID].TwoSideArg0 = 1;
			ShadersArr[curFaceShaderID].BlendArg0 = "ENABLE";
			ShadersArr[curFaceShaderID].BlendArg1="sa";
			ShadersArr[curFaceShaderID].BlendArg2="1";
			ShadersArr[curFaceShaderID].OpaqueArg0 = 1f;
			return 1;
		}
		//设置浮云
		public int SetShaderFloor(int curFaceShaderID)
		{
			if(ShadersArr[curFaceShaderID].TextureArg0<0)
			{
				return -1;
			}
			// Same as the fog preset except for the blend pair "sa 1-sa", which TextEditSetData
			// shows as index 9.
			ShadersArr[curFaceShaderID].TextureArg1 = "ALPHACHANNEL";
			ShadersArr[curFaceShaderID].TwoSideArg0 = 1;
			ShadersArr[curFaceShaderID].BlendArg0 = "ENABLE";
			ShadersArr[curFaceShaderID].BlendArg1="sa";
			ShadersArr[curFaceShaderID].BlendArg2="1-sa";
			ShadersArr[curFaceShaderID].OpaqueArg0 = 1f;
			return 1;
		}
		//设置阴影效果
		public int SetShaderShadow(int curFaceShaderID)
		{
			if(ShadersArr[curFaceShaderID].TextureArg0<0)
			{
				return -1;
			}
			// Same as the fog preset except for the blend pair "0 1-s", which TextEditSetData
			// shows as index 3.
			ShadersArr[curFaceShaderID].TextureArg1 = "ALPHACHANNEL";
			ShadersArr[curFaceShaderID].TwoSideArg0 = 1;
			ShadersArr[curFaceShaderID].BlendArg0 = "ENABLE";
			ShadersArr[curFaceShaderID].BlendArg1="0";
			ShadersArr[curFaceShaderID].BlendArg2="1-s";
			ShadersArr[curFaceShaderID].OpaqueArg0 = 1f;
			return 1;
		}




		//计算最安全和性价比的包围盒
		//返回值 包围盒Number
		public int FindSafeVessel()
		{
			V min;
			V max;
			//定义包围盒在模型数组列表中的位置
			int boundingIndex =-1;
			
			//定义列表元素结构体
			SafeT now = default(SafeT);
			//定义一个列表
			List<SafeT> QueueSafeVessel =new List<SafeT>();
			
			// now gets its fields set directly after default(SafeT), so it is a value type; each
			// Add stores a copy, and reusing now for the next candidate leaves earlier list
			// entries unchanged.
			now.index =-1;
			now.beginx = 0;
			now.beginy =0;
			now.beginz =0;
			now.endx = 0;
			now.endy =0;
			now.endz =0;
			now.xlen =0;
			now.ylen =0;
			now.zlen =0;

			//  Get min max vertices of box surrounding the model
			//定义变量
			float x ,y ,z;
			float xBoundingNum = 0,yBoundingNum =0 ,zBoundingNum = 0;

			min.x = 0;
			min.y = 0;
			min.z = 0;
			max.x = 0;
			max.y = 0;
			max.z = 0;
			//用来安全确认的
			int QueueIndex =0;
			for (int j = 0; j < SceneObjectsCount; j++)
			{
				// Only objects with 8 or 24 vertices and exactly 12 faces are considered.
				if(SceneObjectsArr[j].VerticesNum == 24 || SceneObjectsArr[j].VerticesNum == 8 )
				{
					if(SceneObjectsArr[j].FacesNum==12 && SceneObjectsArr[j].VerticesNum >= 1)
					{	
						// Bounds start from vertex 0, not from zero, so a box lying entirely at
						// negative or entirely at positive coordinates still gets its true minimum
						// and maximum.
						min.x = SceneObjectsArr[j].VerticesArr[0].x;
						min.y = SceneObjectsArr[j].VerticesArr[0].y;
						min.z = SceneObjectsArr[j].VerticesArr[0].z;
						max.x = SceneObjectsArr[j].VerticesArr[0].x;
						max.y = SceneObjectsArr[j].VerticesArr[0].y;
						max.z = SceneObjectsArr[j].VerticesArr[0].z;
						for(int k= 0; k < SceneObjectsArr[j].VerticesNum; k++)
						{
							x=SceneObjectsArr[j].VerticesArr[k].x;
							y=SceneObjectsArr[j].VerticesArr[k].y;
							z=SceneObjectsArr[j].VerticesArr[k].z;
							min.x = ( x < min.x ) ? x : min.x ;
							min.y = ( y < min.y ) ? y : min.y ;
							min.z = ( z < min.z ) ? z : min.z ;
							max.x = ( x > max.x ) ? x : max.x ;
							max.y = ( y > max.y ) ? y : max.y ;
							max.z = ( z > max.z ) ? z : max.z ;
						}
						now.beginx = min.x;
						now.beginy = min.y;
						now.beginz = min.z;
						now.endx = max.x;
						now.endy = max.y;
						now.endz = max.z;
						now.xlen = max.x -min.x;
						now.ylen = max.y -min.y;
						now.zlen = max.z -min.z;
						now.index = j;
						//放入一个可用元素 使QueueIndex向前推进一个位置  赋予当前的currentindex对应的值
						now.curindex = QueueIndex++;
					
						now.name = SceneObjectsArr[j].name;
						//将可用的包围盒放入列表里面
						if(!(now.xlen < 100 || now.ylen < 100 || now.zlen <100))
						{
							// Score is the sum of the squared sides measured in hundreds: a
							// 300×200×100 box scores 9+4+1 = 14. Any box that passes scores at
							// least 3.
							now.PowData =(float)Math.Pow(now.xlen/100,2)+(float)Math.Pow(now.ylen/100,2)+(float)Math.Pow(now.zlen/100,2);
							QueueSafeVessel.Add(now);
						}
					}
				}
			}
			
			
			float maxPowData =0f;
			int maxIndex =-1;
			//比较内存中包围盒队列元素的最大值
			for(int i =0;i < QueueSafeVessel.Count;i++)
			{
				// The comparison is strict, so among equal scores the first candidate wins. Every
				// accepted score is at least 3, so the start value of 0 is always beaten.
				if(QueueSafeVessel[i].PowData>maxPowData)
				{
					maxPowData = QueueSafeVessel[i].PowData;
					maxIndex = i;
				}
			}
			//根据maxIndex数值判断
			if (maxIndex < 0)return -1;
			
			// This is reached only when there is at least one candidate. When the method returns
			// -1, baoweihe keeps whatever an earlier call stored.
			baoweihe.name=QueueSafeVessel[maxIndex].name;
			baoweihe.Number=QueueSafeVessel[maxIndex].index;
			baoweihe.beginx=QueueSafeVessel[maxIndex].beginx;
			baoweihe.beginy=QueueSafeVessel[maxIndex].beginy;
			baoweihe.beginz=QueueSafeVessel[maxIndex].beginz;
			baoweihe.endx=QueueSafeVessel[maxIndex].endx;
			baoweihe.endy=QueueSafeVessel[maxIndex].endy;
			baoweihe.endz=QueueSafeVessel[maxIndex].endz;
			baoweihe.xlen=QueueSafeVessel[maxIndex].xlen;
			baoweihe.ylen=QueueSafeVessel[maxIndex].ylen;
			baoweihe.zlen=QueueSafeVessel[maxIndex].zlen;
			// Cells per axis are the side length divided by CutSize, plus one: with CutSize 100, a
			// side of 250 gives 3 and a side of exactly 300 gives 4.
			baoweihe.xnum = (int)(baoweihe.xlen /CutSize)+1;
			baoweihe.ynum = (int)(baoweihe.ylen /CutSize)+1;
			baoweihe.znum = (int)(baoweihe.zlen /CutSize)+1;
			
			// The result is an index into SceneObjectsArr, not into the candidate list.
			boundingIndex = baoweihe.Number;
			return boundingIndex;
		}

		//生成描述文件
		public bool CreateDes(string path)
		{
			float istartX,istartY,istartZ;
			// With no bounding box, both dummies are placed near the origin. Otherwise they sit at
			// the box's x/y centre and 200 below its top: x 0..400, y 0..200, z 0..600 gives (200,
			// 100, 400).
			if (-1==FindSafeVessel())
			{
				istartX =0;
				istartY =0;
				istartZ =0;
			}else
			{
				istartX = baoweihe.beginx+baoweihe.xlen/2;
				istartY = baoweihe.beginy+baoweihe.ylen/2;
				istartZ = baoweihe.endz-200;
			}

			// The loop below reads AxiePosArr[i] for every scene object, so this call must come
			// first.
			GetModelAxiePosition();
			// StreamWriter(path) creates the file or overwrites an existing one.
			TextWriter des= new StreamWriter(path);
			//DummeyObjectsCount改成了2
			DummeyObjectsCount = 2;
			des.WriteLine("# GModel Description File V1.0");
			des.WriteLine("# The function is realized by Lin Haoran");//描述文件的作者
			des.WriteLine("# The information comes from the River Crosser");//信息来源
			des.WriteLine("# First compile time: 2021/2/20");//首次编写时间
			// DateTime.Now is formatted with the current culture.
			des.WriteLine("# Last modified time: "+System.DateTime.Now);//最后修改编写时间
			des.WriteLine("");
			// The object count in the header is the scene objects plus the two dummies written
			// after the loop.
			des.WriteLine("SceneObjects " + SceneObjectsCount +" DummeyObjects "+ DummeyObjectsCount);
			for (int i = 0;i < SceneObjectsCount; i ++)
			{
				des.WriteLine("Object " + SceneObjectsArr[i].name);
				des.WriteLine("{");
				// Each component is written with six decimals, in the order x, y, z.
				des.WriteLine("\tPosition: "+string.Format("{0:F6} {1:F6} {2:F6}",AxiePosArr[i].x, AxiePosArr[i].y, AxiePosArr[i].z));
				des.WriteLine("\tQuaternion: "+string.Format("{0:F6} {1:F6} {2:F6} {3:F6}", AxiePosArr[i].QuaX, AxiePosArr[i].QuaY, AxiePosArr[i].QuaZ, AxiePosArr[i].QuaBase));
				des.WriteLine("\tTextureAnimation: "+string.Format("{0:F6} {1:F6} {2:F6}",AxiePosArr[i].TexSwitch,AxiePosArr[i].TexX,AxiePosArr[i].TexY));

				des.WriteLine("\tCustom:");
				des.WriteLine("\t{");
				des.WriteLine("\t}");
				des.WriteLine("}");
			}


			// D_BBox01 sits 50 units below D_user01. Both dummies use the fixed rotation -1 0 0 0
			// and have texture animation off.
			des.WriteLine("Object D_BBox01");
			des.WriteLine("{");
			des.WriteLine("\tPosition: "+string.Format("{0:F6} {1:F6} {2:F6}",istartX, istartY, istartZ-50));
			des.WriteLine("\tQuaternion: -1.000000 0.000000 0.000000 0.000000");
			des.WriteLine("\tTextureAnimation: 0.000000 0.000000 0.000000");

			des.WriteLine("\tCustom:");
			des.WriteLine("\t{");
			des.WriteLine("\t model=\"BBox01\"");
			des.WriteLine("\t}");
			des.WriteLine("}");
			des.WriteLine("Object D_user01");
			des.WriteLine("{");
			des.WriteLine("\tPosition: "+string.Format("{0:F6} {1:F6} {2:F6}",istartX, istartY, istartZ));
			des.WriteLine("\tQuaternion: -1.000000 0.000000 0.000000 0.000000");
			des.WriteLine("\tTextureAnimation: 0.000000 0.000000 0.000000");

			des.WriteLine("\tCustom:");
			des.WriteLine("\t{");
			des.WriteLine("\t name=\"user01\"");
			des.WriteLine("\t}");
			des.WriteLine("}");

			des.Flush();
			des.Close();
			return true;
		}


		//**********************************
		//功能 : 生成输出GMB DES  配置文件编辑 txt down Config
		//数据要求 : 数据必须输入以后才可以使用
		//功能 : 根据配置输出文件调整，需要开关配置文件关联
		//问题1: 需要提供一个设置配置 更新数据按钮 [ok]
		//问题text可编辑框 使用的textbox 可复制数据
		//*********************************
		public bool ConfigToData()
		{
			//生成纹理总序列
			//数据可用的情况下使用
			int textureIndex, shaderIndex;
			// texData holds the two halves of an "X^Y" entry for the name that matched most
			// recently.
			string[] texData=null;

			// Each listed number is a texture index (ReadConfig takes it from TexturesNames). It is
			// matched against the texture of the shader of each object's first face; that shader
			// gets the preset, and the texture's name is looked up in the section's names.
			for(int i=0;i<BlendFogListNum.Count;i++)
			{
				textureIndex = BlendFogListNum[i];
				for(int j=0;j<SceneObjectsCount;j++)
				{
					//检查判断数据
					if(SceneObjectsArr[j].FacesNum<1)continue;
					// Objects with no faces, or whose first face has a negative shader index, are
					// skipped. Only the first face's shader is checked.
					if(SceneObjectsArr[j].FacesArr[0].shaderIndex<0)continue;
					//确认是否查询到对应的材质号
					shaderIndex = SceneObjectsArr[j].FacesArr[0].shaderIndex;
					// ShadersArr is indexed by the face's shader index, but the match is made on
					// that shader's texture index. The preset is applied even when no name below
					// matches, and TexSwitch then stays as it was.
					if(textureIndex ==ShadersArr[shaderIndex].TextureArg0)
					{
						//总数索引确认 TexturesNames
						SetShaderFog(shaderIndex);
						string shortStr = TexturesNames[textureIndex];
						// The last four characters are dropped so that "fog1.tga" is compared as
						// "fog1".
						shortStr = shortStr.Substring(0,shortStr.Length-4);
						for(int k=0;k <BlendFogListNames.Count;k++)
						{
							//比较贴图名字对应文件物体名字 如果相等就按照透明处理
							if(string.Compare(BlendFogListNames[k],shortStr)==0)
							{
								//取出对应索引
								texData = BlendFogListTexData[k].Trim().Split('^');
								DesSceneObjectsArr[j].TexSwitch=1;
								DesSceneObjectsArr[j].TexX = float.Parse(texData[0], CultureInfo.InvariantCulture);
								DesSceneObjectsArr[j].TexY = float.Parse(texData[1], CultureInfo.InvariantCulture);
							}
						}
					}
				}
			}

			// Same matching as the fog pass, with the SetShaderFloor preset; it runs after fog, so
			// an object matched by both ends up with this preset and these offsets.
			for(int i=0;i<BlendFloorListNum.Count;i++)
			{
				textureIndex = BlendFloorListNum[i];
				for(int j=0;j<SceneObjectsCount;j++)
				{
					//检查判断数据
					if(SceneObjectsArr[j].FacesNum<1)continue;
					if(SceneObjectsArr[j].FacesArr[0].shaderIndex<0)continue;
					//确认是否查询到对应的材质号
					shaderIndex = SceneObjectsArr[j].FacesArr[0].shaderIndex;
					if(textureIndex ==ShadersArr[shaderIndex].TextureArg0)
					{
						//总数索引确认 TexturesNames
						SetShaderFloor(shaderIndex);
						string shortStr = TexturesNames[textureIndex];
						shortStr = shortStr.Substring(0,shortStr.Length-4);
						for(int k=0;k<BlendFloorListNames.Count;k++)
						{
							//比较贴图名字对应文件物体名字 如果相等就按照透明处理
							if(string.Compare(BlendFloorListNames[k],shortStr)==0)
							{
								//取出对应索引
								texData = BlendFloorListTexData[k].Trim().Split('^');
								DesSceneObjectsArr[j].TexSwitch=1;
								DesSceneObjectsArr[j].TexX = float.Parse(texData[0], CultureInfo.InvariantCulture);
								DesSceneObjectsArr[j].TexY = float.Parse(texData[1], CultureInfo.InvariantCulture);
							}
						}
					}
				}
			}

			//数据匹配并设置对应的描述文件
			for(int i=0;i<BlendShadowListNum.Count;i++)
			{
				// The shadow pass runs last, so for an object matched by more than one list its
				// preset and texture offsets are the ones kept.
				textureIndex = BlendShadowListNum[i];
				for(int j=0;j<SceneObjectsCount;j++)
				{
					//检查判断数据
					if(SceneObjectsArr[j].FacesNum<1)continue;
					if(SceneObjectsArr[j].FacesArr[0].shaderIndex<0)continue;
					//确认是否查询到对应的材质号
					shaderIndex = SceneObjectsArr[j].FacesArr[0].shaderIndex;
					if(textureIndex ==ShadersArr[shaderIndex].TextureArg0)
					{
						//总数索引确认 TexturesNames
						SetShaderShadow(shaderIndex);
						string shortStr = TexturesNames[textureIndex];
						shortStr = shortStr.Substring(0,shortStr.Length-4);
						for(int k=0;k<BlendShadowListNames.Count;k++)
						{
							//比较贴图名字对应文件物体名字 如果相等就按照透明处理
							if(string.Compare(BlendShadowListNames[k],shortStr)==0)
							{
								//取出对应索引
								texData = BlendShadowListTexData[k].Trim().Split('^');
								DesSceneObjectsArr[j].TexSwitch=1;
								DesSceneObjectsArr[j].TexX = float.Parse(texData[0], CultureInfo.InvariantCulture);
								DesSceneObjectsArr[j].TexY = float.Parse(texData[1], CultureInfo.InvariantCulture);
							}
						}
					}
				}
			}

			
			// Returns true on every path that finishes.
			return true;
		}


		/// <summary>
		/// Only the texture and shader counts are reset; the scene object, vertex and face counts
		/// keep their old values.
		/// </summary>
		public bool ClearBuff()
		{
			//纹理计数 清零
			TexturesCount=0;
			//材质计数 清零
			ShaderCount=0;
			//清空空间
			if(boxcob !=null)Array.Clear(boxcob,0,boxcob.Length);
			//进行清空
			TexturesNames.Clear();
			if(TexturesNames.Count>0)TexturesNames.Clear();
			if(TexturesNamesNew.Count>0)TexturesNamesNew.Clear();
			if(ShadersArr!=null)Array.Clear(ShadersArr,0,ShadersArr.Length);
			if(ShadersArrNew!=null)Array.Clear(ShadersArrNew,0,ShadersArrNew.Length);
			if(dataNum!=null)Array.Clear(dataNum,0,dataNum.Length);

			// The list boxes are null-checked, so this can run before the controls exist.
			if(checkedlistBoxShader!=null)checkedlistBoxShader.Items.Clear();
			if(checkedlistBoxTextures!=null)checkedlistBoxTextures.Items.Clear();
			if(CLB!=null)CLB.Items.Clear();
			return true;
		}

		
		
		//创建txt配置文件
		public bool CreateConfig(string path)
		{
			// Writes a fixed template; StreamWriter(path) overwrites an existing file.
			TextWriter cgfile= new StreamWriter(path);
			
			// The version line comes first.
			cgfile.WriteLine(ConfigStr);
			
			cgfile.WriteLine("#说明: 参数或名字 以空格分开");
			cgfile.WriteLine("");
			cgfile.WriteLine("");
			cgfile.WriteLine("$1 特效 模型列表->下一行 ");
			cgfile.WriteLine("hide568");
			cgfile.WriteLine("*1 effect  SSWind01 *");
			cgfile.WriteLine("[格式: effect  参数1 ] ");

			cgfile.WriteLine("");
			cgfile.WriteLine("$2 可见性 模型列表->下一行");
			cgfile.WriteLine("Candle glass");
			cgfile.WriteLine("*2 visible 0 *");
			cgfile.WriteLine("[格式: visible 参数1 ] //0透明 1显示");

			cgfile.WriteLine("");
			cgfile.WriteLine("$3 朝向 //");
			cgfile.WriteLine("light");
			cgfile.WriteLine("*3 billboard 1 *");
			cgfile.WriteLine("[格式: billboard  参数1 ] //1 正面对着你 2 正面对着你");

			cgfile.WriteLine("");
			cgfile.WriteLine("$4 包围盒死亡 //写包围盒名字");
			cgfile.WriteLine("Candle");
			cgfile.WriteLine("*4 ObjectType  camerabox *");
			cgfile.WriteLine("[格式: ObjectType  参数1 ]");

			cgfile.WriteLine("");
			cgfile.WriteLine("");
			cgfile.WriteLine("$5 动画 animation 参数(三角函数 波动轴 幅度 频率 波大小) ");
			cgfile.WriteLine(" treehua1 treehua2 ");
			cgfile.WriteLine("*5 animation sin xyz 0.25 0.1 0.25 * Eddie ");
			cgfile.WriteLine("[动画格式: *5 anmation 参数1 参数2 参数3 参数4  参数5 * FlAG ]");

			cgfile.WriteLine("");
			cgfile.WriteLine("[[[ GMB 信息 ]]]");
			// The "#Begin" and "#End" lines enclose the numbered "$$$n" to "###n" sections.
			cgfile.WriteLine("#Begin");
			cgfile.WriteLine("$$$1 带前缀实体名(写在下一行)如: cob_.. real.. ens.. entity 实体化(或者cob反转时虚化)");
			cgfile.WriteLine("real ens solid entity glass ");
			cgfile.WriteLine("###1");
			cgfile.WriteLine("");
			cgfile.WriteLine("");

			// Entries take the form name*X^Y. ConfigToData compares texture names without their
			// extension against the names it is given and splits the X^Y part on '^', so X and Y
			// must use a dot as the decimal separator.
			cgfile.WriteLine("$$$2 通道图格式:  贴图名*X值^Y值");
			cgfile.WriteLine("[雾化效果] wu1*0.12^0.0 wu1*0.12^0.0  fog*0.12^0.0 fog1*0.12^0.0 sault*0.0^0.71 drip*0.0^-0.8 waterop*0.12^0.0 ");
			cgfile.WriteLine("[混合效果] eclosion*0^0   ");
			cgfile.WriteLine("[阴影效果] shadow*0^0 yinyin*0^0 ");
			
			cgfile.WriteLine("###2");
			cgfile.WriteLine("#End");
			cgfile.WriteLine("");
			cgfile.WriteLine("");
			cgfile.WriteLine("以下未使用");
			cgfile.WriteLine("[官方阴影]");
			cgfile.WriteLine("[水墨透明]");
			cgfile.WriteLine("[茶色透明]");
			cgfile.WriteLine("[隐藏模型]");
			cgfile.WriteLine("[雾化效果]  wu1 fog sault drip");
			cgfile.WriteLine("[贴图流动]  0.12^0.0  0.12^0.0 0.0^0.71 0.0^-0.8 ");
			cgfile.WriteLine("[混合效果]  eclosion");
			cgfile.WriteLine("[贴图流动]  0.0^0.0   ");
			
			cgfile.Flush();
			cgfile.Close();
			return true;
		}
	}
}
