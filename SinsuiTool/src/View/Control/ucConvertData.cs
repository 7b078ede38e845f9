/*
 * Runs four DataManager conversions and shows their results in the report inherited from
 * ucReportPanel: shape, DXF, KML, and all three at once. Each public Convert method first clears
 * the previous report. It then gathers the files in manager.FolderPath that carry that
 * conversion's extensions and stops if HasLockedFile finds one it cannot write, which shows a
 * dialog, so no conversion starts while a file is held open. Otherwise it calls the matching
 * DataManager method and passes the result list to ShowReport. Each method ending in Async takes
 * one untyped argument, casts it and hands it to its synchronous twin.
 */
using SinsuiTool.BuisinessLogic;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Utility;
using static SinsuiTool.Utility.LogWriter;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SinsuiTool.View.Control
{
    /// <summary>
    /// データ変換コントロール
    /// </summary>
    public partial class ucConvertData : ucReportPanel
    {
        /// <summary>
        /// Extension sets used for the lock check before each conversion; they are static and
        /// shared by every instance, so they must not be changed in place.
        /// </summary>
        private static List<string> TargetExtensionShp = new List<string>() { ".shp", ".dbf", ".shx" };
        private static List<string> TargetExtensionCad = new List<string>() { ".dxf" };
        private static List<string> TargetExtensionKml = new List<string>() { ".kml", ".png" };

        public ucConvertData()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// GISデータ変換（非同期処理）
        /// </summary>
        /// <param name="arg">データマネージャ</param>
        public void ConvertGisAsync(object arg)
        {
            // Taking object lets this fit delegates that pass a single untyped argument; as yields
            // null for any argument that is not a DataManager.
            var manager = arg as DataManager;

            this.ConvertGis(manager);
        }

        /// <summary>
        /// GISデータ変換
        /// </summary>
        /// <param name="manager">データマネージャ</param>
        public void ConvertGis(DataManager manager)
        {
            // 実行結果クリア
            this.Clear();
            
            // 処理対象の拡張子のファイルがあるか
            var files = Util.GetTargetFiles(manager.FolderPath, TargetExtensionShp);

            // ファイルが書き込み禁止の場合、ファイルを閉じて欲しい旨を表すダイアログを表示
            if (this.HasLockedFile(files))
            {
                // The report was already cleared, so on a locked file the panel stays empty and
                // the conversion is not started.
                return;
            }

            var results = manager.ConvertToShape();

            // 実行結果を表示
            this.ShowReport(results);
        }

        /// <summary>
        /// μ水管理CAD変換（非同期処理）
        /// </summary>
        /// <param name="arg">データマネージャ</param>
        public void ConvertCadAsync(object arg)
        {
            var manager = arg as DataManager;

            this.ConvertCad(manager);
        }

        /// <summary>
        /// μ水管理CAD変換
        /// </summary>
        /// <param name="manager">データマネージャ</param>
        public void ConvertCad(DataManager manager)
        {
            // 実行結果クリア
            this.Clear();

            var files = Util.GetTargetFiles(manager.FolderPath, TargetExtensionCad);

            // ファイルが書き込み禁止の場合、ファイルを閉じて欲しい旨を表すダイアログを表示
            if (this.HasLockedFile(files))
            {
                return;
            }

            var results = manager.ConvertToDxf();

            // 実行結果を表示
            this.ShowReport(results);
        }

        /// <summary>
        /// KML変換（非同期処理）
        /// </summary>
        /// <param name="arg">データマネージャ</param>
        public void ConvertKmlAsync(object arg)
        {
            var manager = arg as DataManager;

            this.ConvertKml(manager);
        }

        /// <summary>
        /// KML変換
        /// </summary>
        /// <param name="manager">データマネージャ</param>
        public void ConvertKml(DataManager manager)
        {
            // 実行結果クリア
            this.Clear();

            var files = Util.GetTargetFiles(manager.FolderPath, TargetExtensionKml);

            // ファイルが書き込み禁止の場合、ファイルを閉じて欲しい旨を表すダイアログを表示
            if (this.HasLockedFile(files))
            {
                return;
            }

            var results = manager.ConvertToKml();

            // 実行結果を表示
            this.ShowReport(results);
        }

        /// <summary>
        /// 一括データ変換（非同期処理）
        /// </summary>
        /// <param name="arg">データマネージャ</param>
        public void ConvertBatchAsync(object arg)
        {
            var manager = arg as DataManager;

            this.ConvertBatch(manager);
        }

        /// <summary>
        /// 一括データ変換
        /// </summary>
        /// <param name="manager">データマネージャ</param>
        public void ConvertBatch(DataManager manager)
        {
            // 実行結果クリア
            this.Clear();

            // 処理対象の拡張子のファイルがあるか
            var exts = new List<string>();
            // Copies the three shared lists into a fresh list so the batch lock check covers .shp,
            // .dbf, .shx, .dxf, .kml and .png without altering the static lists.
            exts.AddRange(TargetExtensionShp);
            exts.AddRange(TargetExtensionCad);
            exts.AddRange(TargetExtensionKml);
            var files = Util.GetTargetFiles(manager.FolderPath, exts);

            // ファイルが書き込み禁止の場合、ファイルを閉じて欲しい旨を表すダイアログを表示
            if (this.HasLockedFile(files))
            {
                return;
            }

            var results = manager.ConvertBatch();

            // 実行結果を表示
            this.ShowReport(results);
        }
    }
}
