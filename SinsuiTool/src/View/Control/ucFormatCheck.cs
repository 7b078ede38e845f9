/*
 * Runs DataManager.CheckFormat and lists each finding in a ListView followed by a summary row. The
 * user can open a listed CSV file in a RichTextBox, jump to the reported line and save it back.
 * Check clears the list and editor, fills the report and returns whether every result had a zero
 * Result. Double-click or Enter on a row calls ShowEditor, which reads the file with EditorEnc and
 * selects the line stored in that row. The save button writes the editor lines back in the same
 * encoding, and hiding the control clears both panes.
 */
using SinsuiTool.Common;
using SinsuiTool.BuisinessLogic.Result;
using LoggerLib;
using SinsuiTool.Utility;
using static SinsuiTool.Utility.LogWriter;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SinsuiTool.BuisinessLogic;

namespace SinsuiTool.View.Control
{
    /// <summary>
    /// フォーマットチェック コントロール
    /// </summary>
    public partial class ucFormatCheck : ucMainPanelBase
    {
        /// <summary>
        /// エディタ用文字エンコード
        /// </summary>
        private static readonly Encoding EditorEnc = Encoding.GetEncoding(932);

        /// <summary>
        /// フォルダ選択情報
        /// </summary>
        private SelectedInfo selInf;

        /// <summary>
        /// レポートのカラム位置
        /// </summary>
        private class ColNo
        {
            /// <summary>ファイルパス</summary>
            public const int FilePath = 2;
            /// <summary>行</summary>
            public const int LineNo = 3;
        }

        /// <summary>
        /// フォーマットチェック コントロールの初期化
        /// </summary>
        public ucFormatCheck()
            : base()
        {
            // Init must follow InitializeComponent, because it adds column headers to lstReport,
            // which InitializeComponent creates.
            this.InitializeComponent();

            this.Init();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Init()
        {
            // レポートヘッダ設定
            this.SetReportHeader();
        }

        /// <summary>
        /// フォーマットチェック（非同期処理）
        /// </summary>
        /// <param name="arg">データマネージャ</param>
        /// <returns>true:問題なし</returns>
        public bool CheckAsync(object arg)
        {
            // as yields null for any argument that is not a DataManager; the bool comes straight
            // from Check.
            var manager = arg as DataManager;

            return this.Check(manager);
        }

        /// <summary>
        /// フォーマットチェック
        /// </summary>
        /// <param name="manager">データマネージャ</param>
        /// <returns>true:問題なし</returns>
        public bool Check(DataManager manager)
        {
            // This empty list is replaced by CheckFormat's result; the method returns true when no
            // result has a non-zero Result, including when there are none.
            var results = new List<FormatCheckResult>();
            
            // フォルダ選択情報
            this.selInf = manager.SelInfo;

            // 実行結果クリア
            this.Clear();

            // チェック対象のフォーマットの場合、フォーマットチェックを実行
            results = manager.CheckFormat();

            // 実行結果を表示
            this.ShowResult(results);

            // 処理結果
            return !results.Any(r => r.Result != 0);
        }

        /// <summary>
        /// レポートのヘッダを設定
        /// </summary>
        private void SetReportHeader()
        {
            // Column order fixes the SubItems indexes in ColNo: the file path is index 2 and the
            // line number index 3, so reordering these headers means changing ColNo too.
            var columns = new ColumnHeader[]{
                new ColumnHeader(){ Text = "結果", Width = 38 },
                new ColumnHeader(){ Text = "結果詳細", Width = 350 },
                new ColumnHeader(){ Text = "ファイル", Width = 280 },
                new ColumnHeader(){ Text = "行", Width = 50 },
                new ColumnHeader(){ Text = "列", Width = 35 },
            };

            this.lstReport.Columns.AddRange(columns);
        }

        /// <summary>
        /// クリア
        /// </summary>
        private void Clear()
        {
            // ClearList and SetText marshal to the UI thread when Check is called from another
            // thread.
            this.ClearList(this.lstReport);
            this.ClearEditor();
        }

        /// <summary>
        /// エディタクリア
        /// </summary>
        private void ClearEditor()
        {
            this.SetText(this.txtEditorPath, string.Empty);
            this.SetText(this.txtEditor, string.Empty);
            // Disabling the group also disables btnSave and the path box inside it, so saving is
            // possible only after ShowEditor has called EnableEditor.
            this.grpEditor.Enabled = false;
        }

        /// <summary>
        /// エディタ使用可能
        /// </summary>
        private void EnableEditor()
        {
            this.grpEditor.Enabled = true;
            this.txtEditor.Select();
        }

        #region 表示

        /// <summary>
        /// 処理結果を表示
        /// </summary>
        /// <param name="result">実行結果</param>
        private void ShowResult(List<FormatCheckResult> result)
        {
            if (result == null)
            {
                return;
            }

            // Each result becomes one row; the summary row is appended after them and is the item
            // scrolled into view.
            var items = result.Select(r => this.CreateReportItem(r)).ToList();

            // エラー / 警告を数える
            var errCount = result.Count(r => r.Result != 0);

            // For 10 results of which 3 have a non-zero Result, the summary reads OK: 7 件、NG: 3 件
            // and is coloured red.
            var normalCount = result.Count() - errCount;

            // サマリレコードを追加
            var sumItem = new ListViewItem(new string[]{
                    string.Empty,
                    string.Format("\r\n========== フォーマットチェック (OK: {0} 件、NG: {1} 件) ==========", normalCount, errCount),
                    string.Empty,
                    string.Empty,
                    string.Empty
                });

            if (errCount > 0)
            {
                this.SetErrorRow(sumItem);
            }

            items.Add(sumItem);

            this.AddItems(this.lstReport, items.ToArray());

            // スクロールする
            this.EnsureVisible(this.lstReport, sumItem);
        }

        /// <summary>
        /// 処理結果
        /// </summary>
        /// <param name="result">結果</param>
        private ListViewItem CreateReportItem(FormatCheckResult result)
        {
            // LineNo and ColNo are zero-based: a negative value leaves the cell empty, otherwise
            // the cell shows value + 1, so LineNo 4 is shown as 5.
            var item = new ListViewItem(new string[]{
                    result.Result.ToString(),
                    result.Message,
                    result.FilePath,
                    result.LineNo >= 0 ? (result.LineNo + 1).ToString() : string.Empty,
                    result.ColNo >= 0 ? (result.ColNo + 1).ToString() : string.Empty
                });

            if (result.Result != 0)
            {
                this.SetErrorRow(item);
            }

            return item;
        }

        #endregion

        /// <summary>
        /// エラー行に設定
        /// </summary>
        /// <param name="item">リストアイテム</param>
        private void SetErrorRow(ListViewItem item)
        {
            item.ForeColor = Color.Red;
        }

        /// <summary>
        /// エディタ表示
        /// </summary>
        private void ShowEditor()
        {
            if (this.lstReport.SelectedItems.Count != 1)
            {
                MessageBox.Show("1行選択してください。");
                return;
            }

            // The editor is cleared and disabled before the row is inspected, so choosing the
            // summary row or a non-CSV row leaves it empty and disabled.
            this.ClearEditor();

            var item = this.lstReport.SelectedItems[0];
            var filePath = item.SubItems[ColNo.FilePath].Text;

            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            // ToUpper makes the test case-insensitive, so both .csv and .Csv files are opened.
            if (Path.GetExtension(filePath).ToUpper() != ".CSV")
            {
                return;
            }

            // Enabling and showing the path before the existence check means a missing file gives
            // an empty editor that can still be saved to that path.
            this.EnableEditor();

            this.txtEditorPath.Text = filePath;

            if (!File.Exists(filePath))
            {
                return;
            }

            this.txtEditor.Text = File.ReadAllText(filePath, EditorEnc);

            // 該当行をスクロール
            int lineNo;
            // The cell holds the one-based number written by CreateReportItem, so "5" becomes
            // MoveToLine(4); an empty cell fails TryParse and the caret stays at the start.
            if (int.TryParse(item.SubItems[ColNo.LineNo].Text, out lineNo))
            {
                this.MoveToLine(lineNo - 1);
            }
        }

        /// <summary>
        /// エディタを指定行へスクロールする
        /// </summary>
        /// <param name="lineNo">行番号（0オリジン）</param>
        private void MoveToLine(int lineNo)
        {
            // Finds the start and length of line lineNo (0-based) without its '\n'. For "ab\ncd"
            // and lineNo 1: pos becomes 3 and length 2, so "cd" is selected.
            int line = 0;
            int pos = 0;
            int length = 0;
            // Works on the RichTextBox text and then calls its own Select and ScrollToCaret, since
            // the base SelectText and ScrollToCaret helpers accept only TextBox.
            foreach (var c in this.txtEditor.Text.ToCharArray())
            {
                // 選択スタート位置計算
                if (line > lineNo)
                {
                    // Stops once past the target line; if the text has fewer lines, every
                    // character goes to pos, leaving pos at the text length and length 0, so the
                    // caret lands at the end.
                    break;
                }

                if (line == lineNo && c != '\n')
                {
                    length++;
                }
                else if (line < lineNo)
                {
                    // Advances only for characters before the target line.
                    pos++;
                }

                if (c == '\n')
                {
                    line++;
                }
            }

            // 選択範囲設定
            this.txtEditor.Select(pos, length);
            
            // スクロール
            this.txtEditor.ScrollToCaret();
        }

        /// <summary>
        /// エディタの内容を保存
        /// </summary>
        private void SaveEditor()
        {
            // ファイルが書き込み禁止の場合、ファイルを閉じて欲しい旨を表すダイアログを表示
            if (this.HasLockedFile(new List<string>() { this.txtEditorPath.Text }))
            {
                return;
            }

            // A missing directory is created so WriteAllText can write a file opened from a path
            // that no longer exists.
            var dir = Path.GetDirectoryName(this.txtEditorPath.Text);

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // 改行コードをCR+LFに置き換え
            var result = String.Join("\r\n", this.txtEditor.Lines);

            // Uses the same code page as the read and replaces the whole file.
            File.WriteAllText(this.txtEditorPath.Text, result, EditorEnc);
        }

        #region イベント

        /// <summary>
        /// 表示状態が変更された時に発生します。
        /// </summary>
        private void ucFormatCheck_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // 非表示になる時はクリアする
                if (!this.Visible)
                {
                    // Clearing on hide means the report and editor are empty whenever the panel is
                    // shown again.
                    this.Clear();
                }
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "formatcheck visible change error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// ダブルクリックした時に発生します。
        /// </summary>
        private void lstReport_DoubleClick(object sender, EventArgs e)
        {
            // Each handler logs the exception and shows a generic dialog, so a failure while
            // reading, parsing or saving does not escape the UI event.
            try
            {
                this.ShowEditor();
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "show report error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// キーが押された時に発生します。
        /// </summary>
        private void lstReport_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enterキー以外は何もしない
                if (e.KeyCode != Keys.Enter)
                {
                    return;
                }

                this.ShowEditor();
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "show report error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        /// <summary>
        /// 保存ボタンが押された時に発生します。
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.SaveEditor();
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.Error, "save csv error.", ex);
                this.ShowErrorMessage("エラーが発生しました。", ex);
            }
        }

        #endregion
    }
}
