/*
 * Manages a NetCDF river-data root made of METADATA.CSV, one subfolder per breakpoint listed
 * there, and a MAXALL subfolder. Each operation reads the breakpoint names from the metadata,
 * builds an NcBreakPointManager for each of them plus one NcMaxAllManager, and delegates to them.
 * The operations differ in how they handle failure. Detection and structure validation stop at the
 * first failing subfolder. The format check records a missing folder as NG and continues.
 * Conversion runs every sub-manager and concatenates their results.
 */
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SinsuiTool.BuisinessLogic
{
    class NcKasenCodeManager : NcDataManager
    {
        public override DataType SelectedDataType => DataType.NcKasenCode;

        public NcKasenCodeManager(string path)
            : base(path)
        {
        }

        public static bool IsKasenCode(string path)
        {
            // [METADATA.CSV]ファイルが存在しなければ、河川データフォルダではない
            var metadataPath = Path.Combine(path, "METADATA.CSV");
            if (!File.Exists(metadataPath))
            {
                return false;
            }

            // The sub-manager list always ends with MAXALL, so a metadata file listing no
            // breakpoints still requires a valid MAXALL folder.
            List<string> bpFolders = CsvMetadataFile.LoadBreakPoints(metadataPath);
            foreach (var m in CreateSubManagers(path, bpFolders))
            {
                // A single breakpoint or MAXALL folder that fails its own detector rejects the
                // whole root.
                if (!m.IsTargetFolder())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// フォルダ構造の検証を行う（※ファイルの存在チェックレベルの簡易検証）
        /// </summary>
        /// <returns></returns>
        public override FolderStructureResult ValidateFolderStructure()
        {

            var allFiles = new List<string>();
            List<string> breakpoints;

            try
            {
                var metaDataPath = Path.Combine(FolderPath, "METADATA.CSV");
                if (!File.Exists(metaDataPath))
                {
                    return new FolderStructureResult()
                    {
                        ErrorMessage = $"メタデータファイルが存在しません。[{metaDataPath}]"
                    };
                }
                // This load and the sub-manager validations below both sit inside the
                // SinsuiToolException handler.
                breakpoints = CsvMetadataFile.LoadBreakPoints(metaDataPath);

                var managers = new List<NcDataManager>();
                managers.AddRange(breakpoints.Select(bp => new NcBreakPointManager(Path.Combine(FolderPath, bp))));
                managers.Add(new NcMaxAllManager(Path.Combine(FolderPath, NcMaxAllManager.RootFolderName)));

                foreach (var m in managers)
                {
                    // Directory existence is checked here because the sub-managers' validations
                    // only test for their files.
                    if (!Directory.Exists(m.FolderPath))
                    {
                        return new FolderStructureResult()
                        {
                            ErrorMessage = $"フォルダが存在しません。[{m.FolderPath}]"
                        };
                    }

                    var r = m.ValidateFolderStructure();
                    // Stops at the first failing subfolder and passes on only its message. The
                    // file names gathered so far are dropped.
                    if (r.Result != FolderStructureResult.ResultCode.Correct)
                    {
                        return new FolderStructureResult() { ErrorMessage = r.ErrorMessage };
                    }

                    // The names are added without their folder, so the list does not show which
                    // subfolder each file came from.
                    allFiles.AddRange(r.Files);
                }

                return new FolderStructureResult()
                {
                    Result = FolderStructureResult.ResultCode.Correct,
                    Files = allFiles
                };
            }
            catch (SinsuiToolException ex)
            {
                return new FolderStructureResult()
                {
                    ErrorMessage = ex.ErrorMessage
                };
            }
        }

        /// <summary>
        /// フォーマットのチェックを行う
        /// </summary>
        /// <returns></returns>
        public override List<FormatCheckResult> CheckFormat()
        {

            var results = new List<FormatCheckResult>();

            var metaDataPath = Path.Combine(FolderPath, "METADATA.CSV");
            var metaDataFile = new CsvMetadataFile(metaDataPath);

            var rst = metaDataFile.CheckFormat();
            results.AddRange(rst);
            // When IsOk rejects the metadata results, those results are returned alone, because
            // the breakpoint list below comes from the parsed metadata.
            if (!IsOk(rst))
            {
                return results;
            }

            var managers = new List<NcDataManager>();
            // Here the breakpoint names come from the parsed Entity's BpFolders, not from
            // LoadBreakPoints.
            managers.AddRange(metaDataFile.Entity.BpFolders.Select(bp => new NcBreakPointManager(Path.Combine(FolderPath, bp.Name))));
            managers.Add(new NcMaxAllManager(Path.Combine(FolderPath, NcMaxAllManager.RootFolderName)));

            foreach (var m in managers)
            {
                // Unlike ValidateFolderStructure, a missing folder is recorded as NG and checking
                // continues with the next folder.
                if (!Directory.Exists(m.FolderPath))
                {
                    results.Add(new FormatCheckResult(ResultCode.NG, $"フォルダが存在しません。[{m.FolderPath}]"));
                    continue;
                }

                var r = m.CheckFormat();
                results.AddRange(r);
            }
            return results;
        }

        public override List<ConvertResult> ConvertToCsv()
        {
            var results = new List<ConvertResult>();


            var bpFolders = CsvMetadataFile.LoadBreakPoints(Path.Combine(FolderPath, "METADATA.CSV"));
            // Sub-managers run in list order. MAXALL's conversion returns an empty list, so only
            // breakpoint results appear here.
            CreateSubManagers(FolderPath, bpFolders).ForEach(m => results.AddRange(m.ConvertToCsv()));

            return results;
        }

        /// <summary>
        /// Shared by the static detector and conversion. It lists breakpoint folders first, in
        /// metadata order, then MAXALL.
        /// </summary>
        private static List<NcDataManager> CreateSubManagers(string folderPath, List<string> breakpoints)
        {
            var managers = new List<NcDataManager>();
            managers.AddRange(breakpoints.Select(bp => new NcBreakPointManager(Path.Combine(folderPath, bp))));
            managers.Add(new NcMaxAllManager(Path.Combine(folderPath, NcMaxAllManager.RootFolderName)));
            return managers;
        }
    }
}
