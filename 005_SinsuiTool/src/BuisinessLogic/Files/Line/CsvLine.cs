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
        /// <param name="no">行番号</param>
        /// <param name="count">列数</param>
        public CsvLine(int no, int count)
        {
            // The two-argument form leaves ColInfos null, so callers must not pass ColInfos for
            // header lines.
            LineNo = no;
            ColCount = count;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">行番号</param>
        /// <param name="count">列数</param>
        /// <param name="cols">列情報リスト</param>
        public CsvLine(int no, int count, List<CsvColumn> cols)
            : this(no, count)
        {
            // The list is stored by reference, not copied.
            ColInfos = cols;
        }
    }
}
