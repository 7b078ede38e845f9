using System;

namespace SinsuiTool.BuisinessLogic.Convert
{
    /// <summary>
    /// 等値線作画情報の格納クラス
    /// </summary>
    public class ContourConvertInfo : ConvertInfo
    {
        /// <summary>
        /// 元データファイルパス
        /// </summary>
        public string SourceFile { get; set; }

        /// <summary>
        /// 出力等値線ファイルパス
        /// </summary>
        public string DestFile { get; set; }

        /// <summary>
        /// 凡例ファイルパス（微地形図は1メッシュ1データのため不要）
        /// </summary>
        public string ContourLegendFilePath { get; set; }

        /// <summary>
        /// All three paths start as null until the caller sets them.
        /// </summary>
        public ContourConvertInfo()
        {
        }
    }
}
