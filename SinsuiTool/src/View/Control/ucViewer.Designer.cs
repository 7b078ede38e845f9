namespace SinsuiTool.View.Control
{
    partial class ucViewer
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlCanvas = new System.Windows.Forms.Panel();
            this.pictureMap = new System.Windows.Forms.PictureBox();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnBackColor = new System.Windows.Forms.Button();
            this.lblLatRange = new System.Windows.Forms.Label();
            this.lblLonRange = new System.Windows.Forms.Label();
            this.pnlCanvasInfo = new System.Windows.Forms.Panel();
            this.lblDisplayData = new System.Windows.Forms.Label();
            this.txtFileLabel = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.rdoMaxAllContour = new System.Windows.Forms.RadioButton();
            this.rdoMaxAllMesh = new System.Windows.Forms.RadioButton();
            this.rdoBreakpointMesh = new System.Windows.Forms.RadioButton();
            this.pnlTargetFiles = new System.Windows.Forms.Panel();
            this.grpTargetFiles = new System.Windows.Forms.GroupBox();
            this.listTargetFiles = new System.Windows.Forms.ListBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.grpInfo = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDikeBreakPosLat = new System.Windows.Forms.TextBox();
            this.lblLayerName = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSymbolNo = new System.Windows.Forms.Label();
            this.lblDikeBreakPosition = new System.Windows.Forms.Label();
            this.txtLayerName = new System.Windows.Forms.TextBox();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.txtSymbolNo = new System.Windows.Forms.TextBox();
            this.txtDikeBreakPosLon = new System.Windows.Forms.TextBox();
            this.pnlLegend = new System.Windows.Forms.Panel();
            this.grpLegend = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpViewType = new System.Windows.Forms.GroupBox();
            this.rdoViewTypeSpeed = new System.Windows.Forms.RadioButton();
            this.rdoViewTypeDepth = new System.Windows.Forms.RadioButton();
            this.pnlScale = new System.Windows.Forms.Panel();
            this.grpScale = new System.Windows.Forms.GroupBox();
            this.rdoScaleLocal = new System.Windows.Forms.RadioButton();
            this.rdoScaleGlobal = new System.Windows.Forms.RadioButton();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlCanvas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureMap)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlCanvasInfo.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlTargetFiles.SuspendLayout();
            this.grpTargetFiles.SuspendLayout();
            this.panel3.SuspendLayout();
            this.grpInfo.SuspendLayout();
            this.pnlLegend.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpViewType.SuspendLayout();
            this.pnlScale.SuspendLayout();
            this.grpScale.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlCanvas);
            this.splitContainer1.Panel1.Controls.Add(this.pnlBottom);
            this.splitContainer1.Panel1.Controls.Add(this.pnlCanvasInfo);
            this.splitContainer1.Panel1.Controls.Add(this.pnlButtons);
            this.splitContainer1.Panel1MinSize = 400;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlTargetFiles);
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.pnlLegend);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.pnlScale);
            this.splitContainer1.Size = new System.Drawing.Size(840, 670);
            this.splitContainer1.SplitterDistance = 573;
            this.splitContainer1.TabIndex = 24;
            // 
            // pnlCanvas
            // 
            this.pnlCanvas.Controls.Add(this.pictureMap);
            this.pnlCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCanvas.Location = new System.Drawing.Point(0, 60);
            this.pnlCanvas.Name = "pnlCanvas";
            this.pnlCanvas.Size = new System.Drawing.Size(573, 550);
            this.pnlCanvas.TabIndex = 5;
            this.pnlCanvas.SizeChanged += new System.EventHandler(this.pnlCanvas_SizeChanged);
            this.pnlCanvas.Resize += new System.EventHandler(this.pnlCanvas_SizeChanged);
            // 
            // pictureMap
            // 
            this.pictureMap.BackColor = System.Drawing.Color.White;
            this.pictureMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureMap.Location = new System.Drawing.Point(0, 0);
            this.pictureMap.Name = "pictureMap";
            this.pictureMap.Size = new System.Drawing.Size(573, 550);
            this.pictureMap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureMap.TabIndex = 22;
            this.pictureMap.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnBackColor);
            this.pnlBottom.Controls.Add(this.lblLatRange);
            this.pnlBottom.Controls.Add(this.lblLonRange);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 610);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(573, 60);
            this.pnlBottom.TabIndex = 4;
            // 
            // btnBackColor
            // 
            this.btnBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackColor.Location = new System.Drawing.Point(499, 3);
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Size = new System.Drawing.Size(75, 23);
            this.btnBackColor.TabIndex = 2;
            this.btnBackColor.Text = "背景色変更";
            this.btnBackColor.UseVisualStyleBackColor = true;
            this.btnBackColor.Click += new System.EventHandler(this.btnBackColor_Click);
            // 
            // lblLatRange
            // 
            this.lblLatRange.AutoSize = true;
            this.lblLatRange.Location = new System.Drawing.Point(3, 20);
            this.lblLatRange.Name = "lblLatRange";
            this.lblLatRange.Size = new System.Drawing.Size(0, 12);
            this.lblLatRange.TabIndex = 1;
            // 
            // lblLonRange
            // 
            this.lblLonRange.AutoSize = true;
            this.lblLonRange.Location = new System.Drawing.Point(3, 3);
            this.lblLonRange.Name = "lblLonRange";
            this.lblLonRange.Size = new System.Drawing.Size(0, 12);
            this.lblLonRange.TabIndex = 0;
            // 
            // pnlCanvasInfo
            // 
            this.pnlCanvasInfo.Controls.Add(this.lblDisplayData);
            this.pnlCanvasInfo.Controls.Add(this.txtFileLabel);
            this.pnlCanvasInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCanvasInfo.Location = new System.Drawing.Point(0, 34);
            this.pnlCanvasInfo.Name = "pnlCanvasInfo";
            this.pnlCanvasInfo.Size = new System.Drawing.Size(573, 26);
            this.pnlCanvasInfo.TabIndex = 100;
            // 
            // lblDisplayData
            // 
            this.lblDisplayData.AutoSize = true;
            this.lblDisplayData.Location = new System.Drawing.Point(3, 10);
            this.lblDisplayData.Name = "lblDisplayData";
            this.lblDisplayData.Size = new System.Drawing.Size(57, 12);
            this.lblDisplayData.TabIndex = 25;
            this.lblDisplayData.Text = "表示データ";
            // 
            // txtFileLabel
            // 
            this.txtFileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileLabel.BackColor = System.Drawing.SystemColors.Info;
            this.txtFileLabel.Location = new System.Drawing.Point(66, 7);
            this.txtFileLabel.Name = "txtFileLabel";
            this.txtFileLabel.ReadOnly = true;
            this.txtFileLabel.Size = new System.Drawing.Size(507, 19);
            this.txtFileLabel.TabIndex = 100;
            this.txtFileLabel.TabStop = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.rdoMaxAllContour);
            this.pnlButtons.Controls.Add(this.rdoMaxAllMesh);
            this.pnlButtons.Controls.Add(this.rdoBreakpointMesh);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlButtons.Location = new System.Drawing.Point(0, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(573, 34);
            this.pnlButtons.TabIndex = 0;
            // 
            // rdoMaxAllContour
            // 
            this.rdoMaxAllContour.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoMaxAllContour.AutoSize = true;
            this.rdoMaxAllContour.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdoMaxAllContour.Image = global::SinsuiTool.Properties.Resources.icon_tokosen;
            this.rdoMaxAllContour.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rdoMaxAllContour.Location = new System.Drawing.Point(264, 0);
            this.rdoMaxAllContour.Name = "rdoMaxAllContour";
            this.rdoMaxAllContour.Size = new System.Drawing.Size(134, 34);
            this.rdoMaxAllContour.TabIndex = 2;
            this.rdoMaxAllContour.TabStop = true;
            this.rdoMaxAllContour.Text = "最大包絡コンター   ";
            this.rdoMaxAllContour.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rdoMaxAllContour.UseVisualStyleBackColor = true;
            this.rdoMaxAllContour.CheckedChanged += new System.EventHandler(this.rdoMaxAllMesh_CheckedChanged);
            // 
            // rdoMaxAllMesh
            // 
            this.rdoMaxAllMesh.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoMaxAllMesh.AutoSize = true;
            this.rdoMaxAllMesh.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdoMaxAllMesh.Image = global::SinsuiTool.Properties.Resources.icon_mesh;
            this.rdoMaxAllMesh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rdoMaxAllMesh.Location = new System.Drawing.Point(132, 0);
            this.rdoMaxAllMesh.Name = "rdoMaxAllMesh";
            this.rdoMaxAllMesh.Size = new System.Drawing.Size(132, 34);
            this.rdoMaxAllMesh.TabIndex = 1;
            this.rdoMaxAllMesh.TabStop = true;
            this.rdoMaxAllMesh.Text = "最大包絡メッシュ   ";
            this.rdoMaxAllMesh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rdoMaxAllMesh.UseVisualStyleBackColor = true;
            this.rdoMaxAllMesh.CheckedChanged += new System.EventHandler(this.rdoMaxAllMesh_CheckedChanged);
            // 
            // rdoBreakpointMesh
            // 
            this.rdoBreakpointMesh.Appearance = System.Windows.Forms.Appearance.Button;
            this.rdoBreakpointMesh.AutoSize = true;
            this.rdoBreakpointMesh.Dock = System.Windows.Forms.DockStyle.Left;
            this.rdoBreakpointMesh.Image = global::SinsuiTool.Properties.Resources.icon_mesh_bp;
            this.rdoBreakpointMesh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rdoBreakpointMesh.Location = new System.Drawing.Point(0, 0);
            this.rdoBreakpointMesh.Name = "rdoBreakpointMesh";
            this.rdoBreakpointMesh.Size = new System.Drawing.Size(132, 34);
            this.rdoBreakpointMesh.TabIndex = 0;
            this.rdoBreakpointMesh.TabStop = true;
            this.rdoBreakpointMesh.Text = "破堤点メッシュ      ";
            this.rdoBreakpointMesh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rdoBreakpointMesh.UseVisualStyleBackColor = true;
            this.rdoBreakpointMesh.CheckedChanged += new System.EventHandler(this.rdoMaxAllMesh_CheckedChanged);
            // 
            // pnlTargetFiles
            // 
            this.pnlTargetFiles.BackColor = System.Drawing.Color.LightBlue;
            this.pnlTargetFiles.Controls.Add(this.grpTargetFiles);
            this.pnlTargetFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTargetFiles.Location = new System.Drawing.Point(0, 106);
            this.pnlTargetFiles.Name = "pnlTargetFiles";
            this.pnlTargetFiles.Padding = new System.Windows.Forms.Padding(5);
            this.pnlTargetFiles.Size = new System.Drawing.Size(263, 175);
            this.pnlTargetFiles.TabIndex = 25;
            // 
            // grpTargetFiles
            // 
            this.grpTargetFiles.BackColor = System.Drawing.Color.LightBlue;
            this.grpTargetFiles.Controls.Add(this.listTargetFiles);
            this.grpTargetFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpTargetFiles.Location = new System.Drawing.Point(5, 5);
            this.grpTargetFiles.Name = "grpTargetFiles";
            this.grpTargetFiles.Padding = new System.Windows.Forms.Padding(5);
            this.grpTargetFiles.Size = new System.Drawing.Size(253, 165);
            this.grpTargetFiles.TabIndex = 17;
            this.grpTargetFiles.TabStop = false;
            this.grpTargetFiles.Text = "対象ファイル";
            // 
            // listTargetFiles
            // 
            this.listTargetFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listTargetFiles.FormattingEnabled = true;
            this.listTargetFiles.ItemHeight = 12;
            this.listTargetFiles.Location = new System.Drawing.Point(5, 17);
            this.listTargetFiles.Name = "listTargetFiles";
            this.listTargetFiles.Size = new System.Drawing.Size(243, 143);
            this.listTargetFiles.TabIndex = 7;
            this.listTargetFiles.SelectedIndexChanged += new System.EventHandler(this.listTargetFiles_SelectedIndexChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.MistyRose;
            this.panel3.Controls.Add(this.grpInfo);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 281);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(5);
            this.panel3.Size = new System.Drawing.Size(263, 150);
            this.panel3.TabIndex = 24;
            // 
            // grpInfo
            // 
            this.grpInfo.BackColor = System.Drawing.Color.MistyRose;
            this.grpInfo.Controls.Add(this.label1);
            this.grpInfo.Controls.Add(this.txtDikeBreakPosLat);
            this.grpInfo.Controls.Add(this.lblLayerName);
            this.grpInfo.Controls.Add(this.lblTitle);
            this.grpInfo.Controls.Add(this.lblSymbolNo);
            this.grpInfo.Controls.Add(this.lblDikeBreakPosition);
            this.grpInfo.Controls.Add(this.txtLayerName);
            this.grpInfo.Controls.Add(this.txtTitle);
            this.grpInfo.Controls.Add(this.txtSymbolNo);
            this.grpInfo.Controls.Add(this.txtDikeBreakPosLon);
            this.grpInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpInfo.Location = new System.Drawing.Point(5, 5);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new System.Drawing.Size(253, 140);
            this.grpInfo.TabIndex = 18;
            this.grpInfo.TabStop = false;
            this.grpInfo.Text = "表示情報";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(63, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 101;
            this.label1.Text = "緯度";
            // 
            // txtDikeBreakPosLat
            // 
            this.txtDikeBreakPosLat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDikeBreakPosLat.BackColor = System.Drawing.SystemColors.Info;
            this.txtDikeBreakPosLat.Location = new System.Drawing.Point(98, 37);
            this.txtDikeBreakPosLat.Name = "txtDikeBreakPosLat";
            this.txtDikeBreakPosLat.ReadOnly = true;
            this.txtDikeBreakPosLat.Size = new System.Drawing.Size(147, 19);
            this.txtDikeBreakPosLat.TabIndex = 100;
            this.txtDikeBreakPosLat.TabStop = false;
            // 
            // lblLayerName
            // 
            this.lblLayerName.AutoSize = true;
            this.lblLayerName.Location = new System.Drawing.Point(47, 118);
            this.lblLayerName.Name = "lblLayerName";
            this.lblLayerName.Size = new System.Drawing.Size(45, 12);
            this.lblLayerName.TabIndex = 11;
            this.lblLayerName.Text = "レイヤ名";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(52, 92);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(40, 12);
            this.lblTitle.TabIndex = 11;
            this.lblTitle.Text = "タイトル";
            // 
            // lblSymbolNo
            // 
            this.lblSymbolNo.AutoSize = true;
            this.lblSymbolNo.Location = new System.Drawing.Point(32, 68);
            this.lblSymbolNo.Name = "lblSymbolNo";
            this.lblSymbolNo.Size = new System.Drawing.Size(60, 12);
            this.lblSymbolNo.TabIndex = 11;
            this.lblSymbolNo.Text = "シンボルNO";
            // 
            // lblDikeBreakPosition
            // 
            this.lblDikeBreakPosition.AutoSize = true;
            this.lblDikeBreakPosition.Location = new System.Drawing.Point(11, 18);
            this.lblDikeBreakPosition.Name = "lblDikeBreakPosition";
            this.lblDikeBreakPosition.Size = new System.Drawing.Size(81, 12);
            this.lblDikeBreakPosition.TabIndex = 11;
            this.lblDikeBreakPosition.Text = "破堤位置 経度";
            // 
            // txtLayerName
            // 
            this.txtLayerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLayerName.BackColor = System.Drawing.SystemColors.Info;
            this.txtLayerName.Location = new System.Drawing.Point(98, 115);
            this.txtLayerName.Name = "txtLayerName";
            this.txtLayerName.ReadOnly = true;
            this.txtLayerName.Size = new System.Drawing.Size(147, 19);
            this.txtLayerName.TabIndex = 100;
            this.txtLayerName.TabStop = false;
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTitle.BackColor = System.Drawing.SystemColors.Info;
            this.txtTitle.Location = new System.Drawing.Point(98, 89);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.ReadOnly = true;
            this.txtTitle.Size = new System.Drawing.Size(147, 19);
            this.txtTitle.TabIndex = 100;
            this.txtTitle.TabStop = false;
            // 
            // txtSymbolNo
            // 
            this.txtSymbolNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSymbolNo.BackColor = System.Drawing.SystemColors.Info;
            this.txtSymbolNo.Location = new System.Drawing.Point(98, 64);
            this.txtSymbolNo.Name = "txtSymbolNo";
            this.txtSymbolNo.ReadOnly = true;
            this.txtSymbolNo.Size = new System.Drawing.Size(147, 19);
            this.txtSymbolNo.TabIndex = 100;
            this.txtSymbolNo.TabStop = false;
            // 
            // txtDikeBreakPosLon
            // 
            this.txtDikeBreakPosLon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDikeBreakPosLon.BackColor = System.Drawing.SystemColors.Info;
            this.txtDikeBreakPosLon.Location = new System.Drawing.Point(98, 14);
            this.txtDikeBreakPosLon.Name = "txtDikeBreakPosLon";
            this.txtDikeBreakPosLon.ReadOnly = true;
            this.txtDikeBreakPosLon.Size = new System.Drawing.Size(147, 19);
            this.txtDikeBreakPosLon.TabIndex = 100;
            this.txtDikeBreakPosLon.TabStop = false;
            // 
            // pnlLegend
            // 
            this.pnlLegend.Controls.Add(this.grpLegend);
            this.pnlLegend.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLegend.Location = new System.Drawing.Point(0, 431);
            this.pnlLegend.Name = "pnlLegend";
            this.pnlLegend.Padding = new System.Windows.Forms.Padding(5);
            this.pnlLegend.Size = new System.Drawing.Size(263, 239);
            this.pnlLegend.TabIndex = 23;
            // 
            // grpLegend
            // 
            this.grpLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLegend.Location = new System.Drawing.Point(5, 5);
            this.grpLegend.Name = "grpLegend";
            this.grpLegend.Size = new System.Drawing.Size(253, 229);
            this.grpLegend.TabIndex = 21;
            this.grpLegend.TabStop = false;
            this.grpLegend.Text = " 凡例 ： 浸水深[m]";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpViewType);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 53);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(263, 53);
            this.panel1.TabIndex = 22;
            // 
            // grpViewType
            // 
            this.grpViewType.Controls.Add(this.rdoViewTypeSpeed);
            this.grpViewType.Controls.Add(this.rdoViewTypeDepth);
            this.grpViewType.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpViewType.Location = new System.Drawing.Point(5, 5);
            this.grpViewType.Name = "grpViewType";
            this.grpViewType.Size = new System.Drawing.Size(253, 43);
            this.grpViewType.TabIndex = 20;
            this.grpViewType.TabStop = false;
            this.grpViewType.Text = "表示種別";
            // 
            // rdoViewTypeSpeed
            // 
            this.rdoViewTypeSpeed.AutoSize = true;
            this.rdoViewTypeSpeed.Location = new System.Drawing.Point(131, 18);
            this.rdoViewTypeSpeed.Name = "rdoViewTypeSpeed";
            this.rdoViewTypeSpeed.Size = new System.Drawing.Size(76, 16);
            this.rdoViewTypeSpeed.TabIndex = 6;
            this.rdoViewTypeSpeed.TabStop = true;
            this.rdoViewTypeSpeed.Text = "流速[m/s]";
            this.rdoViewTypeSpeed.UseVisualStyleBackColor = true;
            this.rdoViewTypeSpeed.CheckedChanged += new System.EventHandler(this.rdoViewType_CheckedChanged);
            // 
            // rdoViewTypeDepth
            // 
            this.rdoViewTypeDepth.AutoSize = true;
            this.rdoViewTypeDepth.Checked = true;
            this.rdoViewTypeDepth.Location = new System.Drawing.Point(20, 18);
            this.rdoViewTypeDepth.Name = "rdoViewTypeDepth";
            this.rdoViewTypeDepth.Size = new System.Drawing.Size(76, 16);
            this.rdoViewTypeDepth.TabIndex = 5;
            this.rdoViewTypeDepth.TabStop = true;
            this.rdoViewTypeDepth.Text = "浸水深[m]";
            this.rdoViewTypeDepth.UseVisualStyleBackColor = true;
            this.rdoViewTypeDepth.CheckedChanged += new System.EventHandler(this.rdoViewType_CheckedChanged);
            // 
            // pnlScale
            // 
            this.pnlScale.Controls.Add(this.grpScale);
            this.pnlScale.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlScale.Location = new System.Drawing.Point(0, 0);
            this.pnlScale.Name = "pnlScale";
            this.pnlScale.Padding = new System.Windows.Forms.Padding(5);
            this.pnlScale.Size = new System.Drawing.Size(263, 53);
            this.pnlScale.TabIndex = 21;
            // 
            // grpScale
            // 
            this.grpScale.Controls.Add(this.rdoScaleLocal);
            this.grpScale.Controls.Add(this.rdoScaleGlobal);
            this.grpScale.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpScale.Location = new System.Drawing.Point(5, 5);
            this.grpScale.Name = "grpScale";
            this.grpScale.Size = new System.Drawing.Size(253, 47);
            this.grpScale.TabIndex = 19;
            this.grpScale.TabStop = false;
            this.grpScale.Text = "描画範囲";
            // 
            // rdoScaleLocal
            // 
            this.rdoScaleLocal.AutoSize = true;
            this.rdoScaleLocal.Checked = true;
            this.rdoScaleLocal.Location = new System.Drawing.Point(131, 18);
            this.rdoScaleLocal.Name = "rdoScaleLocal";
            this.rdoScaleLocal.Size = new System.Drawing.Size(71, 16);
            this.rdoScaleLocal.TabIndex = 4;
            this.rdoScaleLocal.TabStop = true;
            this.rdoScaleLocal.Text = "浸水範囲";
            this.rdoScaleLocal.UseVisualStyleBackColor = true;
            this.rdoScaleLocal.CheckedChanged += new System.EventHandler(this.rdoScale_CheckedChanged);
            // 
            // rdoScaleGlobal
            // 
            this.rdoScaleGlobal.AutoSize = true;
            this.rdoScaleGlobal.Location = new System.Drawing.Point(20, 18);
            this.rdoScaleGlobal.Name = "rdoScaleGlobal";
            this.rdoScaleGlobal.Size = new System.Drawing.Size(95, 16);
            this.rdoScaleGlobal.TabIndex = 3;
            this.rdoScaleGlobal.TabStop = true;
            this.rdoScaleGlobal.Text = "対象領域全体";
            this.rdoScaleGlobal.UseVisualStyleBackColor = true;
            this.rdoScaleGlobal.CheckedChanged += new System.EventHandler(this.rdoScale_CheckedChanged);
            // 
            // ucViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ucViewer";
            this.SizeChanged += new System.EventHandler(this.ucViewer_SizeChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnlCanvas.ResumeLayout(false);
            this.pnlCanvas.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureMap)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.pnlCanvasInfo.ResumeLayout(false);
            this.pnlCanvasInfo.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.pnlTargetFiles.ResumeLayout(false);
            this.grpTargetFiles.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.grpInfo.ResumeLayout(false);
            this.grpInfo.PerformLayout();
            this.pnlLegend.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grpViewType.ResumeLayout(false);
            this.grpViewType.PerformLayout();
            this.pnlScale.ResumeLayout(false);
            this.grpScale.ResumeLayout(false);
            this.grpScale.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Panel pnlCanvasInfo;
        private System.Windows.Forms.Label lblDisplayData;
        private System.Windows.Forms.TextBox txtFileLabel;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlCanvas;
        private System.Windows.Forms.PictureBox pictureMap;
        private System.Windows.Forms.Label lblLatRange;
        private System.Windows.Forms.Label lblLonRange;
        private System.Windows.Forms.RadioButton rdoBreakpointMesh;
        private System.Windows.Forms.RadioButton rdoMaxAllContour;
        private System.Windows.Forms.RadioButton rdoMaxAllMesh;
        private System.Windows.Forms.Button btnBackColor;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Panel pnlScale;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlLegend;
        private System.Windows.Forms.GroupBox grpViewType;
        private System.Windows.Forms.RadioButton rdoViewTypeSpeed;
        private System.Windows.Forms.RadioButton rdoViewTypeDepth;
        private System.Windows.Forms.GroupBox grpScale;
        private System.Windows.Forms.RadioButton rdoScaleLocal;
        private System.Windows.Forms.RadioButton rdoScaleGlobal;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox grpLegend;
        private System.Windows.Forms.Panel pnlTargetFiles;
        private System.Windows.Forms.GroupBox grpInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDikeBreakPosLat;
        private System.Windows.Forms.Label lblLayerName;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSymbolNo;
        private System.Windows.Forms.Label lblDikeBreakPosition;
        private System.Windows.Forms.TextBox txtLayerName;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.TextBox txtSymbolNo;
        private System.Windows.Forms.TextBox txtDikeBreakPosLon;
        private System.Windows.Forms.GroupBox grpTargetFiles;
        private System.Windows.Forms.ListBox listTargetFiles;
    }
}
