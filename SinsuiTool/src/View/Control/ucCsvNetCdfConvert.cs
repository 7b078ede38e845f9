/*
 * Converts between CSV and NetCDF in the direction given by manager.TargetFileType and reports the
 * outcome under a single-line banner. Convert checks the files in manager.FolderPath that have the
 * other format's extension for locks: .nc when the input is CSV, .csv when it is NetCDF. It then
 * clears the report, runs the DataManager conversion and shows its results. Any other file type
 * does nothing and leaves the report as it was.
 */
using SinsuiTool.Common;
using SinsuiTool.Utility;
using SinsuiTool.BuisinessLogic;
using SinsuiTool.BuisinessLogic.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SinsuiTool.View.Control
{
    /// <summary>
    /// CSV/NetCDF変換 コントロール
    /// </summary>
    public partial class ucCsvNetCdfConvert : ucReportPanel
    {
        /// <summary>
        /// Replaces the base banner, so the summary reads for example "========== データ変換が完了しました。
        /// ==========".
        /// </summary>
        protected override string ReportSummaryFormat
        {
            get { return "========== {0} =========="; }
        }

        public ucCsvNetCdfConvert()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 変換（非同期処理）
        /// </summary>
        /// <param name="arg">データマネージャ</param>
        public void ConvertAsync(object arg)
        {
            var manager = arg as DataManager;

            this.Convert(manager);
        }

        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="manager">データマネージャ</param>
        public void Convert(DataManager manager)
        {
            // CSV -> NetCDF
            if (manager.TargetFileType == FileType.CSV)
            {
                var files = Util.GetTargetFiles(manager.FolderPath, new List<string>() { ".nc" });

                // ファイルが書き込み禁止の場合、ファイルを閉じて欲しい旨を表すダイアログを表示
                if (this.HasLockedFile(files))
                {
                    return;
                }

                // Unlike ucConvertData, the old report is cleared only after the lock check
                // passes, so a locked file leaves the previous report on screen.
                this.CsvToNc(manager);

                return;
            }

            // NetCDF -> CSV
            if (manager.TargetFileType == FileType.NetCDF)
            {
                var files = Util.GetTargetFiles(manager.FolderPath, new List<string>() { ".csv" });

                // ファイルが書き込み禁止の場合、ファイルを閉じて欲しい旨を表すダイアログを表示
                if (this.HasLockedFile(files))
                {
                    return;
                }

                this.NcToCsv(manager);
            }
        }

        /// <summary>
        /// CSV -> NetCDF変換
        /// </summary>
        /// <param name="manager">データマネージャ</param>
        private void CsvToNc(DataManager manager)
        {
            this.Clear();

            var results = manager.ConvertToNetCdf();

            this.ShowReport(results);
        }

        /// <summary>
        /// NetCDF -> CSV変換
        /// </summary>
        /// <param name="manager">データマネージャ</param>
        private void NcToCsv(DataManager manager)
        {
            this.Clear();

            var results = manager.ConvertToCsv();

            this.ShowReport(results);
        }

        /// <summary>
        /// Any result with a non-zero Result counts as an error, so one failure among many gives
        /// the failure message, while an empty list gives the success message.
        /// </summary>
        protected override string CreateSummaryResult(List<ConvertResult> results)
        {
            // エラーがあるか
            var errCnt = results.Count(r => r.Result != 0);

            if (errCnt == 0)
            {
                return string.Format(this.ReportSummaryFormat, "データ変換が完了しました。");
            }
            else
            {
                return string.Format(this.ReportSummaryFormat, "データ変換に失敗しました。");
            }
        }
    }
}
