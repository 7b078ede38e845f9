/*
 * Handles the KENSAKU search-data folder, identified by WL_STATION.CSV. Its break-point list names
 * one {breakpoint}_TIME.CSV file per entry in the TIME_CSV sub-folder. Validation stops at the
 * first missing item, while CheckFormat collects results from every time file. Nothing is
 * converted to Shape, DXF or KML; only the batch path does work, through the base MeshBatch.
 */
using System.IO;
using System.Collections.Generic;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.Common;

namespace SinsuiTool.BuisinessLogic
{
    /// <summary>
    /// 検索用一連データのデータ種類です。
    /// </summary>
    class CsvKensakuManager : CsvDataManager
    {
        // KENSAKUフォルダ固定名
        public const string RootFolderName = "KENSAKU";

        // 時間ごとWL/P90フォルダ名
        public const string CsvFolderName = "TIME_CSV";

        /// <summary>
        /// 選択中の変換対象を取得する。
        /// </summary>
        public override DataType SelectedDataType
        {
            get { return DataType.CsvKensaku; }
        }

        // 変換タイプを取得する。
        public override DataConvertType ConvertType
        {
            get { return DataConvertType.Mesh; }
        }

        public CsvKensakuManager(string path) : base(path)
        { }

        /// <summary>
        /// 指定されたフォルダが検索用一連データに該当するか判定する。
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsKensaku(string path)
        {
            // WL_STATION.CSVファイルが存在することで判定する。
            return File.Exists(Path.Combine(path, "WL_STATION.CSV"));
        }

        /// <summary>
        /// A river-code parent relies on this same test when it judges its KENSAKU child.
        /// </summary>
        public override bool IsTargetFolder()
        {
            return IsKensaku(FolderPath);
        }

        /// <summary>
        /// フォルダ構成のバリデートチェックをする。
        /// </summary>
        /// <returns></returns>
        public override FolderStructureResult ValidateFolderStructure()
        {
            try
            {
                // WL_STATION.CSVファイルの存在チェック
                string filePath = Path.Combine(FolderPath, "WL_STATION.CSV");
                // Checks run in this order: WL_STATION.CSV, then TIME_CSV, then each listed time
                // file. The first missing item ends validation with its path, and a
                // SinsuiToolException from LoadBreakPoints becomes an error result below.
                if (!File.Exists(filePath))
                {
                    return new FolderStructureResult
                    {
                        ErrorMessage = string.Format("ファイルが存在しません。[{0}]", filePath)
                    };
                }

                // TIME_CSVフォルダの存在チェック
                string csvPath = Path.Combine(FolderPath, CsvFolderName);
                if (!Directory.Exists(csvPath))
                {
                    return new FolderStructureResult
                    {
                        ErrorMessage = string.Format("フォルダが存在しません。[{0}]", csvPath)
                    };
                }

                // Bpnnn_TIME.CSVの存在チェック
                var bps = CsvWlStationFile.LoadBreakPoints(filePath);

                List<string> paths = new List<string>();
                foreach (var bp in bps)
                {
                    // For example, break point BP001 gives TIME_CSV\BP001_TIME.CSV under
                    // FolderPath; only the name BP001_TIME.CSV is kept in Files.
                    string path = GetTimeFilePath(csvPath, bp);
                    
                    if (!File.Exists(path))
                    {
                        return new FolderStructureResult
                        {
                            ErrorMessage = string.Format("ファイルが存在しません。[{0}]", path)
                        };
                    }

                    paths.Add(Path.GetFileName(path));
                }

                return new FolderStructureResult
                {
                    Result = FolderStructureResult.ResultCode.Correct,
                    Files = paths
                };
            }
            catch (SinsuiToolException e)
            {
                return new FolderStructureResult
                {
                    ErrorMessage = e.ErrorMessage
                };
            }
        }

        /// <summary>
        /// CSVファイル群が所定内のフォーマットかを確認する。
        /// </summary>
        /// <returns>結果のリスト</returns>
        public override List<FormatCheckResult> CheckFormat()
        {
            List<FormatCheckResult> results = new List<FormatCheckResult>();

            // WL_STATIONファイルが存在することは最初にチェック済みのため実施しない。
            // 各BPの時間CSVファイルの存在チェック
            string metaFilePath = Path.Combine(FolderPath, "WL_STATION.CSV");
            // WL_STATION.CSV is format-checked here, and its parsed break-point list is used only
            // when that check passes.
            CsvWlStationFile wlFile = new CsvWlStationFile(metaFilePath);
            var wlResult = wlFile.CheckFormat();
            results.AddRange(wlResult);

            if (IsOk(wlResult))
            {
                List<string> tasks = wlFile.Breakpoints;

                // BpnnnxxxxxCSVフォルダ
                string csvFolder = Path.Combine(FolderPath, CsvFolderName);
                if (!Directory.Exists(csvFolder))
                {
                    results.Add(new FormatCheckResult(
                        ResultCode.NG,
                        string.Format("フォルダが存在しません。[{0}]", csvFolder)));
                }
                else
                {
                    // Each time file is checked without a prior existence test and its results are
                    // appended; a failure does not stop the loop.
                    foreach (var bp in tasks)
                    {
                        var file = new CsvBpnnnTimeFile(GetTimeFilePath(csvFolder, bp));
                        var timeResults = file.CheckFormat();
                        results.AddRange(timeResults);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// シェープへの変換を行う。
        /// </summary>
        /// <returns>返還結果のリスト。</returns>
        public override List<ConvertResult> ConvertToShape()
        {
            // 検索データは変換不要のため、何もしない
            return new List<ConvertResult>();
        }

        /// <summary>
        /// DXFへの変換を行う。
        /// </summary>
        /// <returns>返還結果のリスト。</returns>
        public override List<ConvertResult> ConvertToDxf()
        {
            // 検索データは変換不要のため、何もしない
            return new List<ConvertResult>();
        }

        /// <summary>
        /// KMLへの変換を行う。
        /// </summary>
        /// <returns>返還結果のリスト。</returns>
        public override List<ConvertResult> ConvertToKml()
        {
            // 検索データは変換不要のため、何もしない
            return new List<ConvertResult>();
        }
        /// <summary>
        /// Unlike the three single-format conversions, which return empty lists, the batch path
        /// runs the base MeshBatch on this folder.
        /// </summary>
        public override List<ConvertResult> ConvertBatch()
        {
            return MeshBatch();
        }

        /// <summary>
        /// ValidateFolderStructure and CheckFormat both build their paths here, so the naming rule
        /// in GetTimeFileName governs both.
        /// </summary>
        private string GetTimeFilePath(string csvFolderPath, string breakpointNo)
        {
            // Bpnnn_TIME.CSV
            string file = GetTimeFileName(breakpointNo);
            return Path.Combine(csvFolderPath, file);
        }

        private string GetTimeFileName(string breakpointNo)
        {
            // The break-point number is used as given, with no case change, before the _TIME.CSV
            // suffix.
            return string.Format("{0}_TIME.CSV", breakpointNo);
        }
    }
}
