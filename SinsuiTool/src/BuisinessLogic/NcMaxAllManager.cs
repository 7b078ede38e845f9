/*
 * Handles the NetCDF MAXALL folder, which must contain two files whose names come from
 * NcMaxAllFile and NcMaxAllTimeFile. Detection needs the folder name plus both files. Validation
 * reports the first missing file. The format check runs both file checks and concatenates their
 * results. Conversion produces nothing. NcKasenCodeManager places this folder under a river root
 * using RootFolderName.
 */
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using System.Collections.Generic;
using System.IO;


namespace SinsuiTool.BuisinessLogic
{
    class NcMaxAllManager : NcDataManager
    {
        public override DataType SelectedDataType => DataType.NcMaxAll;

        /// <summary>
        /// Also used by NcKasenCodeManager to build the path of this folder under a river root.
        /// </summary>
        public const string RootFolderName = "MAXALL";

        public NcMaxAllManager(string path)
            : base(path)
        {
        }

        public static bool IsMaxAll(string path)
        {
            // フォルダ名が[MAXALL]以外なら別フォルダ
            var folderName = Path.GetFileName(path);
            // Both names are upper-cased, so "maxall" and "MaxAll" match. A path with a trailing
            // separator gives an empty name and fails.
            if (!RootFolderName.ToUpper().Equals(folderName.ToUpper()))
            {
                return false;
            }

            // MAXALL.CDL が存在しなければ、MAXALLフォルダではない
            if (!File.Exists(Path.Combine(path, NcMaxAllFile.FileName)))
            {
                return false;
            }

            // MAXALLONDATETIME.CDF が存在しなければ、MAXALLフォルダではない
            if (!File.Exists(Path.Combine(path, NcMaxAllTimeFile.FileName)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// フォルダ自体が自身が管理対象のフォルダかを判定する
        /// </summary>
        public override bool IsTargetFolder()
        {
            return IsMaxAll(FolderPath);
        }

        /// <summary>
        /// フォルダ構造の検証を行う（※ファイルの存在チェックレベルの簡易検証）
        /// </summary>
        /// <returns></returns>
        public override FolderStructureResult ValidateFolderStructure()
        {

            var files = new List<string>();

            var maxAllPath = Path.Combine(FolderPath, NcMaxAllFile.FileName);
            if (!File.Exists(maxAllPath))
            {
                return new FolderStructureResult()
                {
                    ErrorMessage = $"ファイルが存在しません。[{maxAllPath}]"
                };
            }
            // Only the file name, not the full path, goes into Files, matching the breakpoint
            // manager's output.
            files.Add(Path.GetFileName(maxAllPath));

            // Reached only when the first file exists, so a folder missing both files reports just
            // the first one.
            var maxAllTimePath = Path.Combine(FolderPath, NcMaxAllTimeFile.FileName);
            if (!File.Exists(maxAllTimePath))
            {
                return new FolderStructureResult()
                {
                    ErrorMessage = $"ファイルが存在しません。[{maxAllTimePath}]"
                };
            }
            files.Add(Path.GetFileName(maxAllTimePath));

            return new FolderStructureResult()
            {
                Result = FolderStructureResult.ResultCode.Correct,
                Files = files
            };
        }

        /// <summary>
        /// フォーマットのチェックを行う
        /// </summary>
        /// <returns></returns>
        public override List<FormatCheckResult> CheckFormat()
        {
            var results = new List<FormatCheckResult>();

            var maxallPath = Path.Combine(FolderPath, NcMaxAllFile.FileName);
            // Both checks run whatever the first one returns, and no existence check precedes
            // them.
            var r1 = new NcMaxAllFile(maxallPath).CheckFormat();
            results.AddRange(r1);

            var maxallTimePath = Path.Combine(FolderPath, NcMaxAllTimeFile.FileName);
            var r2 = new NcMaxAllTimeFile(maxallTimePath).CheckFormat();
            results.AddRange(r2);

            return results;
        }

        public override List<ConvertResult> ConvertToCsv()
        {
            // There is nothing to convert for this folder, so it adds no entries to
            // NcKasenCodeManager's conversion results.
            return new List<ConvertResult>();
        }
    }
}
