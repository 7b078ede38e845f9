/*
 * Displays flood results as an image in a picture box, in one of three modes: meshes for one
 * selected file, max-all meshes, or a max-all contour. View stores the selection and DataManager,
 * and Init then fills the file list, builds a mesh drawer and an optional contour drawer, and
 * draws the first mode. The drawers, currentView and the radio buttons are shared state. Handlers
 * for mode, scale, value type, file choice and canvas size all read and change that state.
 * SetViewMode must store currentView before SetControlPanel changes radios, because those radios
 * raise handlers that branch on it. Each non-empty handler catches exceptions, logs them and shows
 * a message.
 */
namespace SinsuiTool.View.Control
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using LoggerLib;
    using SinsuiTool.BuisinessLogic;
    using SinsuiTool.BuisinessLogic.Entities;
    using SinsuiTool.BuisinessLogic.Entities.Contour;
    using SinsuiTool.BuisinessLogic.Files;
    using SinsuiTool.Common;
    using SinsuiTool.Config;
    using SinsuiTool.Graphic;
    using static SinsuiTool.Utility.LogWriter;
    using TextBox = System.Windows.Forms.TextBox;

    /// <summary>
    /// 画面編集用ユーザーコントロール
    /// </summary>
    public partial class ucViewer : ucMainPanelBase
    {
        #region Field

        /// <summary>表示モード</summary>
        private enum ViewMode
        {
            /// <summary>
            /// Meshes of the file selected in the target file list.
            /// </summary>
            BpMesh,

            /// <summary>
            /// Max-all meshes, drawn with the same mesh drawer as BpMesh.
            /// </summary>
            MaxAllMesh,

            /// <summary>
            /// Max-all contour, drawn by the contour drawer.
            /// </summary>
            Contour,
        }

        /// <summary>表示情報</summary>
        private SelectedInfo inf;

        /// <summary>使用データマネージャ</summary>
        private DataManager manager;

        /// <summary>メッシュ描画を行うクラス</summary>
        private DrawerBase meshsDrawer;

        /// <summary>コンター描画を行うクラス</summary>
        private DrawerBase contourDrawer;

        /// <summary>画面モード</summary>
        private ViewMode currentView;

        #endregion Field

        #region Constructor

        /// <summary>
        /// <see cref="ucViewer"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ucViewer()
        {
            this.InitializeComponent();
        }

        #endregion Constructor

        #region public Method

        /// <summary>
        /// 外部から画面を表示するメソッド
        /// </summary>
        /// <param name="info">表示情報</param>
        /// <param name="mng"><see cref="DataManager"/>データマネージャ</param>
        public void View(SelectedInfo info, DataManager mng)
        {
            // Only the file list is emptied, so AddRange in Init does not append to the old names;
            // the drawer fields are not reset here.
            this.Clear();

            // Init and every event handler read these two fields, so they must be stored before
            // Init runs.
            this.inf = info;
            this.manager = mng;

            // 初期化処理
            this.Init(this.inf);
        }

        #endregion public Method

        #region Initialize

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">選択値</param>
        public void Init(SelectedInfo info)
        {
            // 表示する画面の破堤点取得
            var bp = manager.GetEntity<BreakPointEntity>();

            // ディレクトリ内の破堤点リスト
            var files = bp.FloodDatas.Select(f => Path.GetFileName(f.FileName)).ToList();
            // Selecting the first item raises SelectedIndexChanged; while meshsDrawer is still
            // null, as on the first call, that draw returns early and the real draw happens at the
            // end of Init.
            this.SetTargetFiles(files);

            // Resetting the radio buttons can raise their CheckedChanged handlers before the
            // drawers below are rebuilt; those handlers return early while the drawers are null.
            this.InitPanel();

            // 描画領域サイズ
            var canvasSize = this.GetCanvasSize();

            // 破堤点メッシュ
            this.meshsDrawer = new MeshsDrawer(
                bp.LeftLowerCoordinate,
                bp.RightUpperCoordinate,
                canvasSize,
                this.GetLegends(),
                null,
                MeshsDrawer.ValueType.FloodDepth,
                bp.BreakpointCoordinate);

            // 最大包絡メッシュ
            this.PrepareMaxAll();

            // 最大包絡コンター
            this.PrepareContour(canvasSize);

            // Checking a radio button raises rdoMaxAllMesh_CheckedChanged only when its state
            // changes, so the draw is also called directly to cover a button that was already
            // checked; the image may be drawn twice.
            if (manager.SelectedDataType == DataType.CsvMaxAll)
            {
                this.rdoMaxAllMesh.Checked = true;
                this.DrawMaxAll();
            }
            else
            {
                this.rdoBreakpointMesh.Checked = true;
                this.SelectedTargetFile(inf);
            }
        }

        /// <summary>
        /// 各パネル初期化処理
        /// </summary>
        private void InitPanel()
        {
            // デフォルト
            this.rdoScaleLocal.Checked = true;

            // Depth matches the FloodDepth value type the mesh drawer is created with below.
            this.rdoViewTypeDepth.Checked = true;

            // 選択ボタン制御
            if (manager.SelectedDataType == DataType.CsvMaxAll)
            {
                // With max-all data selected, the breakpoint mode button is hidden and Init starts
                // in max-all mesh mode.
                this.rdoBreakpointMesh.Visible = false;
            }
            else
            {
                this.rdoBreakpointMesh.Visible = true;
            }

            // Builds the legend panel for depth, since depth was just checked.
            this.SetLegends(this.rdoViewTypeDepth.Text);
        }

        /// <summary>
        /// 最大包絡データの描画準備
        /// </summary>
        private void PrepareMaxAll()
        {
            // DrawMaxAll takes the first flood data entry, so the button is disabled when the
            // entity is null or has no data.
            var bp = manager.GetMaxAllEntity<BreakPointEntity>();
            if (bp == null || !bp.FloodDatas.Any())
            {
                // データが存在しないため画面操作を無効にする
                this.rdoMaxAllMesh.Enabled = false;
                return;
            }

            this.rdoMaxAllMesh.Enabled = true;
        }

        /// <summary>
        /// コンターの描画準備
        /// </summary>
        /// <param name="canvasSize">キャンバスサイズ</param>
        private void PrepareContour(Size canvasSize)
        {
            var contourFile = this.manager.GetContourFilePath();

            // Contour mode is offered only when the contour file exists.
            if (!File.Exists(contourFile))
            {
                this.rdoMaxAllContour.Enabled = false;
                return;
            }

            this.rdoMaxAllContour.Enabled = true;

            // ファイル読み込み
            var groups = CsvContourFile.Load(contourFile);
            if (groups != null)
            {
                // The contour drawer covers the whole metadata area and always uses flood-depth
                // legends. When Load returns null, the field keeps its previous value.
                this.contourDrawer = new ContourDrawer(
                    this.manager.Meta.LeftLowerCoordinate,
                    this.manager.Meta.RightUpperCoordinate,
                    this.GetCanvasSize(),
                    SinsuiToolConfig.Instance.Legends[LegendType.FloodDepth],
                    groups);
            }
        }

        #endregion Initialize

        #region Drawing

        /// <summary>
        /// 破堤点モードの描画処理
        /// </summary>
        /// <param name="info">選択情報</param>
        /// <param name="file">選択対象</param>
        private void DrawView(SelectedInfo info, string file)
        {
            // Does nothing until Init has created the mesh drawer.
            if (this.meshsDrawer == null)
            {
                return;
            }

            // Setting the mode first lets the radio changes made by SetControlPanel see BpMesh in
            // currentView.
            this.SetViewMode(ViewMode.BpMesh);

            this.ShowCanvasCoordinate();

            // The file name must match exactly one flood data entry by its file-name part; Single
            // throws otherwise and the calling handler reports it.
            var bp = manager.GetEntity<BreakPointEntity>();

            // 破堤点座標
            this.SetBreakPointInfo(bp.BreakpointCoordinate, bp.SymbolMarkNo);

            // 表示対象データ取得
            var target = bp.FloodDatas.Single(f => Path.GetFileName(f.FileName) == file);

            this.SetFileInfo(target.Name, target.LayerName);

            // The shared mesh drawer swaps in this file's meshes with the current legends, so the
            // chosen value type and scale carry over.
            this.pictureMap.Image = this.meshsDrawer.ChangeDatas(target.Meshs, bp.SymbolMarkNo, this.GetLegends());
        }

        /// <summary>
        /// 最大モードの描画処理
        /// </summary>
        private void DrawMaxAll()
        {
            // SetControlPanel forces the global scale here. When that changes the selection, its
            // handler rescales the mesh drawer to the metadata bounds before the max-all meshes
            // are loaded.
            this.SetViewMode(ViewMode.MaxAllMesh);

            this.ShowCanvasCoordinate();

            var bp = manager.GetMaxAllEntity<BreakPointEntity>();

            this.SetBreakPointInfo(bp.BreakpointCoordinate, bp.SymbolMarkNo);

            // First throws on an empty list; PrepareMaxAll disables the button in that case.
            var target = bp.FloodDatas.First();

            this.SetFileInfo(target.Name, target.LayerName);

            this.SetDisplayDataName(this.rdoMaxAllMesh.Text);

            // Max-all meshes reuse the breakpoint-mode drawer rather than a separate one.
            this.pictureMap.Image = this.meshsDrawer.ChangeDatas(target.Meshs, bp.SymbolMarkNo, this.GetLegends());
        }

        /// <summary>
        /// コンター描画処理
        /// </summary>
        private void DrawContour()
        {
            // Contour mode forces depth and global scale through SetControlPanel. The depth change
            // only rebuilds the legend, because ChangeDrawData redraws only in mesh modes.
            this.SetViewMode(ViewMode.Contour);

            this.ShowCanvasCoordinate();

            // No breakpoint, symbol, title or layer applies to the contour, so these fields are
            // blanked.
            this.SetBreakPointInfo(null, SymbolMark.None);

            this.SetFileInfo(string.Empty, string.Empty);

            this.SetDisplayDataName(this.rdoMaxAllContour.Text);

            // contourDrawer is set only in PrepareContour when the file loads; a null drawer here
            // throws and the calling handler reports it.
            this.pictureMap.Image = this.contourDrawer.GetImage();
        }

        #endregion Drawing

        #region ChangeDrawData

        /// <summary>
        /// 表示データを切り替える
        /// </summary>
        private void ChangeDrawData()
        {
            // Returns before anything, the legend included, until the mesh drawer exists.
            if (this.meshsDrawer == null)
            {
                return;
            }

            // データの種類(浸水深・流速)
            var legendName = this.rdoViewTypeDepth.Checked ? this.rdoViewTypeDepth.Text : this.rdoViewTypeSpeed.Text;

            // 凡例
            this.SetLegends(legendName);

            // Only mesh modes redraw here; contour mode is held to depth by SetControlPanel.
            if (this.IsMeshMode(this.currentView))
            {
                var type = this.rdoViewTypeDepth.Checked ? MeshsDrawer.ValueType.FloodDepth : MeshsDrawer.ValueType.FlowSpeed;
                // The cast holds because meshsDrawer is only ever assigned a MeshsDrawer.
                this.pictureMap.Image = ((MeshsDrawer)this.meshsDrawer).ChangeType(type, this.GetLegends());
            }
        }

        /// <summary>
        /// 描画範囲を変更する
        /// </summary>
        private void ChangeScale()
        {
            // The coordinate labels update even when no drawer exists yet.
            this.ShowCanvasCoordinate();

            CoordinateEntity leftLower, rightUpper;

            // Global scale uses the metadata area. Local scale uses the breakpoint entity's area,
            // also in max-all mode.
            this.GetCanvasCoordinate(this.manager.Meta, this.manager.GetEntity<BreakPointEntity>(), out leftLower, out rightUpper);

            // Only the drawer of the current mode is rescaled; the other keeps its bounds.
            if (this.IsMeshMode(this.currentView))
            {
                if (this.meshsDrawer == null)
                {
                    return;
                }

                this.pictureMap.Image = this.meshsDrawer.ChangeScale(leftLower, rightUpper);
            }
            else if (this.currentView == ViewMode.Contour)
            {
                if (this.contourDrawer == null)
                {
                    return;
                }

                this.pictureMap.Image = this.contourDrawer.ChangeScale(leftLower, rightUpper);
            }
        }

        /// <summary>
        /// 描画画像サイズを変更する
        /// </summary>
        private void ChangeSize()
        {
            // Both drawers are resized so the hidden one already fits the canvas when its mode is
            // shown; only the current mode's image is then regenerated.
            this.SetCanvasSize(this.GetCanvasSize());

            if (this.IsMeshMode(this.currentView))
            {
                if (this.meshsDrawer == null)
                {
                    return;
                }

                this.pictureMap.Image = this.meshsDrawer.GetImage();
            }
            else if (this.currentView == ViewMode.Contour)
            {
                if (this.contourDrawer == null)
                {
                    return;
                }

                this.pictureMap.Image = this.contourDrawer.GetImage();
            }
        }

        /// <summary>
        /// 表示データのサイズを変更する
        /// </summary>
        /// <param name="size">描画キャンバスサイズ</param>
        private void SetCanvasSize(Size size)
        {
            if (this.meshsDrawer != null)
            {
                this.meshsDrawer.ResizeImage(size);
            }

            if (this.contourDrawer != null)
            {
                this.contourDrawer.ResizeImage(size);
            }
        }

        /// <summary>
        /// 表示しているデータファイル名を表す文字列を表示する。
        /// </summary>
        /// <param name="name">表示するファイル名</param>
        private void SetDisplayDataName(string name)
        {
            this.txtFileLabel.Text = string.Format("{0}", name);
        }

        #endregion ChangeDrawData

        #region Utility

        /// <summary>
        /// 描画キャンバスサイズを返す
        /// </summary>
        /// <returns>描画キャンバスサイズ</returns>
        private Size GetCanvasSize()
        {
            // The picture box fills pnlCanvas, so its size is the drawing area in pixels.
            return new Size(this.pictureMap.Size.Width, this.pictureMap.Height);
        }

        /// <summary>
        /// 表示しているデータ範囲の座標を表示する
        /// </summary>
        private void ShowCanvasCoordinate()
        {
            CoordinateEntity leftLower, rightUpper;

            this.GetCanvasCoordinate(this.manager.Meta, this.manager.GetEntity<BreakPointEntity>(), out leftLower, out rightUpper);

            // Eight decimals, e.g. a longitude of 139.5 is shown as 139.50000000.
            this.lblLonRange.Text = string.Format("経度:{0:0.00000000} - {1:0.00000000}", leftLower.Lon, rightUpper.Lon);

            this.lblLatRange.Text = string.Format("緯度:{0:0.00000000} - {1:0.00000000}", leftLower.Lat, rightUpper.Lat);
        }

        /// <summary>
        /// 描画領域を返す
        /// </summary>
        /// <param name="meta">メタ情報</param>
        /// <param name="bp">破堤情報</param>
        /// <param name="leftLower">左下座標</param>
        /// <param name="rightUpper">右上座標</param>
        private void GetCanvasCoordinate(
            MetadataEntity meta,
            BreakPointEntity bp,
            out CoordinateEntity leftLower,
            out CoordinateEntity rightUpper)
        {
            // Reads the scale radio directly, so callers must set it before asking for bounds.
            if (this.rdoScaleGlobal.Checked)
            {
                leftLower = meta.LeftLowerCoordinate;
                rightUpper = meta.RightUpperCoordinate;
            }
            else
            {
                leftLower = bp.LeftLowerCoordinate;
                rightUpper = bp.RightUpperCoordinate;
            }
        }

        /// <summary>
        /// 描画モードによってコントロールの表示状態を設定する
        /// </summary>
        /// <param name="mode">表示モード</param>
        private void SetControlPanel(ViewMode mode)
        {
            // targets and each status array are matched by index: scale, value type, file list,
            // info, legend.
            var targets = new[] { this.grpScale, this.grpViewType, this.grpTargetFiles, this.grpInfo, this.grpLegend };

            bool[] status;
            switch (mode)
            {
                case ViewMode.BpMesh:
                    status = new[] { true, true, true, true, true };
                    break;

                case ViewMode.MaxAllMesh:
                    // Max-all mesh leaves only the value type and the legend enabled, and pins the
                    // scale to the whole area.
                    status = new[] { false, true, false, false, true };

                    this.rdoScaleGlobal.Checked = true;
                    break;

                // Any other mode, which is Contour, leaves only the legend enabled and pins depth
                // and global scale. These Checked changes can raise their own handlers.
                default:
                    status = new[] { false, false, false, false, true };

                    this.rdoViewTypeDepth.Checked = true;
                    this.rdoScaleGlobal.Checked = true;
                    break;
            }

            for (int i = 0; i < targets.Length; i++)
            {
                targets[i].Enabled = status[i];
            }
        }

        /// <summary>
        /// 各種情報を設定する
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="layer">レイヤー名</param>
        private void SetFileInfo(string title, string layer)
        {
            this.txtTitle.Text = title;
            this.txtLayerName.Text = layer;
        }

        /// <summary>
        /// 破堤点情報、シンボルマーク番号を設定する
        /// </summary>
        /// <param name="coord">破堤点情報</param>
        /// <param name="symbol">シンボルマーク</param>
        private void SetBreakPointInfo(CoordinateEntity coord, SymbolMark symbol)
        {
            if (coord == null)
            {
                this.txtDikeBreakPosLon.Text = string.Empty;
                this.txtDikeBreakPosLat.Text = string.Empty;
            }
            else
            {
                // One decimal place: 35.68 becomes 35.7.
                this.txtDikeBreakPosLon.Text = coord.Lon.ToString("0.0");
                this.txtDikeBreakPosLat.Text = coord.Lat.ToString("0.0");
            }

            // The symbol is shown as its numeric enum value, or blank for None.
            this.txtSymbolNo.Text = symbol == SymbolMark.None ? string.Empty : ((int)symbol).ToString();
        }

        /// <summary>
        /// 表示モードを制御する
        /// </summary>
        /// <param name="mode">表示モード</param>
        private void SetViewMode(ViewMode mode)
        {
            // currentView must be stored before SetControlPanel runs, because the radio changes it
            // makes raise handlers that branch on it.
            this.currentView = mode;

            this.SetControlPanel(mode);
        }

        #endregion Utility

        #region 対象ファイル一覧

        /// <summary>
        /// リストボックスの対象データ情報を設定する
        /// </summary>
        /// <param name="files">対象データ</param>
        private void SetTargetFiles(List<string> files)
        {
            // GetFileName leaves names that Init already stripped unchanged.
            this.listTargetFiles.Items.AddRange(files.Select(f => Path.GetFileName(f)).ToArray());

            // Selecting index 0 raises SelectedIndexChanged and so draws that file; an empty list
            // leaves nothing selected.
            if (this.listTargetFiles.Items.Count > 0)
            {
                this.listTargetFiles.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 対象データを選択したときの描画制御
        /// </summary>
        /// <param name="info"><see cref="SelectedInfo"/>選択状態情報</param>
        private void SelectedTargetFile(SelectedInfo info)
        {
            // 選択した破堤データ取得
            var file = this.GetSelectedFile();

            // With no selection nothing is drawn and the labels keep their text.
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            this.DrawView(info, file);

            // The label is set here because DrawView does not set it.
            this.SetDisplayDataName(Path.GetFileName(file));
        }

        /// <summary>
        /// 選択したファイル情報取得
        /// </summary>
        /// <returns>対象情報</returns>
        private string GetSelectedFile()
        {
            // An empty string stands for no selection.
            if (this.listTargetFiles.SelectedItem == null)
            {
                return string.Empty;
            }

            return this.listTargetFiles.SelectedItem.ToString();
        }

        #endregion 対象ファイル一覧

        #region 凡例制御

        /// <summary>
        /// 描画データ種類によって適切な凡例情報を返す
        /// </summary>
        /// <returns>凡例情報</returns>
        private List<Legend> GetLegends()
        {
            // These full lists go to the drawers; the legend panel uses GetLegendsWithoutEnds
            // instead.
            if (this.rdoViewTypeDepth.Checked)
            {
                return SinsuiToolConfig.Instance.Legends[LegendType.FloodDepth];
            }

            if (this.rdoViewTypeSpeed.Checked)
            {
                return SinsuiToolConfig.Instance.Legends[LegendType.FlowSpeed];
            }

            // An empty list is returned when neither value type is checked.
            return new List<Legend>();
        }

        /// <summary>
        /// 指定した凡例種類で凡例の設定をする
        /// </summary>
        /// <param name="legendName">凡例種類</param>
        private void SetLegends(string legendName)
        {
            this.grpLegend.Text = string.Format("凡例 ： {0}", legendName);

            var legends = new List<Legend>();
            if (this.rdoViewTypeDepth.Checked)
            {
                legends = SinsuiToolConfig.Instance.GetLegendsWithoutEnds(LegendType.FloodDepth);
            }
            else if (this.rdoViewTypeSpeed.Checked)
            {
                legends = SinsuiToolConfig.Instance.GetLegendsWithoutEnds(LegendType.FlowSpeed);
            }

            this.SetLegends(legends);
        }

        /// <summary>
        /// 凡例パネルに色を配置する
        /// </summary>
        /// <param name="legends">凡例情報</param>
        private void SetLegends(List<Legend> legends)
        {
            // Earlier rows are removed, so repeated calls rebuild the panel instead of stacking
            // rows.
            this.grpLegend.Controls.Clear();

            TextBox lastTextBox = null;
            // Row i places a colour box and a text box at Top = 20 + 24 * i; with three legends
            // the rows sit at 20, 44 and 68.
            for (int i = 0; i < legends.Count(); i++)
            {
                // 色を表示するパネル作成
                var pb = new PictureBox
                {
                    Name = string.Format("pbLegend{0}", i),
                    Width = 82,
                    Height = 19,
                    Left = 10,
                    Top = 20 + (24 * i),
                    BackColor = legends[i].LegendColor
                };
                this.grpLegend.Controls.Add(pb);

                // 対応する値を表示するテキストボックス
                var txt = string.Empty;
                // A row shows the range from its value to the next value, and the last row shows
                // its value and above. Values 0.5, 1.0 and 2.0 give 0.5 - 1.0, 1.0 - 2.0 and 2.0
                // 以上.
                if (i < legends.Count() - 1)
                {
                    txt = string.Format("{0:0.0} - {1:0.0}", legends[i].Value, legends[i + 1].Value);
                }
                else
                {
                    txt = string.Format("{0:0.0} 以上", legends[i].Value);
                }

                var txtb = new TextBox
                {
                    Name = string.Format("txtLegend{0}", i),
                    Width = 90,
                    Height = 19,
                    Left = 98,
                    Top = 20 + (24 * i),
                    Text = txt,
                    ReadOnly = true,
                    TabStop = false
                };
                this.grpLegend.Controls.Add(txtb);

                lastTextBox = txtb;
            }

            // Needs at least one legend, since lastTextBox is otherwise null. For three rows: 68 +
            // 19 + 20 + 10 = 117.
            this.pnlLegend.Height = lastTextBox.Top + lastTextBox.Height + 20 + 10;
        }

        #endregion 凡例制御

        #region Event

        /// <summary>
        /// 最大包絡メッシュ
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void btnMaxMesh_Click(object sender, EventArgs e)
        {
            // Errors are logged and shown so they do not escape the UI event; each handler below
            // uses the same pattern.
            try
            {
                this.DrawMaxAll();
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "draw maxall mesh error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// 最大包絡コンター
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void btnMaxContour_Click(object sender, EventArgs e)
        {
            try
            {
                this.DrawContour();
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "draw maxall contour error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// 全体領域 or ローカル領域の選択
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void rdoScale_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Both scale radios are wired here, so one switch can run this for both buttons;
                // each run reads the current Checked state.
                this.ChangeScale();
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "draw change scale error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// 流速 or 浸水深 の選択
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void rdoViewType_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Wired to both value-type radios; ChangeDrawData reads the current Checked state
                // rather than the sender.
                this.ChangeDrawData();
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "draw change datatype error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// 対象ファイルの選択
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void listTargetFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // 選択された対象データを描画する
                this.SelectedTargetFile(this.inf);
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "draw fileselect error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// マップ表示画面のサイズ変更処理
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void ucViewer_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// マップ表示パネルのサイズ変更
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void pnlCanvas_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // pnlCanvas routes both SizeChanged and Resize here, so one resize can regenerate
                // the image more than once. Layout is suspended while it runs and resumed in
                // finally, even on error.
                this.SuspendLayout();

                this.ChangeSize();
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "draw change size error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// 表示変更
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void rdoMaxAllMesh_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Shared by the three mode buttons. The mode is chosen from which button is
                // checked, not from the sender; when neither max-all button is checked, the
                // selected file is drawn in breakpoint mode.
                if (this.rdoMaxAllMesh.Checked)
                {
                    this.DrawMaxAll();
                }
                else if (this.rdoMaxAllContour.Checked)
                {
                    this.DrawContour();
                }
                else
                {
                    // 対象に指定された破堤点メッシュの描画
                    this.SelectedTargetFile(this.inf);
                }
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "draw mode change error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// 背景色変更
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void btnBackColor_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.colorDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Only the picture box background changes; the drawn image is not regenerated.
                    this.pictureMap.BackColor = this.colorDialog1.Color;
                }
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "change back color error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        #endregion Event

        private void Clear()
        {
            // Only the list is cleared. Drawers, currentView and the info fields are left for Init
            // and the draw methods to overwrite.
            this.listTargetFiles.Items.Clear();
        }

        private bool IsMeshMode(ViewMode mode)
        {
            // Both mesh modes share meshsDrawer, so both count as mesh mode; Contour does not.
            if (mode == ViewMode.BpMesh)
            {
                return true;
            }

            if (mode == ViewMode.MaxAllMesh)
            {
                return true;
            }

            return false;
        }
    }
}
