/*
 * Creates contour files through a DataManager and writes the results into the inherited report
 * box. MakeContourAsync takes an object so that it can serve as a thread entry point; it casts the
 * object to DataManager and calls MakeContour. MakeContour collects the manager's results and
 * formats them in SetReport.
 */
using SinsuiTool.BuisinessLogic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SinsuiTool.View.Control
{
    public partial class ucMakeContour : ucReportPanel
    {
        public ucMakeContour()
        {
            InitializeComponent();
        }

        /// <summary>
        /// コンターファイル作成処理を別スレッドで実行します。
        /// </summary>
        /// <param name="arg"></param>
        public void MakeContourAsync(object arg)
        {
            // An argument that is not a DataManager becomes null here.
            var manager = arg as DataManager;
            this.MakeContour(manager);
        }

        /// <summary>
        /// コンターファイルを作成する。
        /// </summary>
        /// <param name="manager"> データマネージャー </param>
        public void MakeContour(DataManager manager)
        {
            var results = manager.MakeContour();
            this.SetReport(results.ToList());
        }

        /// <summary>
        /// レポーティング
        /// </summary>
        /// <param name="results">レポートファイル</param>
        private void SetReport(List<BuisinessLogic.Result.MakeContourResult> results)
        {
            // For example, two results give two created lines naming each DestFile, followed by a
            // summary line with the count 2.
            var reports = results.Select((r => string.Format("作成しました。 {0}", r.DestFile)));
            string result = string.Join("\r\n", reports);
            result += string.Format("\r\n========== コンターファイルを作成しました。 ( {0} 件 ) ==========", results.Count());
            this.ShowReport(result);
        }
    }
}
