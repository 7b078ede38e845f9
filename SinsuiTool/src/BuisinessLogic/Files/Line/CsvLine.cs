using SinsuiTool.BuisinessLogic.Files.Columns;
using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Files.Line
{
    /// <summary>
    /// CSVの行情報クラス
    /// </summary>
    internal class CsvLine
    {
        /// <summary>
        /// 行番号
        /// </summary>
        public int LineNo { get; }

        /// <summary>
        /// 列数
        /// </summary>
        public int ColCount { get; }

        /// <summary>
        /// 列情報リスト
        /// </summary>
        public List<CsvColumn> ColInfos { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="lineNo">行番号</param>
        /// <param name="colCount">列数</param>
        public CsvLine(int lineNo, int colCount)
        {
            // The two-argument form leaves ColInfos null, so callers must not pass ColInfos for
            // header lines.
            LineNo = lineNo;
            ColCount = colCount;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="lineNo">行番号</param>
        /// <param name="colCount">列数</param>
        /// <param name="colInfos">列情報リスト</param>
        public CsvLine(int lineNo, int colCount, List<CsvColumn> colInfos)
            : this(lineNo, colCount)
        {
            // The list is stored by reference, not copied.
            ColInfos = colInfos;
        }
    }
}
