/*
 * A base panel that writes text reports into a read-only multiline box. Derived panels either pass
 * a finished string to ShowReport or pass conversion results. Conversion results become one line
 * per result, followed by a summary built from ReportSummaryFormat with the counts of OK and
 * non-OK results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SinsuiTool.View.Control
{
    public partial class ucReportPanel : ucMainPanelBase
    {
        /// <summary>
        /// レポートの概要情報フォーマット
        /// </summary>
        protected virtual string ReportSummaryFormat
        {
            // The placeholders are the message, the OK count and the NG count; derived classes may
            // override the wording.
            get { return "========== {0} (OK:{1} 件、NG: {2} 件) =========="; }
        }

        public ucReportPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// レポート表示を行います。
        /// </summary>
        /// <param name="report">レポート文章</param>
        protected void ShowReport(string report)
        {
            // The text is written through base-class helpers; DoEvents then lets pending messages
            // run, so the report appears even while the caller is still busy.
            this.SelectControl(this.txtReport);
            this.SetText(this.txtReport, report);
            this.SelectText(this.txtReport, report.Length, 0); //カーソルを末尾に移動
            this.ScrollToCaret(this.txtReport);
            Application.DoEvents(); //表示を更新
        }

        /// <summary>
        /// レポート欄に表示する文章を作成します。
        /// </summary>
        /// <param name="summary">概要情報</param>
        /// <param name="detail">詳細情報</param>
        /// <returns></returns>
        protected string CreateReport(string summary, string detail)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(detail))
            {
                // Detail comes first and the summary last; an empty detail gives only the summary,
                // with no leading line break.
                result = detail + "\r\n";
            }
            result += summary;
            return result;
        }

        /// <summary>
        /// コンバート結果をレポート欄に表示する。
        /// </summary>
        /// <param name="results">変換結果</param>
        protected void ShowReport(List<BuisinessLogic.Result.ConvertResult> results)
        {
            string summary = CreateSummaryResult(results);

            var detail = results
                .Select(r => r.ToString());

            string result = CreateReport(summary, string.Join("\r\n", detail));
            ShowReport(result);
        }

        /// <summary>
        /// 終了報告を表示する。
        /// </summary>
        /// <param name="results">変換結果</param>
        /// <returns></returns>
        protected virtual string CreateSummaryResult(List<BuisinessLogic.Result.ConvertResult> results)
        {
            // 警告・例外件数を取得
            int errorCount = results.Count(r => r.Result != BuisinessLogic.Result.ResultCode.OK);
            // 変換成功件数を取得
            int successCount = results.Count(r => r.Result == BuisinessLogic.Result.ResultCode.OK);

            // For example, three results with one non-OK give OK:2, NG:1 and the failure message;
            // an empty list gives 0 and 0 and counts as completed.
            if (errorCount == 0)
            {
                return string.Format(this.ReportSummaryFormat, "データ変換が完了しました。", successCount, errorCount);
            }
            else
            {
                return string.Format(this.ReportSummaryFormat, "データ変換に失敗しました。", successCount, errorCount);
            }
        }
        /// <summary>
        /// レポート欄をクリアする
        /// </summary>
        protected void Clear()
        {
            // Clears the box by showing an empty report through the same path.
            this.ShowReport(string.Empty);
        }
    }
}
