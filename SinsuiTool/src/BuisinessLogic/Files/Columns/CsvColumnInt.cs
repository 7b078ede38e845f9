/*
 * Validates an integer column in three stages, length, digit pattern, then value range, stopping
 * at the first failing stage so the list holds at most one result. Each bound is optional and a
 * null one is not checked.
 */
using SinsuiTool.BuisinessLogic.Result;
using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Files.Columns
{
    /// <summary>
    /// CSVファイルの列（整数列）情報クラス
    /// </summary>
    class CsvColumnInt : CsvColumn
    {
        /// <summary>
        /// 列長の最小値（Null可）
        /// </summary>
        public int? MinLength { get; set; }

        /// <summary>
        /// 列長の最大値（Null可）
        /// </summary>
        public int? MaxLength { get; set; }

        /// <summary>
        /// 列値の最小値（Null可）
        /// </summary>
        public int? MinValue { get; set; }

        /// <summary>
        /// 列値の最大値（Null可）
        /// </summary>
        public int? MaxValue { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">列番号</param>
        /// <param name="minLen">列長最小値</param>
        /// <param name="maxLen">列長最大値</param>
        /// <param name="minVal">列値最小値</param>
        /// <param name="maxVal">列値最大値</param>
        public CsvColumnInt(int no, int? minLen, int? maxLen, int? minVal, int? maxVal)
            : base(no)
        {
            MinLength = minLen;
            MaxLength = maxLen;
            MinValue = minVal;
            MaxValue = maxVal;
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

            // 列長チェック
            result = CheckFormatColLength(col, this.MinLength, this.MaxLength);
            if (result.Result != ResultCode.OK)
            {
                resultList.Add(result);
                return resultList;
            }

            // 適合書式チェック
            result = CheckFormatColFormat(col, @"^-?[0-9]*$");
            // The pattern also matches an empty string, so an empty column allowed by the length
            // check ends with no results.
            if (result.Result != ResultCode.OK)
            {
                // Only the message is replaced; the code and position fields of the pattern result
                // are copied across.
                resultList.Add(new FormatCheckResult(result.Result, "数字を入力してください。", result.LineNo, result.LineValue, result.ColNo));
                return resultList;
            }

            // 列（列値）範囲チェック
            result = CheckFormatIntRange(col, this.MinValue, this.MaxValue);
            // With lengths 0 to 5 and a minimum value of 1, "0" passes the first two stages and
            // fails here with "1以上の値を入力してください。".
            if (result.Result != ResultCode.OK)
            {
                resultList.Add(result);
                return resultList;
            }
            
            return resultList;
        }
    }
}
