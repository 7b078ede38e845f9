namespace SinsuiTool.View.Control
{
    partial class ucFormatCheck
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlReport = new System.Windows.Forms.Panel();
            this.grpReport = new System.Windows.Forms.GroupBox();
            this.lstReport = new System.Windows.Forms.ListView();
            this.pnlEditor = new System.Windows.Forms.Panel();
            this.grpEditor = new System.Windows.Forms.GroupBox();
            this.txtEditor = new System.Windows.Forms.RichTextBox();
            this.pnlEditorInfo = new System.Windows.Forms.Panel();
            this.lblEditorInfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtEditorPath = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlReport.SuspendLayout();
            this.grpReport.SuspendLayout();
            this.pnlEditor.SuspendLayout();
            this.grpEditor.SuspendLayout();
            this.pnlEditorInfo.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlReport);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlEditor);
            this.splitContainer1.Size = new System.Drawing.Size(840, 670);
            this.splitContainer1.SplitterDistance = 256;
            this.splitContainer1.TabIndex = 0;
            // 
            // pnlReport
            // 
            this.pnlReport.BackColor = System.Drawing.Color.LemonChiffon;
            this.pnlReport.Controls.Add(this.grpReport);
            this.pnlReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReport.Location = new System.Drawing.Point(0, 0);
            this.pnlReport.Name = "pnlReport";
            this.pnlReport.Padding = new System.Windows.Forms.Padding(5);
            this.pnlReport.Size = new System.Drawing.Size(840, 256);
            this.pnlReport.TabIndex = 9;
            // 
            // grpReport
            // 
            this.grpReport.BackColor = System.Drawing.Color.LemonChiffon;
            this.grpReport.Controls.Add(this.lstReport);
            this.grpReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpReport.Location = new System.Drawing.Point(5, 5);
            this.grpReport.Name = "grpReport";
            this.grpReport.Padding = new System.Windows.Forms.Padding(5);
            this.grpReport.Size = new System.Drawing.Size(830, 246);
            this.grpReport.TabIndex = 8;
            this.grpReport.TabStop = false;
            this.grpReport.Text = "フォーマットチェック結果";
            // 
            // lstReport
            // 
            this.lstReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstReport.FullRowSelect = true;
            this.lstReport.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstReport.Location = new System.Drawing.Point(5, 17);
            this.lstReport.Name = "lstReport";
            this.lstReport.Size = new System.Drawing.Size(820, 224);
            this.lstReport.TabIndex = 0;
            this.lstReport.UseCompatibleStateImageBehavior = false;
            this.lstReport.View = System.Windows.Forms.View.Details;
            this.lstReport.DoubleClick += new System.EventHandler(this.lstReport_DoubleClick);
            this.lstReport.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstReport_KeyDown);
            // 
            // pnlEditor
            // 
            this.pnlEditor.BackColor = System.Drawing.Color.PowderBlue;
            this.pnlEditor.Controls.Add(this.grpEditor);
            this.pnlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEditor.Location = new System.Drawing.Point(0, 0);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Padding = new System.Windows.Forms.Padding(5);
            this.pnlEditor.Size = new System.Drawing.Size(840, 410);
            this.pnlEditor.TabIndex = 11;
            // 
            // grpEditor
            // 
            this.grpEditor.BackColor = System.Drawing.Color.PowderBlue;
            this.grpEditor.Controls.Add(this.txtEditor);
            this.grpEditor.Controls.Add(this.pnlEditorInfo);
            this.grpEditor.Controls.Add(this.panel1);
            this.grpEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpEditor.Location = new System.Drawing.Point(5, 5);
            this.grpEditor.Name = "grpEditor";
            this.grpEditor.Padding = new System.Windows.Forms.Padding(5);
            this.grpEditor.Size = new System.Drawing.Size(830, 400);
            this.grpEditor.TabIndex = 10;
            this.grpEditor.TabStop = false;
            this.grpEditor.Text = "エディタ";
            // 
            // txtEditor
            // 
            this.txtEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditor.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtEditor.Location = new System.Drawing.Point(5, 46);
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.Size = new System.Drawing.Size(820, 325);
            this.txtEditor.TabIndex = 9;
            this.txtEditor.Text = "";
            this.txtEditor.WordWrap = false;
            // 
            // pnlEditorInfo
            // 
            this.pnlEditorInfo.Controls.Add(this.lblEditorInfo);
            this.pnlEditorInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlEditorInfo.Location = new System.Drawing.Point(5, 371);
            this.pnlEditorInfo.Name = "pnlEditorInfo";
            this.pnlEditorInfo.Size = new System.Drawing.Size(820, 24);
            this.pnlEditorInfo.TabIndex = 8;
            this.pnlEditorInfo.Visible = false;
            // 
            // lblEditorInfo
            // 
            this.lblEditorInfo.AutoSize = true;
            this.lblEditorInfo.Location = new System.Drawing.Point(5, 7);
            this.lblEditorInfo.Name = "lblEditorInfo";
            this.lblEditorInfo.Size = new System.Drawing.Size(0, 12);
            this.lblEditorInfo.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtEditorPath);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(5, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(820, 29);
            this.panel1.TabIndex = 7;
            // 
            // txtEditorPath
            // 
            this.txtEditorPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEditorPath.BackColor = System.Drawing.SystemColors.Info;
            this.txtEditorPath.Location = new System.Drawing.Point(3, 3);
            this.txtEditorPath.Name = "txtEditorPath";
            this.txtEditorPath.ReadOnly = true;
            this.txtEditorPath.Size = new System.Drawing.Size(727, 19);
            this.txtEditorPath.TabIndex = 7;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(736, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(81, 24);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "保存";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ucFormatCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ucFormatCheck";
            this.VisibleChanged += new System.EventHandler(this.ucFormatCheck_VisibleChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnlReport.ResumeLayout(false);
            this.grpReport.ResumeLayout(false);
            this.pnlEditor.ResumeLayout(false);
            this.grpEditor.ResumeLayout(false);
            this.pnlEditorInfo.ResumeLayout(false);
            this.pnlEditorInfo.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox grpReport;
        private System.Windows.Forms.GroupBox grpEditor;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtEditorPath;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ListView lstReport;
        private System.Windows.Forms.Panel pnlEditorInfo;
        private System.Windows.Forms.Label lblEditorInfo;
        private System.Windows.Forms.RichTextBox txtEditor;
        private System.Windows.Forms.Panel pnlEditor;
        private System.Windows.Forms.Panel pnlReport;
    }
}
