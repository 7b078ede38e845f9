/*
 * Represents the NC file with the fixed name "MAXALL.NC" and skips its format check by returning
 * an empty result list.
 */
using System.Collections.Generic;
using SinsuiTool.BuisinessLogic.Result;

namespace SinsuiTool.BuisinessLogic.Files
{
    internal class NcMaxAllFile : NcFile
    {
        /// <summary>
        /// The name is upper case, matching the NcFile extension ".NC".
        /// </summary>
        public static string FileName = "MAXALL.NC";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">ファイル名</param>
        public NcMaxAllFile(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// 当ファイルの形式チェックを行う。
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>形式テェック結果リスト</returns>
        public override List<FormatCheckResult> CheckFormatFile(string filePath)
        {
            // NCファイルのフォーマットチェックは行わない
            return new List<FormatCheckResult>();
        }
    }
}
