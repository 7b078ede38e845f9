/*
 * Base panel that gives derived controls UI-thread-safe helpers: selecting controls, setting text,
 * selecting and scrolling TextBox text, and adding, revealing and clearing ListView items. It also
 * supplies the error dialog and the locked-file dialog. Each helper checks InvokeRequired on its
 * target; when called from another thread, it re-invokes itself through the matching delegate with
 * the same arguments. That repeated call runs on the handle's thread and takes the direct branch.
 * Control.Invoke blocks the caller until the call returns, so a background worker sees the change
 * done once the helper returns.
 */
using SinsuiTool.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SinsuiTool.View.Control
{
    /// <summary>
    /// メインパネル ベース
    /// </summary>
    public partial class ucMainPanelBase : UserControl
    {
        /// <summary>
        /// コントロール選択用(別スレッドからInvoke用)
        /// </summary>
        /// <param name="ctrl">選択するコントロール</param>
        protected delegate void SelectControlCallback(System.Windows.Forms.Control ctrl);

        /// <summary>
        /// テキスト設定用(別スレッドからInvoke用)
        /// </summary>
        /// <param name="ctrl">対象コントロール</param>
        /// <param name="text">テキスト</param>
        protected delegate void SetTextCallback(System.Windows.Forms.Control ctrl, string text);

        /// <summary>
        /// テキスト選択用(別スレッドからInvoke用)
        /// </summary>
        /// <param name="txt">対象テキストボックス</param>
        /// <param name="start">選択開始箇所</param>
        /// <param name="length">選択する長さ</param>
        protected delegate void SelectTextCallback(TextBox txt, int start, int length);

        /// <summary>
        /// カレット表示スクロール用(別スレッドからInvoke用)
        /// </summary>
        /// <param name="txt">対象テキストボックス</param>
        protected delegate void ScrollToCaretCallback(TextBox txt);

        /// <summary>
        /// アイテム追加用(別スレッドからInvoke用)
        /// </summary>
        /// <param name="lst">対象リストビュー</param>
        /// <param name="items">追加アイテム配列</param>
        protected delegate void AddItemsCallback(ListView lst, ListViewItem[] items);

        /// <summary>
        /// アイテム表示用(別スレッドからInvoke用)
        /// </summary>
        /// <param name="lst">対象リストビュー</param>
        /// <param name="item">表示するアイテム</param>
        protected delegate void EnsureVisibleCallback(ListView lst, ListViewItem item);

        /// <summary>
        /// リストクリア用(別スレッドからInvoke用)
        /// </summary>
        /// <param name="lst">対象リストビュー</param>
        protected delegate void ClearListCallback(ListView lst);

        /// <summary>
        /// メインパネル ベースの初期化
        /// </summary>
        public ucMainPanelBase()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="msg">エラー内容</param>
        /// <param name="ex">例外</param>
        protected void ShowErrorMessage(string msg, Exception ex)
        {
            // The full exception text goes only to the console; the dialog shows just msg with an
            // error icon.
            Console.WriteLine(msg + " " + ex.ToString());
            MessageBox.Show(msg, "浸水想定区域図電子化ツール", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 指定されたファイルに書き込み禁止のファイルがある場合、
        /// ファイルを閉じて欲しい旨を表すダイアログを表示する
        /// </summary>
        /// <param name="filePaths">ファイルパス一覧</param>
        /// <returns>true:書き込み禁止あり</returns>
        protected bool HasLockedFile(List<string> filePaths)
        {
            // ファイルが書き込み禁止の場合、ファイルを閉じて欲しい旨を表すダイアログを表示
            foreach (var filePath in filePaths)
            {
                // Stops at the first path Util.IsWritable rejects, so only one dialog appears
                // however many files are locked; an empty list returns false.
                if (!Util.IsWritable(filePath))
                {
                    this.ShowFileLockedMessage(filePath);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ファイルが開かれていることを通知
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        protected void ShowFileLockedMessage(string filePath)
        {
            // The dialog names the path in quotes and asks the user to close the file before
            // retrying.
            MessageBox.Show(
                string.Format("'{0}' にアクセスできません。\r\nファイルを閉じてください。", filePath),
                "浸水想定区域図電子化ツール",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning
            );
        }

        /// <summary>
        /// コントロールをフォーカス
        /// </summary>
        /// <param name="ctrl">対象コントロール</param>
        protected void SelectControl(System.Windows.Forms.Control ctrl)
        {
            // InvokeRequired is read on ctrl but Invoke runs on this panel's thread, which is the
            // same thread only while ctrl's handle was created on the panel's thread, as for child
            // controls.
            if (ctrl.InvokeRequired)
            {
                // 別スレッドからの場合、Handleが作成されているスレッドでメソッドを呼ぶ
                this.Invoke(new SelectControlCallback(this.SelectControl), new object[] { ctrl });
                return;
            }

            ctrl.Select();
        }

        /// <summary>
        /// テキストを設定
        /// </summary>
        /// <param name="ctrl">対象コントロール</param>
        /// <param name="value">設定するテキスト</param>
        protected void SetText(System.Windows.Forms.Control ctrl, string value)
        {
            // Same marshalling pattern; ucFormatCheck uses it to empty the path box and the
            // editor.
            if (ctrl.InvokeRequired)
            {
                // 別スレッドからの場合、Handleが作成されているスレッドでメソッドを呼ぶ
                this.Invoke(new SetTextCallback(this.SetText), new object[] { ctrl, value });
                return;
            }
            
            ctrl.Text = value;
        }

        /// <summary>
        /// テキストボックスのテキストの一部を選択状態にします。
        /// </summary>
        /// <param name="txt">テキストボックス</param>
        /// <param name="start">選択を開始する文字の位置</param>
        /// <param name="length">選択する文字数</param>
        protected void SelectText(TextBox txt, int start, int length)
        {
            // Accepts TextBox only, so the RichTextBox in ucFormatCheck cannot be passed here.
            if (txt.InvokeRequired)
            {
                // 別スレッドからの場合、Handleが作成されているスレッドでメソッドを呼ぶ
                this.Invoke(new SelectTextCallback(this.SelectText), new object[] { txt, start, length });
                return;
            }

            txt.Select(start, length);
        }

        /// <summary>
        /// 選択文字がテキスト ボックスの表示領域内に表示されるようにスクロールします。
        /// </summary>
        /// <param name="txt">テキストボックス</param>
        protected void ScrollToCaret(TextBox txt)
        {
            // Only scrolls to where the caret already is, so any selection via SelectText has to
            // come first.
            if (txt.InvokeRequired)
            {
                // 別スレッドからの場合、Handleが作成されているスレッドでメソッドを呼ぶ
                this.Invoke(new ScrollToCaretCallback(this.ScrollToCaret), new object[] { txt });
                return;
            }

            txt.ScrollToCaret();
        }

        /// <summary>
        /// アイテムを追加
        /// </summary>
        /// <param name="lst">対象リストビュー</param>
        /// <param name="items">追加アイテム配列</param>
        protected void AddItems(ListView lst, ListViewItem[] items)
        {
            // AddRange inserts all rows in one call, so a long report costs a single marshalled
            // call rather than one Invoke per row.
            if (lst.InvokeRequired)
            {
                // 別スレッドからの場合、Handleが作成されているスレッドでメソッドを呼ぶ
                this.Invoke(new AddItemsCallback(this.AddItems), new object[] { lst, items });
                return;
            }

            lst.Items.AddRange(items);
        }

        /// <summary>
        /// 指定したアイテムがリスト ビューの表示領域に表示されるようにスクロールします。
        /// </summary>
        /// <param name="lst">対象リストビュー</param>
        /// <param name="item">表示するアイテム</param>
        protected void EnsureVisible(ListView lst, ListViewItem item)
        {
            if (lst.InvokeRequired)
            {
                // 別スレッドからの場合、Handleが作成されているスレッドでメソッドを呼ぶ
                this.Invoke(new EnsureVisibleCallback(this.EnsureVisible), new object[] { lst, item });
                return;
            }

            // Scrolls the list the item belongs to; the lst argument only decides which thread
            // runs this.
            item.EnsureVisible();
        }

        /// <summary>
        /// リストをクリア
        /// </summary>
        /// <param name="lst">対象リストビュー</param>
        protected void ClearList(ListView lst)
        {
            if (lst.InvokeRequired)
            {
                // 別スレッドからの場合、Handleが作成されているスレッドでメソッドを呼ぶ
                this.Invoke(new ClearListCallback(this.ClearList), new object[] { lst });
                return;
            }

            // Removes the rows but keeps the columns, so headers added once in a constructor
            // survive each clear.
            lst.Items.Clear();
        }
    }
}
