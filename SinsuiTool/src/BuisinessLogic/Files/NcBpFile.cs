using System;
using System.Collections.Generic;
using SinsuiTool.BuisinessLogic.Result;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// 破堤点被害じょうほうファイルクラス
    /// </summary>
    internal class NcBpFile : NcFile
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public NcBpFile(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// 破堤点NCファイル名を取得する。
        /// </summary>
        /// <param name="bpName">破堤点Noフォルダ名</param>
        /// <returns>破堤点NCファイル名</returns>
        public static string GetFileName(string bpName)
        {
            // The extension is upper-cased, so "BP001" gives "BP001.NC".
            return $"{bpName}{NcFile.Extension.ToUpper()}";
        }

        /// <summary>
        /// 当ファイルの形式チェックを行う。
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>形式テェック結果リスト</returns>
        public override List<FormatCheckResult> CheckFormatFile(string filePath)
        {
            // NCファイルの破堤点被害情報ファイルのフォーマットチェックは行わない
            return new List<FormatCheckResult>();
        }
    }
}
