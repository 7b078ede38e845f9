/*
 * Accepts a column only when it is an integer-shaped string equal to one of Codes, replacing any
 * failure with one message that lists the allowed codes. The base is built with no length or value
 * bounds, so only its digit pattern stage applies.
 */
using SinsuiTool.BuisinessLogic.Result;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Files.Columns
{
    /// <summary>
    /// CSVファイルの列（コード列）情報クラス
    /// </summary>
    class CsvColumnCode : CsvColumnInt
    {
        /// <summary>
        /// 許可するコード値
        /// </summary>
        public string[] Codes { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">列番号</param>
        /// <param name="codes">列値(0～)</param>
        public CsvColumnCode(int no, string[] codes)
            : base(no, null, null, null, null)
        {
            Codes = codes;
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <returns>形式エラー情報リスト</returns>
        public override List<FormatCheckResult> CheckFormat(string col)
        {
            // The message is built lazily, only on failure; with Codes {"0","1","2"} and input "3"
            // it reads "[0,1,2]のいずれかを入力してください。".
            Func<FormatCheckResult> ng = () => CreateCheckedInfoNg($"[{string.Join(",", this.Codes)}]のいずれかを入力してください。");

            var resultList = new List<FormatCheckResult>();
            var baseResults = base.CheckFormat(col);

            if (IsOk(baseResults))
            {
                // Contains compares whole strings, so "01" is rejected even when "1" is allowed.
                if (!this.Codes.Contains(col))
                {
                    resultList.Add(ng());
                }
            }
            else
            {
                resultList.Add(ng());
            }

            return resultList;
        }
    }
}
