/*
 * Handles one NetCDF breakpoint folder, named BP plus three digits, whose single breakpoint file
 * name is derived from the folder's name through NcBpFile.GetFileName. Detection and structure
 * validation test the folder name and that file's existence. The format check delegates to
 * NcBpFile. Conversion hands the file to the csv2map_lib NetCDF2Mesh converter and writes into the
 * folder's parent. NcKasenCodeManager creates one of these for each breakpoint listed in a river
 * root's metadata.
 */
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SinsuiTool.BuisinessLogic
{
    class NcBreakPointManager : NcDataManager
    {
        public override DataType SelectedDataType => DataType.NcBreakPoint;

        public NcBreakPointManager(string path)
            : base(path)
        {
        }

        public static bool IsBreakPoint(string path)
        {
            // The extension is stripped from the last path segment, so a folder named "BP001.x"
            // yields "BP001" and passes the pattern. A path with a trailing separator yields an
            // empty name and fails.
            var folderName = Path.GetFileNameWithoutExtension(path);

            // The match is case-sensitive and needs exactly three digits: "BP001" passes, while
            // "bp001" and "BP01" fail.
            if (!Regex.IsMatch(folderName, "^BP[0-9]{3}$"))
            {
                return false;
            }

            // bpNNN.CDL が存在しなければ、bpトップフォルダではない
            if (!File.Exists(Path.Combine(path, NcBpFile.GetFileName(folderName))))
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
            return IsBreakPoint(FolderPath);
        }

        /// <summary>
        /// フォルダ構造の検証を行う（※ファイルの存在チェックレベルの簡易検証）
        /// </summary>
        /// <returns></returns>
        public override FolderStructureResult ValidateFolderStructure()
        {

            try
            {
                // Path.GetFileName keeps any extension, whereas IsBreakPoint strips it, so the two
                // can derive different file names for a folder such as "BP001.x".
                var bpFileName = NcBpFile.GetFileName(GetBpName());
                var bpFilePath = Path.Combine(FolderPath, bpFileName);

                if (!File.Exists(bpFilePath))
                {
                    // Result is left at its default, Corrupt, so only the message needs to be set.
                    return new FolderStructureResult()
                    {
                        ErrorMessage = $"ファイルが存在しません。[{bpFilePath}]"
                    };
                }

                // Files holds the bare file name, not the full path. NcKasenCodeManager
                // concatenates these names across its subfolders.
                return new FolderStructureResult()
                {
                    Result = FolderStructureResult.ResultCode.Correct,
                    Files = new List<string>() { bpFileName }
                };
            }
            catch (SinsuiToolException ex)
            {
                // Only SinsuiToolException is turned into a Corrupt result carrying its message;
                // any other exception type propagates to the caller.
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

            var bpFileName = NcBpFile.GetFileName(GetBpName());
            var bpFilePath = Path.Combine(FolderPath, bpFileName);

            // No existence check precedes this call. Within a river root,
            // NcKasenCodeManager.CheckFormat confirms only that the folder exists before calling
            // here.
            var r = new NcBpFile(bpFilePath).CheckFormat();
            results.AddRange(r);

            return results;
        }

        public override List<ConvertResult> ConvertToCsv()
        {
            var result = new List<ConvertResult>();
            var netCdfFilePath = Path.Combine(FolderPath, NcBpFile.GetFileName(FolderName));
            // Output goes to the parent of the breakpoint folder, e.g. "...\\River\\BP001"
            // converts into "...\\River".
            var sourceFolderPath = Path.GetDirectoryName(FolderPath);
            var cdlFolderPath = GetCdlFolderPath();

            if (!Directory.Exists(sourceFolderPath))
            {
                Directory.CreateDirectory(sourceFolderPath);
            }

            var convertor = new csv2map_lib.NetCDF2Mesh();
            var rst = convertor.ConvertMesh(netCdfFilePath, sourceFolderPath, cdlFolderPath, string.Empty);
            // A return value of -1 is reported as a single write error against the output folder.
            // Any other value leads to collecting the converter's CDL read errors, one result per
            // error, which may be none.
            if (rst == -1)
            {
                result.Add(CreateConvertResult(convertor.getWriteError, sourceFolderPath));
            }
            else
            {
                // CDLの異常一覧
                result.AddRange(convertor.getCdlReadError.Select(c => CreateConvertResult(c.ErrorMessage, netCdfFilePath)));
            }

            return result;
        }

        private string GetBpName()
        {
            return Path.GetFileName(FolderPath);
        }
    }
}
