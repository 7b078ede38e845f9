/*
 * Checks that a column holds one fixed text, ignoring letter case; a null or empty FixValue
 * accepts any input.
 */
using SinsuiTool.BuisinessLogic.Result;
using System;
using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Files.Columns
{
    /// <summary>
    /// CSVファイルの列（固定値列）情報クラス
    /// </summary>
    class CsvColumnFix : CsvColumn
    {
        /// <summary>
        /// 固定値
        /// </summary>
        public string FixValue { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columnNo">列番号</param>
        /// <param name="fixValue">固定値</param>
        public CsvColumnFix(int columnNo, string fixValue)
            : base(columnNo)
        {
            FixValue = fixValue;
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <returns>形式エラー情報リスト</returns>
        public override List<FormatCheckResult> CheckFormat(string col)
        {
            var results = new List<FormatCheckResult>();

            if (!string.IsNullOrEmpty(FixValue))
            {
                // Both sides are upper-cased, so with FixValue "bp" the input "BP" passes. Success
                // returns an empty list, which IsOk treats as OK, unlike the base class's single
                // default result.
                if (!FixValue.ToUpper().Equals(col.ToUpper()))
                    return new List<FormatCheckResult>() { CreateCheckedInfoNg($"\"{FixValue}\" と入力してください。") };
            }

            return results;
        }
    }
}
