namespace GMB编辑工具
{
	partial class Form1
	{
		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 创建主窗口的全部控件并关联事件。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.BtnLoadGmb = new System.Windows.Forms.Button();
			this.BtnLoadGmc = new System.Windows.Forms.Button();
			this.BtnLoadCob = new System.Windows.Forms.Button();
			this.BtnWriteFile = new System.Windows.Forms.Button();
			this.BtnCobWrite = new System.Windows.Forms.Button();
			this.CBGMB = new System.Windows.Forms.CheckBox();
			this.CBGMC = new System.Windows.Forms.CheckBox();
			this.CBCOB = new System.Windows.Forms.CheckBox();
			this.CBCOT = new System.Windows.Forms.CheckBox();
			this.CBFilter = new System.Windows.Forms.CheckBox();
			this.CBConfig = new System.Windows.Forms.CheckBox();
			this.CBAutoSet = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.CBCutSize = new System.Windows.Forms.ComboBox();
			this.TBCut = new System.Windows.Forms.TextBox();
			this.checkedlistBoxShader = new System.Windows.Forms.CheckedListBox();
			this.checkedlistBoxTextures = new System.Windows.Forms.CheckedListBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.TextBoxShareNum = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.trackBarOpaque = new System.Windows.Forms.TrackBar();
			this.textBoxOpaque = new System.Windows.Forms.TextBox();
			this.BtnTwoSide = new System.Windows.Forms.Button();
			this.BtnChangeData = new System.Windows.Forms.Button();
			this.BtnCheckedBuff = new System.Windows.Forms.Button();
			this.BtnSelect = new System.Windows.Forms.Button();
			this.CLB = new System.Windows.Forms.CheckedListBox();
			this.BtnAll = new System.Windows.Forms.Button();
			this.TBIndex = new System.Windows.Forms.TextBox();
			this.CBIndex = new System.Windows.Forms.CheckBox();
			this.CBInvert = new System.Windows.Forms.CheckBox();
			this.TBBaoweiName = new System.Windows.Forms.TextBox();
			this.CBColor = new System.Windows.Forms.CheckBox();
			this.TBC1 = new System.Windows.Forms.TextBox();
			this.TBC2 = new System.Windows.Forms.TextBox();
			this.TBC3 = new System.Windows.Forms.TextBox();
			this.TBC4 = new System.Windows.Forms.TextBox();
			this.BtnColorRead = new System.Windows.Forms.Button();
			this.CBVerColor = new System.Windows.Forms.CheckBox();
			this.TBVerbegin = new System.Windows.Forms.TextBox();
			this.TBVerend = new System.Windows.Forms.TextBox();
			this.TBAlpha = new System.Windows.Forms.TextBox();
			this.TextBoxRead3 = new System.Windows.Forms.TextBox();
			this.BtnCandle = new System.Windows.Forms.Button();
			this.BtnExit = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarOpaque)).BeginInit();
			this.SuspendLayout();
			//
			// groupBox1 文件
			//
			this.groupBox1.Controls.Add(this.BtnLoadGmb);
			this.groupBox1.Controls.Add(this.BtnLoadGmc);
			this.groupBox1.Controls.Add(this.BtnWriteFile);
			this.groupBox1.Controls.Add(this.BtnLoadCob);
			this.groupBox1.Controls.Add(this.BtnCobWrite);
			this.groupBox1.Controls.Add(this.CBGMB);
			this.groupBox1.Controls.Add(this.CBGMC);
			this.groupBox1.Controls.Add(this.CBCOB);
			this.groupBox1.Controls.Add(this.CBCOT);
			this.groupBox1.Controls.Add(this.CBFilter);
			this.groupBox1.Controls.Add(this.CBConfig);
			this.groupBox1.Controls.Add(this.CBAutoSet);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.CBCutSize);
			this.groupBox1.Controls.Add(this.TBCut);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 252);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "文件";
			//
			// BtnLoadGmb
			//
			this.BtnLoadGmb.Font = new System.Drawing.Font("楷体", 13F);
			this.BtnLoadGmb.ForeColor = System.Drawing.Color.Green;
			this.BtnLoadGmb.Location = new System.Drawing.Point(12, 22);
			this.BtnLoadGmb.Name = "BtnLoadGmb";
			this.BtnLoadGmb.Size = new System.Drawing.Size(140, 40);
			this.BtnLoadGmb.TabIndex = 0;
			this.BtnLoadGmb.Text = "载入GMB";
			this.BtnLoadGmb.Click += new System.EventHandler(this.BtnOpen_Click);
			this.BtnLoadGmb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BtnOpen_MouseMove);
			this.BtnLoadGmb.MouseLeave += new System.EventHandler(this.BtnOpen_MouseLeave);
			//
			// BtnLoadGmc
			//
			this.BtnLoadGmc.Font = new System.Drawing.Font("楷体", 13F);
			this.BtnLoadGmc.ForeColor = System.Drawing.Color.Green;
			this.BtnLoadGmc.Location = new System.Drawing.Point(166, 22);
			this.BtnLoadGmc.Name = "BtnLoadGmc";
			this.BtnLoadGmc.Size = new System.Drawing.Size(140, 40);
			this.BtnLoadGmc.TabIndex = 1;
			this.BtnLoadGmc.Text = "载入GMC";
			this.BtnLoadGmc.Click += new System.EventHandler(this.BtnLoadGmc_Click);
			this.BtnLoadGmc.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BtnLoadGmc_MouseMove);
			this.BtnLoadGmc.MouseLeave += new System.EventHandler(this.BtnLoadGmc_MouseLeave);
			//
			// BtnWriteFile
			//
			this.BtnWriteFile.Enabled = false;
			this.BtnWriteFile.Font = new System.Drawing.Font("楷体", 13F);
			this.BtnWriteFile.ForeColor = System.Drawing.Color.Green;
			this.BtnWriteFile.Location = new System.Drawing.Point(12, 68);
			this.BtnWriteFile.Name = "BtnWriteFile";
			this.BtnWriteFile.Size = new System.Drawing.Size(140, 40);
			this.BtnWriteFile.TabIndex = 2;
			this.BtnWriteFile.Text = "生成文件";
			this.BtnWriteFile.Click += new System.EventHandler(this.BtnWriteFile_Click);
			this.BtnWriteFile.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BtnWriteFile_MouseMove);
			this.BtnWriteFile.MouseLeave += new System.EventHandler(this.BtnWriteFile_MouseLeave);
			//
			// BtnLoadCob
			//
			this.BtnLoadCob.Location = new System.Drawing.Point(166, 68);
			this.BtnLoadCob.Name = "BtnLoadCob";
			this.BtnLoadCob.Size = new System.Drawing.Size(140, 40);
			this.BtnLoadCob.TabIndex = 3;
			this.BtnLoadCob.Text = "COB转COT";
			this.BtnLoadCob.Click += new System.EventHandler(this.BtnLoadCob_Click);
			//
			// BtnCobWrite
			//
			this.BtnCobWrite.Location = new System.Drawing.Point(12, 114);
			this.BtnCobWrite.Name = "BtnCobWrite";
			this.BtnCobWrite.Size = new System.Drawing.Size(140, 30);
			this.BtnCobWrite.TabIndex = 4;
			this.BtnCobWrite.Text = "生成COB";
			this.BtnCobWrite.Click += new System.EventHandler(this.BtnCobWrite_Click);
			//
			// CBGMB CBGMC CBCOB CBCOT 输出格式
			//
			this.CBGMB.Enabled = false;
			this.CBGMB.Location = new System.Drawing.Point(12, 152);
			this.CBGMB.Name = "CBGMB";
			this.CBGMB.Size = new System.Drawing.Size(70, 24);
			this.CBGMB.TabIndex = 5;
			this.CBGMB.Text = "GMB";
			this.CBGMB.CheckedChanged += new System.EventHandler(this.CBGMB_CheckedChanged);
			this.CBGMC.Enabled = false;
			this.CBGMC.Location = new System.Drawing.Point(86, 152);
			this.CBGMC.Name = "CBGMC";
			this.CBGMC.Size = new System.Drawing.Size(70, 24);
			this.CBGMC.TabIndex = 6;
			this.CBGMC.Text = "GMC";
			this.CBGMC.CheckedChanged += new System.EventHandler(this.CBGMC_CheckedChanged);
			this.CBCOB.Enabled = false;
			this.CBCOB.Location = new System.Drawing.Point(160, 152);
			this.CBCOB.Name = "CBCOB";
			this.CBCOB.Size = new System.Drawing.Size(70, 24);
			this.CBCOB.TabIndex = 7;
			this.CBCOB.Text = "COB";
			this.CBCOB.CheckedChanged += new System.EventHandler(this.CBCOB_CheckedChanged);
			this.CBCOT.Enabled = false;
			this.CBCOT.Location = new System.Drawing.Point(234, 152);
			this.CBCOT.Name = "CBCOT";
			this.CBCOT.Size = new System.Drawing.Size(70, 24);
			this.CBCOT.TabIndex = 8;
			this.CBCOT.Text = "COT";
			this.CBCOT.CheckedChanged += new System.EventHandler(this.CBCOBT_CheckedChanged);
			//
			// CBFilter CBConfig CBAutoSet
			//
			this.CBFilter.Location = new System.Drawing.Point(12, 182);
			this.CBFilter.Name = "CBFilter";
			this.CBFilter.Size = new System.Drawing.Size(92, 24);
			this.CBFilter.TabIndex = 9;
			this.CBFilter.Text = "过滤贴图";
			this.CBConfig.Enabled = false;
			this.CBConfig.Location = new System.Drawing.Point(110, 182);
			this.CBConfig.Name = "CBConfig";
			this.CBConfig.Size = new System.Drawing.Size(92, 24);
			this.CBConfig.TabIndex = 10;
			this.CBConfig.Text = "配置文件";
			this.CBConfig.CheckedChanged += new System.EventHandler(this.CBConfig_CheckedChanged);
			this.CBAutoSet.Enabled = false;
			this.CBAutoSet.Location = new System.Drawing.Point(208, 182);
			this.CBAutoSet.Name = "CBAutoSet";
			this.CBAutoSet.Size = new System.Drawing.Size(100, 24);
			this.CBAutoSet.TabIndex = 11;
			this.CBAutoSet.Text = "自动设置";
			this.CBAutoSet.CheckedChanged += new System.EventHandler(this.CBAutoSet_CheckedChanged);
			//
			// label9 CBCutSize TBCut 切割尺寸
			//
			this.label9.Location = new System.Drawing.Point(12, 216);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 22);
			this.label9.Text = "切割尺寸:";
			this.CBCutSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBCutSize.Items.AddRange(new object[] { "100", "101.6" });
			this.CBCutSize.Location = new System.Drawing.Point(96, 213);
			this.CBCutSize.Name = "CBCutSize";
			this.CBCutSize.Size = new System.Drawing.Size(90, 24);
			this.CBCutSize.TabIndex = 12;
			this.TBCut.Location = new System.Drawing.Point(196, 213);
			this.TBCut.Name = "TBCut";
			this.TBCut.Size = new System.Drawing.Size(60, 24);
			this.TBCut.TabIndex = 13;
			this.TBCut.Text = "1";
			this.toolTip1.SetToolTip(this.TBCut, "切割倍数");
			this.TBCut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBCut_KeyPress);
			//
			// groupBox2 材质与贴图
			//
			this.groupBox2.Controls.Add(this.checkedlistBoxShader);
			this.groupBox2.Controls.Add(this.checkedlistBoxTextures);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.textBox1);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.TextBoxShareNum);
			this.groupBox2.Controls.Add(this.comboBox1);
			this.groupBox2.Controls.Add(this.comboBox3);
			this.groupBox2.Controls.Add(this.trackBarOpaque);
			this.groupBox2.Controls.Add(this.textBoxOpaque);
			this.groupBox2.Controls.Add(this.BtnTwoSide);
			this.groupBox2.Controls.Add(this.BtnChangeData);
			this.groupBox2.Controls.Add(this.BtnCheckedBuff);
			this.groupBox2.Controls.Add(this.BtnSelect);
			this.groupBox2.Location = new System.Drawing.Point(336, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(330, 684);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "材质与贴图";
			//
			// checkedlistBoxShader
			//
			this.checkedlistBoxShader.Location = new System.Drawing.Point(12, 22);
			this.checkedlistBoxShader.Name = "checkedlistBoxShader";
			this.checkedlistBoxShader.Size = new System.Drawing.Size(145, 340);
			this.checkedlistBoxShader.TabIndex = 0;
			this.checkedlistBoxShader.SelectedIndexChanged += new System.EventHandler(this.checkedlistBoxShader_SelectedIndexChanged);
			//
			// checkedlistBoxTextures
			//
			this.checkedlistBoxTextures.Location = new System.Drawing.Point(165, 22);
			this.checkedlistBoxTextures.Name = "checkedlistBoxTextures";
			this.checkedlistBoxTextures.Size = new System.Drawing.Size(153, 340);
			this.checkedlistBoxTextures.TabIndex = 1;
			this.checkedlistBoxTextures.SelectedIndexChanged += new System.EventHandler(this.checkedlistBoxTextures_SelectedIndexChanged);
			this.checkedlistBoxTextures.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.checkedlistBoxTextures_MouseDoubleClick);
			//
			// label7 textBox1 查找贴图
			//
			this.label7.Location = new System.Drawing.Point(12, 377);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 22);
			this.label7.Text = "查找贴图:";
			this.textBox1.Location = new System.Drawing.Point(96, 374);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(222, 24);
			this.textBox1.TabIndex = 2;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged_1);
			//
			// label6 TextBoxShareNum 贴图号
			//
			this.label6.Location = new System.Drawing.Point(12, 411);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 22);
			this.label6.Text = "贴图号:";
			this.TextBoxShareNum.Location = new System.Drawing.Point(96, 408);
			this.TextBoxShareNum.Name = "TextBoxShareNum";
			this.TextBoxShareNum.Size = new System.Drawing.Size(90, 24);
			this.TextBoxShareNum.TabIndex = 3;
			//
			// comboBox1 透明模式
			//
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] { "NORMAL", "ALPHACHANNEL", "COLORKEY" });
			this.comboBox1.Location = new System.Drawing.Point(12, 444);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(145, 24);
			this.comboBox1.TabIndex = 4;
			this.toolTip1.SetToolTip(this.comboBox1, "透明模式");
			//
			// comboBox3 混合模式
			//
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Items.AddRange(new object[] {
				"DISABLE 1 0", "ENABLE 0 s", "ENABLE 0 sa", "ENABLE 0 1-s", "ENABLE 0 1-sa",
				"ENABLE sa sa", "ENABLE s 1", "ENABLE s 1-s", "ENABLE sa 1", "ENABLE sa 1-sa",
				"ENABLE 1 s", "ENABLE 1 sa", "ENABLE sa 0", "ENABLE 0 d", "ENABLE 0 1-d" });
			this.comboBox3.Location = new System.Drawing.Point(165, 444);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(153, 24);
			this.comboBox3.TabIndex = 5;
			this.toolTip1.SetToolTip(this.comboBox3, "混合模式");
			//
			// trackBarOpaque textBoxOpaque 不透明度
			//
			this.trackBarOpaque.Location = new System.Drawing.Point(12, 480);
			this.trackBarOpaque.Maximum = 100;
			this.trackBarOpaque.Minimum = 0;
			this.trackBarOpaque.Name = "trackBarOpaque";
			this.trackBarOpaque.Size = new System.Drawing.Size(220, 45);
			this.trackBarOpaque.TabIndex = 6;
			this.trackBarOpaque.TickFrequency = 10;
			this.toolTip1.SetToolTip(this.trackBarOpaque, "不透明度");
			this.trackBarOpaque.Scroll += new System.EventHandler(this.trackBarOpaque_Scroll);
			this.textBoxOpaque.Location = new System.Drawing.Point(240, 484);
			this.textBoxOpaque.Name = "textBoxOpaque";
			this.textBoxOpaque.Size = new System.Drawing.Size(78, 24);
			this.textBoxOpaque.TabIndex = 7;
			//
			// BtnTwoSide 单面/双面开关
			//
			this.BtnTwoSide.BackgroundImage = global::GMB编辑工具.Properties.Resources.switch1;
			this.BtnTwoSide.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.BtnTwoSide.Location = new System.Drawing.Point(12, 536);
			this.BtnTwoSide.Name = "BtnTwoSide";
			this.BtnTwoSide.Size = new System.Drawing.Size(72, 30);
			this.BtnTwoSide.TabIndex = 8;
			this.toolTip1.SetToolTip(this.BtnTwoSide, "单面/双面");
			this.BtnTwoSide.Click += new System.EventHandler(this.BtnTwoSide_Click);
			this.BtnTwoSide.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BtnTwoSide_MouseMove);
			this.BtnTwoSide.MouseLeave += new System.EventHandler(this.BtnTwoSide_MouseLeave);
			//
			// BtnSelect
			//
			this.BtnSelect.Enabled = false;
			this.BtnSelect.Location = new System.Drawing.Point(165, 536);
			this.BtnSelect.Name = "BtnSelect";
			this.BtnSelect.Size = new System.Drawing.Size(153, 30);
			this.BtnSelect.TabIndex = 9;
			this.BtnSelect.Text = "全选/清空";
			this.BtnSelect.Click += new System.EventHandler(this.BtnEmpty_Click);
			//
			// BtnChangeData
			//
			this.BtnChangeData.Enabled = false;
			this.BtnChangeData.Font = new System.Drawing.Font("楷体", 13F);
			this.BtnChangeData.ForeColor = System.Drawing.Color.Green;
			this.BtnChangeData.Location = new System.Drawing.Point(12, 580);
			this.BtnChangeData.Name = "BtnChangeData";
			this.BtnChangeData.Size = new System.Drawing.Size(145, 44);
			this.BtnChangeData.TabIndex = 10;
			this.BtnChangeData.Text = "录入";
			this.BtnChangeData.Click += new System.EventHandler(this.BtnChangeData_Click);
			this.BtnChangeData.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BtnChangeData_MouseMove);
			this.BtnChangeData.MouseLeave += new System.EventHandler(this.BtnChangeData_MouseLeave);
			//
			// BtnCheckedBuff
			//
			this.BtnCheckedBuff.Enabled = false;
			this.BtnCheckedBuff.Font = new System.Drawing.Font("楷体", 13F);
			this.BtnCheckedBuff.ForeColor = System.Drawing.Color.Green;
			this.BtnCheckedBuff.Location = new System.Drawing.Point(165, 580);
			this.BtnCheckedBuff.Name = "BtnCheckedBuff";
			this.BtnCheckedBuff.Size = new System.Drawing.Size(153, 44);
			this.BtnCheckedBuff.TabIndex = 11;
			this.BtnCheckedBuff.Text = "批量录入";
			this.BtnCheckedBuff.Click += new System.EventHandler(this.BtnCheckedBuff_Click);
			this.BtnCheckedBuff.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BtnCheckedBuff_MouseMove);
			this.BtnCheckedBuff.MouseLeave += new System.EventHandler(this.BtnCheckedBuff_MouseLeave);
			//
			// groupBox3 场景模型
			//
			this.groupBox3.Controls.Add(this.CLB);
			this.groupBox3.Controls.Add(this.BtnAll);
			this.groupBox3.Controls.Add(this.TBIndex);
			this.groupBox3.Controls.Add(this.CBIndex);
			this.groupBox3.Controls.Add(this.CBInvert);
			this.groupBox3.Controls.Add(this.TBBaoweiName);
			this.groupBox3.Location = new System.Drawing.Point(674, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(318, 436);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "场景模型";
			//
			// CLB
			//
			this.CLB.CheckOnClick = true;
			this.CLB.Location = new System.Drawing.Point(12, 22);
			this.CLB.Name = "CLB";
			this.CLB.Size = new System.Drawing.Size(294, 320);
			this.CLB.TabIndex = 0;
			//
			// BtnAll TBIndex CBIndex
			//
			this.BtnAll.Enabled = false;
			this.BtnAll.Location = new System.Drawing.Point(12, 354);
			this.BtnAll.Name = "BtnAll";
			this.BtnAll.Size = new System.Drawing.Size(100, 30);
			this.BtnAll.TabIndex = 1;
			this.BtnAll.Text = "全选模型";
			this.BtnAll.Click += new System.EventHandler(this.BtnAll_Click);
			this.TBIndex.Location = new System.Drawing.Point(120, 357);
			this.TBIndex.Name = "TBIndex";
			this.TBIndex.Size = new System.Drawing.Size(110, 24);
			this.TBIndex.TabIndex = 2;
			this.toolTip1.SetToolTip(this.TBIndex, "模型名前缀");
			this.TBIndex.TextChanged += new System.EventHandler(this.TBIndex_TextChanged);
			this.CBIndex.Location = new System.Drawing.Point(238, 357);
			this.CBIndex.Name = "CBIndex";
			this.CBIndex.Size = new System.Drawing.Size(70, 24);
			this.CBIndex.TabIndex = 3;
			this.CBIndex.Text = "索引";
			this.CBIndex.CheckedChanged += new System.EventHandler(this.CBIndex_CheckedChanged);
			//
			// CBInvert TBBaoweiName
			//
			this.CBInvert.Location = new System.Drawing.Point(12, 396);
			this.CBInvert.Name = "CBInvert";
			this.CBInvert.Size = new System.Drawing.Size(100, 24);
			this.CBInvert.TabIndex = 4;
			this.CBInvert.Text = "反选实体";
			this.TBBaoweiName.Location = new System.Drawing.Point(120, 396);
			this.TBBaoweiName.Name = "TBBaoweiName";
			this.TBBaoweiName.Size = new System.Drawing.Size(186, 24);
			this.TBBaoweiName.TabIndex = 5;
			this.toolTip1.SetToolTip(this.TBBaoweiName, "包围盒模型名");
			//
			// groupBox4 顶点着色
			//
			this.groupBox4.Controls.Add(this.CBColor);
			this.groupBox4.Controls.Add(this.TBC1);
			this.groupBox4.Controls.Add(this.TBC2);
			this.groupBox4.Controls.Add(this.TBC3);
			this.groupBox4.Controls.Add(this.TBC4);
			this.groupBox4.Controls.Add(this.BtnColorRead);
			this.groupBox4.Controls.Add(this.CBVerColor);
			this.groupBox4.Controls.Add(this.TBVerbegin);
			this.groupBox4.Controls.Add(this.TBVerend);
			this.groupBox4.Controls.Add(this.TBAlpha);
			this.groupBox4.Location = new System.Drawing.Point(674, 452);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(318, 160);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "顶点颜色 (R G B 不透明度)";
			//
			// CBColor BtnColorRead
			//
			this.CBColor.Location = new System.Drawing.Point(12, 22);
			this.CBColor.Name = "CBColor";
			this.CBColor.Size = new System.Drawing.Size(100, 26);
			this.CBColor.TabIndex = 0;
			this.CBColor.Text = "顶点着色";
			this.CBColor.CheckedChanged += new System.EventHandler(this.CBColor_CheckedChanged);
			this.CBColor.CheckStateChanged += new System.EventHandler(this.CBColor_CheckStateChanged);
			this.BtnColorRead.Location = new System.Drawing.Point(206, 20);
			this.BtnColorRead.Name = "BtnColorRead";
			this.BtnColorRead.Size = new System.Drawing.Size(100, 30);
			this.BtnColorRead.TabIndex = 5;
			this.BtnColorRead.Text = "读入";
			this.BtnColorRead.Click += new System.EventHandler(this.BtnColorRead_Click);
			//
			// TBC1 TBC2 TBC3 TBC4 红 绿 蓝 不透明度
			//
			this.TBC1.Enabled = false;
			this.TBC1.Location = new System.Drawing.Point(12, 58);
			this.TBC1.Name = "TBC1";
			this.TBC1.Size = new System.Drawing.Size(66, 24);
			this.TBC1.TabIndex = 1;
			this.TBC1.Text = "255";
			this.toolTip1.SetToolTip(this.TBC1, "R 红");
			this.TBC1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBC1_KeyPress);
			this.TBC2.Enabled = false;
			this.TBC2.Location = new System.Drawing.Point(86, 58);
			this.TBC2.Name = "TBC2";
			this.TBC2.Size = new System.Drawing.Size(66, 24);
			this.TBC2.TabIndex = 2;
			this.TBC2.Text = "255";
			this.toolTip1.SetToolTip(this.TBC2, "G 绿");
			this.TBC2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TBC2_KeyPress);
			this.TBC3.Enabled = false;
			this.TBC3.Location = new System.Drawing.Point(160, 58);
			this.TBC3.Name = "TBC3";
			this.TBC3.Size = new System.Drawing.Size(66, 24);
			this.TBC3.TabIndex = 3;
			this.TBC3.Text = "255";
			this.toolTip1.SetToolTip(this.TBC3, "B 蓝");
			this.TBC3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BtnShader1_KeyPress);
			this.TBC4.Enabled = false;
			this.TBC4.Location = new System.Drawing.Point(234, 58);
			this.TBC4.Name = "TBC4";
			this.TBC4.Size = new System.Drawing.Size(72, 24);
			this.TBC4.TabIndex = 4;
			this.TBC4.Text = "255";
			this.toolTip1.SetToolTip(this.TBC4, "不透明度");
			this.TBC4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BtnShader2_KeyPress);
			//
			// CBVerColor TBVerbegin TBVerend TBAlpha 顶点渐变
			//
			this.CBVerColor.Location = new System.Drawing.Point(12, 100);
			this.CBVerColor.Name = "CBVerColor";
			this.CBVerColor.Size = new System.Drawing.Size(100, 26);
			this.CBVerColor.TabIndex = 6;
			this.CBVerColor.Text = "顶点渐变";
			this.CBVerColor.CheckedChanged += new System.EventHandler(this.CBVerColor_CheckedChanged);
			this.TBVerbegin.Location = new System.Drawing.Point(120, 100);
			this.TBVerbegin.Name = "TBVerbegin";
			this.TBVerbegin.Size = new System.Drawing.Size(56, 24);
			this.TBVerbegin.TabIndex = 7;
			this.TBVerbegin.Text = "0";
			this.toolTip1.SetToolTip(this.TBVerbegin, "渐变起始值");
			this.TBVerbegin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			this.TBVerend.Location = new System.Drawing.Point(184, 100);
			this.TBVerend.Name = "TBVerend";
			this.TBVerend.Size = new System.Drawing.Size(56, 24);
			this.TBVerend.TabIndex = 8;
			this.TBVerend.Text = "255";
			this.toolTip1.SetToolTip(this.TBVerend, "渐变终止值");
			this.TBVerend.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			this.TBAlpha.Location = new System.Drawing.Point(248, 100);
			this.TBAlpha.Name = "TBAlpha";
			this.TBAlpha.Size = new System.Drawing.Size(58, 24);
			this.TBAlpha.TabIndex = 9;
			this.TBAlpha.Text = "255";
			this.toolTip1.SetToolTip(this.TBAlpha, "不透明度");
			this.TBAlpha.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			//
			// groupBox5 输出
			//
			this.groupBox5.Controls.Add(this.TextBoxRead3);
			this.groupBox5.Controls.Add(this.BtnCandle);
			this.groupBox5.Controls.Add(this.BtnExit);
			this.groupBox5.Location = new System.Drawing.Point(8, 268);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(320, 424);
			this.groupBox5.TabIndex = 4;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "输出";
			//
			// TextBoxRead3
			//
			this.TextBoxRead3.Location = new System.Drawing.Point(12, 22);
			this.TextBoxRead3.Multiline = true;
			this.TextBoxRead3.Name = "TextBoxRead3";
			this.TextBoxRead3.ReadOnly = true;
			this.TextBoxRead3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TextBoxRead3.Size = new System.Drawing.Size(296, 336);
			this.TextBoxRead3.TabIndex = 0;
			//
			// BtnCandle BtnExit
			//
			this.BtnCandle.Font = new System.Drawing.Font("楷体", 13F);
			this.BtnCandle.ForeColor = System.Drawing.Color.Green;
			this.BtnCandle.Location = new System.Drawing.Point(12, 368);
			this.BtnCandle.Name = "BtnCandle";
			this.BtnCandle.Size = new System.Drawing.Size(140, 44);
			this.BtnCandle.TabIndex = 1;
			this.BtnCandle.Text = "说明";
			this.BtnCandle.Click += new System.EventHandler(this.BtnCandle_Click);
			this.BtnCandle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BtnCandle_MouseMove);
			this.BtnCandle.MouseLeave += new System.EventHandler(this.BtnCandle_MouseLeave);
			this.BtnExit.Font = new System.Drawing.Font("楷体", 14F);
			this.BtnExit.ForeColor = System.Drawing.Color.Green;
			this.BtnExit.Location = new System.Drawing.Point(166, 368);
			this.BtnExit.Name = "BtnExit";
			this.BtnExit.Size = new System.Drawing.Size(140, 44);
			this.BtnExit.TabIndex = 2;
			this.BtnExit.Text = "退出";
			this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
			this.BtnExit.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BtnExit_MouseMove);
			this.BtnExit.MouseLeave += new System.EventHandler(this.BtnExit_MouseLeave);
			//
			// Form1
			//
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox5);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "GMB编辑工具";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarOpaque)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
