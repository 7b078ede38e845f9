using System.Windows.Forms;

namespace SinsuiTool.View
{
  partial class frmMain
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
      // Managed components are released only when disposing is true; when called from the
      // finalizer, other managed objects may already be gone. components stays null if the
      // designer added none.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナーで生成されたコード

    /// <summary>
    /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディターで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
      this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.pnlLeft = new System.Windows.Forms.Panel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.grpConvert = new System.Windows.Forms.GroupBox();
      this.btnBatchConversion = new System.Windows.Forms.Button();
      this.btnConvertKml = new System.Windows.Forms.Button();
      this.btnConvertCad = new System.Windows.Forms.Button();
      this.btnConvertGis = new System.Windows.Forms.Button();
      this.pnlConfirm = new System.Windows.Forms.Panel();
      this.grpConfirm = new System.Windows.Forms.GroupBox();
      this.btnCheckFormat = new System.Windows.Forms.Button();
      this.btnCsvNetCDF = new System.Windows.Forms.Button();
      this.btnMakeContour = new System.Windows.Forms.Button();
      this.btnView = new System.Windows.Forms.Button();
      this.pnlFolderSelect = new System.Windows.Forms.Panel();
      this.btnSelectFolder = new System.Windows.Forms.Button();
      this.pnlTop = new System.Windows.Forms.Panel();
      this.txtSelectedFolder = new System.Windows.Forms.TextBox();
      this.lblSelectedFolder = new System.Windows.Forms.Label();
      this.pnlMain = new System.Windows.Forms.Panel();
      this.statusStrip1.SuspendLayout();
      this.pnlLeft.SuspendLayout();
      this.panel1.SuspendLayout();
      this.grpConvert.SuspendLayout();
      this.pnlConfirm.SuspendLayout();
      this.grpConfirm.SuspendLayout();
      this.pnlFolderSelect.SuspendLayout();
      this.pnlTop.SuspendLayout();
      this.SuspendLayout();
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
      this.statusStrip1.Location = new System.Drawing.Point(0, 642);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(973, 23);
      this.statusStrip1.TabIndex = 12;
      this.statusStrip1.Text = "statusStrip1";
      this.statusStrip1.Visible = false;
      // 
      // toolStripProgressBar1
      // 
      this.toolStripProgressBar1.Name = "toolStripProgressBar1";
      this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 17);
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      this.toolStripStatusLabel1.Size = new System.Drawing.Size(134, 18);
      this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
      // 
      // pnlLeft
      // 
      this.pnlLeft.Controls.Add(this.panel1);
      this.pnlLeft.Controls.Add(this.pnlConfirm);
      this.pnlLeft.Controls.Add(this.pnlFolderSelect);
      this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.pnlLeft.Location = new System.Drawing.Point(0, 0);
      this.pnlLeft.Name = "pnlLeft";
      this.pnlLeft.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
      this.pnlLeft.Size = new System.Drawing.Size(147, 665);
      this.pnlLeft.TabIndex = 13;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.panel1.Controls.Add(this.grpConvert);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 269);
      this.panel1.Name = "panel1";
      this.panel1.Padding = new System.Windows.Forms.Padding(5);
      this.panel1.Size = new System.Drawing.Size(143, 215);
      this.panel1.TabIndex = 14;
      // 
      // grpConvert
      // 
      this.grpConvert.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
      this.grpConvert.Controls.Add(this.btnBatchConversion);
      this.grpConvert.Controls.Add(this.btnConvertKml);
      this.grpConvert.Controls.Add(this.btnConvertCad);
      this.grpConvert.Controls.Add(this.btnConvertGis);
      this.grpConvert.Dock = System.Windows.Forms.DockStyle.Top;
      this.grpConvert.Location = new System.Drawing.Point(5, 5);
      this.grpConvert.Name = "grpConvert";
      this.grpConvert.Size = new System.Drawing.Size(133, 205);
      this.grpConvert.TabIndex = 11;
      this.grpConvert.TabStop = false;
      this.grpConvert.Text = "データ変換";
      // 
      // btnBatchConversion
      // 
      this.btnBatchConversion.Image = global::SinsuiTool.Properties.Resources.icon_file;
      this.btnBatchConversion.Location = new System.Drawing.Point(7, 156);
      this.btnBatchConversion.Name = "btnBatchConversion";
      this.btnBatchConversion.Size = new System.Drawing.Size(120, 40);
      this.btnBatchConversion.TabIndex = 9;
      this.btnBatchConversion.Text = "一括変換";
      this.btnBatchConversion.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnBatchConversion.UseVisualStyleBackColor = true;
      this.btnBatchConversion.Click += new System.EventHandler(this.btnBatchConversion_Click);
      // 
      // btnConvertKml
      // 
      this.btnConvertKml.Image = global::SinsuiTool.Properties.Resources.icon_kml;
      this.btnConvertKml.Location = new System.Drawing.Point(7, 110);
      this.btnConvertKml.Name = "btnConvertKml";
      this.btnConvertKml.Size = new System.Drawing.Size(120, 40);
      this.btnConvertKml.TabIndex = 8;
      this.btnConvertKml.Text = "KMLデータ";
      this.btnConvertKml.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnConvertKml.UseVisualStyleBackColor = true;
      this.btnConvertKml.Click += new System.EventHandler(this.btnConvertKml_Click);
      // 
      // btnConvertCad
      // 
      this.btnConvertCad.Image = global::SinsuiTool.Properties.Resources.icon_cad;
      this.btnConvertCad.Location = new System.Drawing.Point(7, 64);
      this.btnConvertCad.Name = "btnConvertCad";
      this.btnConvertCad.Size = new System.Drawing.Size(120, 40);
      this.btnConvertCad.TabIndex = 7;
      this.btnConvertCad.Text = "CADデータ";
      this.btnConvertCad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnConvertCad.UseVisualStyleBackColor = true;
      this.btnConvertCad.Click += new System.EventHandler(this.btnConvertCad_Click);
      // 
      // btnConvertGis
      // 
      this.btnConvertGis.Image = global::SinsuiTool.Properties.Resources.icon_gis;
      this.btnConvertGis.Location = new System.Drawing.Point(7, 18);
      this.btnConvertGis.Name = "btnConvertGis";
      this.btnConvertGis.Size = new System.Drawing.Size(120, 40);
      this.btnConvertGis.TabIndex = 6;
      this.btnConvertGis.Text = "GISデータ";
      this.btnConvertGis.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnConvertGis.UseVisualStyleBackColor = true;
      this.btnConvertGis.Click += new System.EventHandler(this.btnConvertGis_Click);
      // 
      // pnlConfirm
      // 
      this.pnlConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
      this.pnlConfirm.Controls.Add(this.grpConfirm);
      this.pnlConfirm.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlConfirm.Location = new System.Drawing.Point(0, 54);
      this.pnlConfirm.Name = "pnlConfirm";
      this.pnlConfirm.Padding = new System.Windows.Forms.Padding(5);
      this.pnlConfirm.Size = new System.Drawing.Size(143, 215);
      this.pnlConfirm.TabIndex = 13;
      // 
      // grpConfirm
      // 
      this.grpConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
      this.grpConfirm.Controls.Add(this.btnCheckFormat);
      this.grpConfirm.Controls.Add(this.btnCsvNetCDF);
      this.grpConfirm.Controls.Add(this.btnMakeContour);
      this.grpConfirm.Controls.Add(this.btnView);
      this.grpConfirm.Dock = System.Windows.Forms.DockStyle.Top;
      this.grpConfirm.Location = new System.Drawing.Point(5, 5);
      this.grpConfirm.Name = "grpConfirm";
      this.grpConfirm.Size = new System.Drawing.Size(133, 205);
      this.grpConfirm.TabIndex = 12;
      this.grpConfirm.TabStop = false;
      this.grpConfirm.Text = "データ確認";

      // 
      // btnCheckFormat
      // 
      this.btnCheckFormat.Image = global::SinsuiTool.Properties.Resources.icon_format;
      this.btnCheckFormat.Location = new System.Drawing.Point(7, 18);
      this.btnCheckFormat.Name = "btnCheckFormat";
      this.btnCheckFormat.Size = new System.Drawing.Size(120, 40);
      this.btnCheckFormat.TabIndex = 2;
      this.btnCheckFormat.Text = "フォーマットチェック";
      this.btnCheckFormat.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnCheckFormat.UseVisualStyleBackColor = true;
      this.btnCheckFormat.Click += new System.EventHandler(this.btnCheckFormat_Click);
      
      // btnCsvNetCDF
      // 
      this.btnCsvNetCDF.Image = global::SinsuiTool.Properties.Resources.icon_csv;
      this.btnCsvNetCDF.Location = new System.Drawing.Point(7, 64);
      this.btnCsvNetCDF.Name = "btnCsvNetCDF";
      this.btnCsvNetCDF.Size = new System.Drawing.Size(120, 40);
      this.btnCsvNetCDF.TabIndex = 3;
      this.btnCsvNetCDF.Text = "CSV⇔NetCDF変換";
      this.btnCsvNetCDF.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnCsvNetCDF.UseVisualStyleBackColor = true;
      this.btnCsvNetCDF.Click += new System.EventHandler(this.btnCsvNetCDF_Click);
      // 
      // btnMakeContour
      // 
      this.btnMakeContour.Image = global::SinsuiTool.Properties.Resources.icon_conter;
      this.btnMakeContour.Location = new System.Drawing.Point(7, 156);
      this.btnMakeContour.Name = "btnMakeContour";
      this.btnMakeContour.Size = new System.Drawing.Size(120, 40);
      this.btnMakeContour.TabIndex = 5;
      this.btnMakeContour.Text = "コンター作成";
      this.btnMakeContour.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnMakeContour.UseVisualStyleBackColor = true;
      this.btnMakeContour.Click += new System.EventHandler(this.btnMakeContour_Click);
      // 
      // btnView
      // 
      this.btnView.Image = global::SinsuiTool.Properties.Resources.icon_viewer;
      this.btnView.Location = new System.Drawing.Point(7, 110);
      this.btnView.Name = "btnView";
      this.btnView.Size = new System.Drawing.Size(120, 40);
      this.btnView.TabIndex = 4;
      this.btnView.Text = "ビューワ表示";
      this.btnView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnView.UseVisualStyleBackColor = true;
      this.btnView.Click += new System.EventHandler(this.btnView_Click);
      // 
      // pnlFolderSelect
      // 
      this.pnlFolderSelect.BackColor = System.Drawing.SystemColors.Control;
      this.pnlFolderSelect.Controls.Add(this.btnSelectFolder);
      this.pnlFolderSelect.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlFolderSelect.Location = new System.Drawing.Point(0, 0);
      this.pnlFolderSelect.Name = "pnlFolderSelect";
      this.pnlFolderSelect.Size = new System.Drawing.Size(143, 54);
      this.pnlFolderSelect.TabIndex = 12;
      // 
      // btnSelectFolder
      // 
      this.btnSelectFolder.Image = global::SinsuiTool.Properties.Resources.icon_folder;
      this.btnSelectFolder.Location = new System.Drawing.Point(12, 8);
      this.btnSelectFolder.Name = "btnSelectFolder";
      this.btnSelectFolder.Size = new System.Drawing.Size(120, 40);
      this.btnSelectFolder.TabIndex = 0;
      this.btnSelectFolder.Text = "フォルダ選択";
      this.btnSelectFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnSelectFolder.UseVisualStyleBackColor = true;
      this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
      // 
      // pnlTop
      // 
      this.pnlTop.Controls.Add(this.txtSelectedFolder);
      this.pnlTop.Controls.Add(this.lblSelectedFolder);
      this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlTop.Location = new System.Drawing.Point(147, 0);
      this.pnlTop.Name = "pnlTop";
      this.pnlTop.Size = new System.Drawing.Size(826, 33);
      this.pnlTop.TabIndex = 15;
      // 
      // txtSelectedFolder
      // 
      this.txtSelectedFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtSelectedFolder.BackColor = System.Drawing.SystemColors.Info;
      this.txtSelectedFolder.Location = new System.Drawing.Point(84, 7);
      this.txtSelectedFolder.Name = "txtSelectedFolder";
      this.txtSelectedFolder.ReadOnly = true;
      this.txtSelectedFolder.Size = new System.Drawing.Size(739, 19);
      this.txtSelectedFolder.TabIndex = 1;
      this.txtSelectedFolder.TabStop = false;
      // 
      // lblSelectedFolder
      // 
      this.lblSelectedFolder.AutoSize = true;
      this.lblSelectedFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblSelectedFolder.Location = new System.Drawing.Point(14, 10);
      this.lblSelectedFolder.Name = "lblSelectedFolder";
      this.lblSelectedFolder.Size = new System.Drawing.Size(70, 12);
      this.lblSelectedFolder.TabIndex = 4;
      this.lblSelectedFolder.Text = "選択フォルダ：";
      // 
      // pnlMain
      // 
      this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlMain.Location = new System.Drawing.Point(147, 33);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(826, 632);
      this.pnlMain.TabIndex = 16;
      // 
      // frmMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(973, 665);
      this.Controls.Add(this.pnlMain);
      this.Controls.Add(this.pnlTop);
      this.Controls.Add(this.pnlLeft);
      this.Controls.Add(this.statusStrip1);
      this.MinimumSize = new System.Drawing.Size(800, 580);
      this.Name = "frmMain";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "浸水想定区域図電子化ツール";
      this.Load += new System.EventHandler(this.Form_Load);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.pnlLeft.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.grpConvert.ResumeLayout(false);
      this.pnlConfirm.ResumeLayout(false);
      this.grpConfirm.ResumeLayout(false);
      this.pnlFolderSelect.ResumeLayout(false);
      this.pnlTop.ResumeLayout(false);
      this.pnlTop.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    /// <summary>
    /// SetProgress checks this strip's InvokeRequired so that progress sent from worker threads is
    /// marshalled onto the UI thread.
    /// </summary>
    private StatusStrip statusStrip1;
    private Panel pnlLeft;
    private Panel pnlFolderSelect;
    /// <summary>
    /// Init lists the buttons in a fixed order that indexes every Map array, starting with this one
    /// at index 0.
    /// </summary>
    private Button btnSelectFolder;
    private Panel pnlTop;
    private TextBox txtSelectedFolder;
    private Label lblSelectedFolder;
    private Panel pnlMain;
    private ToolStripProgressBar toolStripProgressBar1;
    private ToolStripStatusLabel toolStripStatusLabel1;
    private Panel pnlConfirm;
    private GroupBox grpConfirm;
    private Button btnCheckFormat;
    private Button btnCsvNetCDF;
    private Button btnMakeContour;
    private Button btnView;
    private Panel panel1;
    private GroupBox grpConvert;
    private Button btnBatchConversion;
    private Button btnConvertKml;
    private Button btnConvertCad;
    private Button btnConvertGis;
  }
}
