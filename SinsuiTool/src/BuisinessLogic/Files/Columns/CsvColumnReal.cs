/*
 * Checks one CSV field as a decimal number with optional bounds: the text must be digits, a dot
 * and digits, with an optional leading minus, and its parsed value must then lie within MinValue
 * and MaxValue. The first failing check ends the run, so the list holds at most one result, and an
 * empty list means OK.
 */
using SinsuiTool.BuisinessLogic.Result;
using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Files.Columns
{
    /// <summary>
    /// CSVファイルの列（実数列）情報クラス
    /// </summary>
    class CsvColumnReal : CsvColumn
    {
        /// <summary>
        /// 列値の最小値（Null可）
        /// </summary>
        public double? MinValue { get; set; }

        /// <summary>
        /// 列値の最大値（Null可）
        /// </summary>
        public double? MaxValue { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columnNo">列番号</param>
        /// <param name="min">列値最小値</param>
        /// <param name="max">列値最大値</param>
        public CsvColumnReal(int columnNo, double? min = null, double? max = null)
            : base(columnNo)
        {
            // Null leaves that side of the range unbounded.
            MinValue = min;
            MaxValue = max;
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <returns>形式エラー情報リスト</returns>
        public override List<FormatCheckResult> CheckFormat(string col)
        {
            var resultList = new List<FormatCheckResult>();

            FormatCheckResult result;

            // 適合書式チェック
            result = CheckFormatColFormat(col, @"^-?[0-9]+\.[0-9]+$");
            // A regex miss returns before parsing, so double.Parse never sees text such as "12" or
            // an empty value; both fail here because digits are required on each side of the dot.
            if (result.Result != ResultCode.OK)
            {
                resultList.Add(new FormatCheckResult(result.Result, "\"0.0\"形式で入力してください。", result.LineNo, result.LineValue, result.ColNo));
                return resultList;
            }

            // 列（列値）範囲チェック
            result = CheckFormatIntRange(col, this.MinValue, this.MaxValue);
            if (result.Result != ResultCode.OK)
            {
                resultList.Add(result);
                return resultList;
            }

            // チェックOK
            return resultList;
        }
    }
}
