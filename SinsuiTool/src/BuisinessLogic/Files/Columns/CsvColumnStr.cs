/*
 * Validates a text column in three stages, length, half-width or full-width characters, then an
 * optional regular expression, returning on the first failure so the list holds at most one
 * result. A null bound, a null format or permitting both widths turns that stage off.
 */
using SinsuiTool.BuisinessLogic.Result;
using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Files.Columns
{
    /// <summary>
    /// CSVファイルの列（文字列列）情報クラス
    /// </summary>
    class CsvColumnStr : CsvColumn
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
        /// 半角許可フラグ
        /// </summary>
        public bool PermitNarrow { get; set; }

        /// <summary>
        /// 全角許可フラグ
        /// </summary>
        public bool PermitWide { get; set; }

        /// <summary>
        /// 書式
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">列番号</param>
        /// <param name="minLen">列長最小値</param>
        /// <param name="maxLen">列長最大値</param>
        /// <param name="narrow">半角許可フラグ</param>
        /// <param name="wide">全角許可フラグ</param>
        /// <param name="format">書式</param>
        public CsvColumnStr(int no, int? minLen, int? maxLen, bool narrow, bool wide, string format)
            : base(no)
        {
            this.MinLength = minLen;
            this.MaxLength = maxLen;
            this.PermitNarrow = narrow;
            this.PermitWide = wide;
            this.Format = format;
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
            // Failing the length stage, for instance 25 characters against a maximum of 24,
            // returns "24文字以下で入力してください。" without checking widths.
            if (result.Result != ResultCode.OK)
            {
                resultList.Add(result);
                return resultList;
            }

            // 半角全角文字チェック
            result = CheckFormatColNarrowWide(col, this.PermitNarrow, this.PermitWide);
            if (result.Result != ResultCode.OK)
            {
                resultList.Add(result);
                return resultList;
            }

            // 適合書式チェック
            result = CheckFormatColFormat(col, this.Format);
            // The pattern runs last; for the station file's breakpoint column "BP012" passes,
            // while "bp012" passes the width check and fails here.
            if (result.Result != ResultCode.OK)
            {
                resultList.Add(result);
                return resultList;
            }
            
            // An empty list means every stage passed.
            return resultList;
        }
    }
}
