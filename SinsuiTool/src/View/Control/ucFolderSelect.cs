/*
 * A folder picker that shows a folder tree, checks whether the chosen folder holds a supported
 * file and folder layout for the chosen file type, and reports the outcome through the
 * FolderSelected event. Picking a tree node, ticking or unticking automatic detection, and
 * changing the combo box all lead to FolderSelect for the last picked folder. FolderSelect asks
 * DataManagerFactory for a manager, validates the folder structure, shows the result and raises a
 * Select notification. The manager and data type found there are kept in fields and passed on in a
 * Decided notification when the decide button is clicked. Terminate detaches the tree handler
 * attached in CreateFolderTree.
 */
using ExtendTreeView.Folder;
using LoggerLib;
using SinsuiTool.Common;
using SinsuiTool.Event;
using SinsuiTool.Properties;
using SinsuiTool.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


namespace SinsuiTool.View.Control
{
    public partial class ucFolderSelect : ucMainPanelBase
    {
        #region フィールド

        /// <summary>
        /// Listeners receive a Select notification for each non-empty folder that is evaluated, and
        /// a Decided notification carrying the manager when the decide button is clicked.
        /// </summary>
        public delegate void FolderSelectedHandler(object sender, FolderSelectArgs e);
        public event FolderSelectedHandler FolderSelected;

        /// <summary>
        /// Path of the last node picked in the tree; it starts empty, so check box or combo changes
        /// made before any node is picked return from FolderSelect at once.
        /// </summary>
        private string selectedFolder = string.Empty;
        private FolderTreeView tree;
        /// <summary>
        /// Reset to None at the start of each evaluation and set from the manager only when
        /// validation does not report Corrupt.
        /// </summary>
        private DataType selectedDataType;
        /// <summary>
        /// Result of the latest factory call; it is null for an unsupported layout and is passed
        /// unchanged in the Decided notification.
        /// </summary>
        private BuisinessLogic.DataManager manager;

        // 頻繁に用いる値を定義しておく
        readonly KeyValuePair<FileType, string>[] FileTypes = new KeyValuePair<FileType, string>[]{
             new KeyValuePair<FileType, string>(FileType.CSV, FileType.CSV.ToString())
            ,new KeyValuePair<FileType, string>(FileType.NetCDF, FileType.NetCDF.ToString())
        };
        #endregion

        #region 公開メソッド
        public ucFolderSelect()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it adds the tree to pnlFolderTree and binds
            // cbTargetFileType, and both are created there.
            Init();
        }

        public void Redraw(string path)
        {
            this.tree.Init();
            this.tree.SelectNode(path);
        }
        /// <summary>
        /// The null check covers the case where Init failed before the tree was assigned.
        /// </summary>
        public void Terminate()
        {
            if (this.tree != null)
            {
                this.tree.NodeSelected -= new FolderTreeView.FolderTreeViewHandler(FolderTreeView_NodeSelected);
            }
        }

        #endregion

        #region privateメソッド
        private void Init()
        {
            // Errors are logged and shown instead of escaping the constructor; if CreateFolderTree
            // throws, InitTargetFileType is skipped.
            try
            {
                CreateFolderTree();
                InitTargetFileType();
            }
            catch (Exception ex)
            {
                LogWriter.Log.Write(LogLevel.Error, Util.GetCurrentMethodFullName(), ex);
                ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// フォルダツリーの作成
        /// </summary>
        private void CreateFolderTree()
        {
            this.tree = new FolderTreeView();
            this.tree.TabIndex = 0;
            this.tree.TabStop = true;
            // 変更できないようにDock固定
            this.tree.Dock = DockStyle.Fill;
            // イベント定義
            tree.NodeSelected += new FolderTreeView.FolderTreeViewHandler(FolderTreeView_NodeSelected);
            this.pnlFolderTree.Controls.Add(this.tree);
            // Gives the tree the initial keyboard focus.
            this.tree.Select();
        }

        /// <summary>
        /// 対象となるファイル種別の初期設定
        /// </summary>
        private void InitTargetFileType()
        {
            // Binding the key/value pairs shows the names in the list, while SelectedValue holds
            // the FileType.
            this.cbTargetFileType.DataSource = FileTypes;
            this.cbTargetFileType.DisplayMember = "Value";
            this.cbTargetFileType.ValueMember = "Key";
            this.cbTargetFileType.SelectedIndex = 0;
            // Ticking the box fires CheckedChanged, which disables the combo box; the FolderSelect
            // call made there does nothing, because selectedFolder is still empty.
            this.chkAutoSelectTargetTypeFile.Checked = true;
        }

        private void FolderSelect(string selectedPath)
        {
            LogWriter.Log.Write(LogLevel.Debug, string.Format("{0} FolderSelect[{1}]", "START", selectedPath));
            // An empty path keeps the previous display, manager and data type, and raises no
            // event.
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }
            // DataType初期化
            selectedDataType = DataType.None;
            // Clears the old list, so a failed check shows no files.
            txtFileList.Text = string.Empty;

            // 対応しているファイル/フォルダ構成かどうか確認
            manager = BuisinessLogic.DataManagerFactory.Factory(selectedPath, this.GetSelectedTargetFileType());
            if (manager == null)
            {
                ShowResult("対応していないファイル／フォルダ構成です。", false, null);
            }
            else
            {
                // 対応しているファイル/フォルダ構成なら必要なファイルが揃っているかチェック
                var validateResult = manager.ValidateFolderStructure();
                // Only Corrupt counts as failure; any other result code is treated as a supported
                // layout.
                if (validateResult.Result == BuisinessLogic.Result.FolderStructureResult.ResultCode.Corrupt)
                {
                    ShowResult("対応していないファイル／フォルダ構成です。" + Environment.NewLine + validateResult.ErrorMessage, false, null);
                }
                else
                {
                    // デバッグ
                    LogWriter.Log.Write(LogLevel.Debug, string.Format("{0} FolderSelect [file={1}, TargetFileType={2}, manager={3}]"
                        , "SELECT", selectedPath, manager.TargetFileType.ToString(), manager.ToString()));

                    // 自動検出したファイル形式ならそのファイル形式をコンボボックスに反映
                    cbTargetFileType.SelectedValue = manager.TargetFileType;

                    // 現在選択しているデータ種別を保持
                    selectedDataType = manager.SelectedDataType;

                    // 画面に検出結果を反映
                    ShowResult("対応しているファイル／フォルダ構成です。", true, validateResult.Files);
                }
            }

            // 処理を呼んでいるViewに通知
            var arg = new FolderSelectArgs()
            {
                Type = FolderSelectType.Select,
                SelectedFolder = selectedPath,
            };
            // Raised whatever the check outcome, so listeners see every evaluated folder, not only
            // the valid ones.
            this.FolderSelected(this, arg);

            LogWriter.Log.Write(LogLevel.Debug, string.Format("{0} FolderSelect[{1}]", "END", selectedPath));
        }


        /// <summary>
        /// 選択されているファイル形式を返却します。
        /// </summary>
        /// <returns></returns>
        private FileType GetSelectedTargetFileType()
        {
            // Auto is returned whenever the box is ticked, whatever the combo box shows.
            if (chkAutoSelectTargetTypeFile.Checked)
            {
                return FileType.Auto;
            }
            else
            {
                // SelectedItem is one of the bound FileTypes pairs; any key other than CSV maps to
                // NetCDF.
                if (((KeyValuePair<FileType, string>)cbTargetFileType.SelectedItem).Key == FileType.CSV)
                {
                    return FileType.CSV;
                }
                else
                {
                    return FileType.NetCDF;
                }
            }
        }

        /// <summary>
        /// For example, a supported folder holding a.csv and b.csv gets a light blue message, the
        /// two names on separate lines and an enabled button; a failure gets a Thistle message, an
        /// empty list and a disabled button.
        /// </summary>
        private void ShowResult(string msg, bool isOk, List<string> fileList)
        {
            txtMessage.Text = msg;
            txtMessage.BackColor = isOk ? Color.LightBlue : Color.Thistle;

            txtFileList.Text = fileList == null
                ? string.Empty
                : string.Join("\r\n", fileList);
            btnDecideFolder.Enabled = isOk;
        }

        #endregion

        #region イベント

        /// <summary>
        /// フォルダを決定する
        /// </summary>
        private void btnDecideFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // The folder is read from the tree's current node, or is empty if no node is
                // selected; the manager and data type come from the last FolderSelect.
                var arg = new FolderSelectArgs()
                {
                    Manager = manager,
                    Type = FolderSelectType.Decided,
                    SelectedDataType = selectedDataType,
                    SelectedFolder = this.tree.SelectedNode == null
                        ? string.Empty
                        : this.tree.SelectedNode.FullFolderPath,
                };

                this.FolderSelected(this, arg);
            }
            catch (Exception ex)
            {
                LogWriter.Log.Write(LogLevel.Error, Util.GetCurrentMethodFullName(), ex);
                ShowErrorMessage("エラーが発生しました。", ex);
            }
        }



        private void chkAutoSelectTargetTypeFile_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The combo box can be used only in manual mode; the current folder is then
                // checked again under the new mode.
                this.cbTargetFileType.Enabled = !chkAutoSelectTargetTypeFile.Checked;
                this.FolderSelect(selectedFolder);
            }
            catch (Exception ex)
            {
                LogWriter.Log.Write(LogLevel.Error, Util.GetCurrentMethodFullName(), ex);
                ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        private void cbTargetFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Also fires when FolderSelect sets SelectedValue to the detected type and this
                // changes the index; the folder is then checked once more with the same mode.
                this.FolderSelect(selectedFolder);
            }
            catch (Exception ex)
            {
                LogWriter.Log.Write(LogLevel.Error, Util.GetCurrentMethodFullName(), ex);
                ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        private void FolderTreeView_NodeSelected(object sender, FolderTreeViewArgs e)
        {
            try
            {
                // Stored before the check, so that later check box or combo changes re-check this
                // folder.
                selectedFolder = e.SelectedNode.FullFolderPath;
                this.FolderSelect(e.SelectedNode.FullFolderPath);
            }
            catch (Exception ex)
            {
                LogWriter.Log.Write(LogLevel.Error, Util.GetCurrentMethodFullName(), ex);
                ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        #endregion

    }
}
