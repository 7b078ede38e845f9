namespace SinsuiTool.View.Control
{
    partial class ucFolderSelect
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
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.grpTargetFileType = new System.Windows.Forms.GroupBox();
            this.cbTargetFileType = new System.Windows.Forms.ComboBox();
            this.chkAutoSelectTargetTypeFile = new System.Windows.Forms.CheckBox();
            this.btnDecideFolder = new System.Windows.Forms.Button();
            this.lblSelectDikeBreak = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlFolderList = new System.Windows.Forms.Panel();
            this.grpFolderList = new System.Windows.Forms.GroupBox();
            this.pnlFolderTree = new System.Windows.Forms.Panel();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.pnlFileList = new System.Windows.Forms.Panel();
            this.grpFileList = new System.Windows.Forms.GroupBox();
            this.txtFileList = new System.Windows.Forms.TextBox();
            this.pnlTop.SuspendLayout();
            this.grpTargetFileType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlFolderList.SuspendLayout();
            this.grpFolderList.SuspendLayout();
            this.pnlFileList.SuspendLayout();
            this.grpFileList.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.grpTargetFileType);
            this.pnlTop.Controls.Add(this.btnDecideFolder);
            this.pnlTop.Controls.Add(this.lblSelectDikeBreak);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(840, 49);
            this.pnlTop.TabIndex = 13;
            // 
            // grpTargetFileType
            // 
            this.grpTargetFileType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpTargetFileType.Controls.Add(this.cbTargetFileType);
            this.grpTargetFileType.Controls.Add(this.chkAutoSelectTargetTypeFile);
            this.grpTargetFileType.Location = new System.Drawing.Point(523, 3);
            this.grpTargetFileType.Name = "grpTargetFileType";
            this.grpTargetFileType.Size = new System.Drawing.Size(190, 40);
            this.grpTargetFileType.TabIndex = 14;
            this.grpTargetFileType.TabStop = false;
            this.grpTargetFileType.Text = "対象ファイル形式";
            // 
            // cbTargetFileType
            // 
            this.cbTargetFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTargetFileType.FormattingEnabled = true;
            this.cbTargetFileType.Location = new System.Drawing.Point(110, 14);
            this.cbTargetFileType.Name = "cbTargetFileType";
            this.cbTargetFileType.Size = new System.Drawing.Size(74, 20);
            this.cbTargetFileType.TabIndex = 3;
            this.cbTargetFileType.SelectedIndexChanged += new System.EventHandler(this.cbTargetFileType_SelectedIndexChanged);
            // 
            // chkAutoSelectTargetTypeFile
            // 
            this.chkAutoSelectTargetTypeFile.AutoSize = true;
            this.chkAutoSelectTargetTypeFile.Location = new System.Drawing.Point(18, 16);
            this.chkAutoSelectTargetTypeFile.Name = "chkAutoSelectTargetTypeFile";
            this.chkAutoSelectTargetTypeFile.Size = new System.Drawing.Size(72, 16);
            this.chkAutoSelectTargetTypeFile.TabIndex = 2;
            this.chkAutoSelectTargetTypeFile.Text = "自動選択";
            this.chkAutoSelectTargetTypeFile.UseVisualStyleBackColor = true;
            this.chkAutoSelectTargetTypeFile.CheckedChanged += new System.EventHandler(this.chkAutoSelectTargetTypeFile_CheckedChanged);
            // 
            // btnDecideFolder
            // 
            this.btnDecideFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDecideFolder.BackColor = System.Drawing.SystemColors.Control;
            this.btnDecideFolder.Image = global::SinsuiTool.Properties.Resources.icon_check;
            this.btnDecideFolder.Location = new System.Drawing.Point(719, 4);
            this.btnDecideFolder.Name = "btnDecideFolder";
            this.btnDecideFolder.Size = new System.Drawing.Size(120, 40);
            this.btnDecideFolder.TabIndex = 1;
            this.btnDecideFolder.Text = "フォルダ決定";
            this.btnDecideFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDecideFolder.UseVisualStyleBackColor = true;
            this.btnDecideFolder.Click += new System.EventHandler(this.btnDecideFolder_Click);
            // 
            // lblSelectDikeBreak
            // 
            this.lblSelectDikeBreak.AutoSize = true;
            this.lblSelectDikeBreak.Location = new System.Drawing.Point(3, 34);
            this.lblSelectDikeBreak.Name = "lblSelectDikeBreak";
            this.lblSelectDikeBreak.Size = new System.Drawing.Size(206, 12);
            this.lblSelectDikeBreak.TabIndex = 13;
            this.lblSelectDikeBreak.Text = "処理を行いたいフォルダを選択してください。";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 49);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlFolderList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlFileList);
            this.splitContainer1.Size = new System.Drawing.Size(840, 621);
            this.splitContainer1.SplitterDistance = 310;
            this.splitContainer1.TabIndex = 4;
            // 
            // pnlFolderList
            // 
            this.pnlFolderList.BackColor = System.Drawing.Color.LightBlue;
            this.pnlFolderList.Controls.Add(this.grpFolderList);
            this.pnlFolderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFolderList.Location = new System.Drawing.Point(0, 0);
            this.pnlFolderList.Name = "pnlFolderList";
            this.pnlFolderList.Padding = new System.Windows.Forms.Padding(5);
            this.pnlFolderList.Size = new System.Drawing.Size(840, 310);
            this.pnlFolderList.TabIndex = 18;
            // 
            // grpFolderList
            // 
            this.grpFolderList.BackColor = System.Drawing.Color.LightBlue;
            this.grpFolderList.Controls.Add(this.pnlFolderTree);
            this.grpFolderList.Controls.Add(this.txtMessage);
            this.grpFolderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpFolderList.Location = new System.Drawing.Point(5, 5);
            this.grpFolderList.Name = "grpFolderList";
            this.grpFolderList.Padding = new System.Windows.Forms.Padding(5);
            this.grpFolderList.Size = new System.Drawing.Size(830, 300);
            this.grpFolderList.TabIndex = 17;
            this.grpFolderList.TabStop = false;
            this.grpFolderList.Text = "フォルダリスト";
            // 
            // pnlFolderTree
            // 
            this.pnlFolderTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFolderTree.Location = new System.Drawing.Point(5, 17);
            this.pnlFolderTree.Name = "pnlFolderTree";
            this.pnlFolderTree.Size = new System.Drawing.Size(820, 235);
            this.pnlFolderTree.TabIndex = 13;
            // 
            // txtMessage
            // 
            this.txtMessage.BackColor = System.Drawing.SystemColors.Info;
            this.txtMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtMessage.ForeColor = System.Drawing.Color.Black;
            this.txtMessage.Location = new System.Drawing.Point(5, 252);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(820, 43);
            this.txtMessage.TabIndex = 12;
            this.txtMessage.TabStop = false;
            // 
            // pnlFileList
            // 
            this.pnlFileList.BackColor = System.Drawing.Color.LemonChiffon;
            this.pnlFileList.Controls.Add(this.grpFileList);
            this.pnlFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFileList.Location = new System.Drawing.Point(0, 0);
            this.pnlFileList.Name = "pnlFileList";
            this.pnlFileList.Padding = new System.Windows.Forms.Padding(5);
            this.pnlFileList.Size = new System.Drawing.Size(840, 307);
            this.pnlFileList.TabIndex = 17;
            // 
            // grpFileList
            // 
            this.grpFileList.BackColor = System.Drawing.Color.LemonChiffon;
            this.grpFileList.Controls.Add(this.txtFileList);
            this.grpFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpFileList.Location = new System.Drawing.Point(5, 5);
            this.grpFileList.Name = "grpFileList";
            this.grpFileList.Padding = new System.Windows.Forms.Padding(5);
            this.grpFileList.Size = new System.Drawing.Size(830, 297);
            this.grpFileList.TabIndex = 16;
            this.grpFileList.TabStop = false;
            this.grpFileList.Text = "ファイルリスト";
            // 
            // txtFileList
            // 
            this.txtFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFileList.Location = new System.Drawing.Point(5, 17);
            this.txtFileList.Multiline = true;
            this.txtFileList.Name = "txtFileList";
            this.txtFileList.ReadOnly = true;
            this.txtFileList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFileList.Size = new System.Drawing.Size(820, 275);
            this.txtFileList.TabIndex = 0;
            this.txtFileList.TabStop = false;
            // 
            // ucFolderSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnlTop);
            this.Name = "ucFolderSelect";
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.grpTargetFileType.ResumeLayout(false);
            this.grpTargetFileType.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnlFolderList.ResumeLayout(false);
            this.grpFolderList.ResumeLayout(false);
            this.grpFolderList.PerformLayout();
            this.pnlFileList.ResumeLayout(false);
            this.grpFileList.ResumeLayout(false);
            this.grpFileList.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblSelectDikeBreak;
        private System.Windows.Forms.Button btnDecideFolder;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox grpFolderList;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.GroupBox grpFileList;
        private System.Windows.Forms.TextBox txtFileList;
        private System.Windows.Forms.Panel pnlFolderTree;
        private System.Windows.Forms.CheckBox chkAutoSelectTargetTypeFile;
        private System.Windows.Forms.GroupBox grpTargetFileType;
        private System.Windows.Forms.ComboBox cbTargetFileType;
        private System.Windows.Forms.Panel pnlFolderList;
        private System.Windows.Forms.Panel pnlFileList;
    }
}
