/*
 * Base for per-column CSV validation: each subclass overrides CheckFormat and builds it from the
 * protected helpers here, each of which returns one FormatCheckResult that is OK or NG. NG results
 * carry a Japanese message and this column's ColumnNo through CreateCheckedInfoNg, and IsOk
 * reduces a result list to pass or fail. The range checks skip null or empty input, so a required
 * column relies on a minimum length above zero.
 */
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using SinsuiTool.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SinsuiTool.BuisinessLogic.Files.Columns
{
    /// <summary>
    /// CSVファイルの列情報クラス
    /// </summary>
    class CsvColumn
    {
        /// <summary>
        /// 列番号
        /// </summary>
        public int ColumnNo { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="no">列番号</param>
        public CsvColumn(int no)
        {
            ColumnNo = no;
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <returns>形式エラー情報リスト</returns>
        public virtual List<FormatCheckResult> CheckFormat(string col)
        {
            // The base version returns a single default-constructed result rather than an empty
            // list.
            return new List<FormatCheckResult> { new FormatCheckResult() };
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <param name="narrow">半角を許可するかどうか</param>
        /// <param name="wide">全角を許可するかどうか</param>
        /// <returns>形式エラー情報</returns>
        protected FormatCheckResult CheckFormatColNarrowWide(string col, bool narrow, bool wide)
        {
            // Only a column that allows exactly one of the two widths is tested; allowing both or
            // neither skips the test and returns OK.
            if (narrow && !wide && !Util.IsNarrow(col))
            {
                return CreateCheckedInfoNg("半角のみで入力してください。");
            }

            if (!narrow && wide && !Util.IsWide(col))
            {
                return CreateCheckedInfoNg("全角のみで入力してください。");
            }

            return new FormatCheckResult(ResultCode.OK);
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <param name="min">列長最小値</param>
        /// <param name="max">列長最大値</param>
        /// <returns>形式エラー情報</returns>
        protected FormatCheckResult CheckFormatColLength(string col, int? min, int? max)
        {
            // A null column counts as length 0, the same as an empty string.
            var colLen = col == null ? 0 : col.Length;

            // With a minimum of 0 an empty column is accepted at once; otherwise a minimum and
            // maximum of 5 turn "BP01" into "5文字以上入力してください。".
            if (min != null && min == 0 && colLen == 0)
            {
                return new FormatCheckResult(ResultCode.OK);
            }

            if (min != null && colLen < min)
            {
                return CreateCheckedInfoNg($"{min}文字以上入力してください。");
            }

            if (max != null && colLen > max)
            {
                return CreateCheckedInfoNg($"{max}文字以下で入力してください。");
            }

            return new FormatCheckResult(ResultCode.OK);
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <param name="min">列値最小値</param>
        /// <param name="max">列値最大値</param>
        /// <returns>形式エラー情報</returns>
        protected FormatCheckResult CheckFormatIntRange(string col, int? min, int? max)
        {
            if (!string.IsNullOrEmpty(col))
            {
                // Parsing as long lets values beyond the int range be compared without overflow,
                // but the text must already be digits, so callers run the digit pattern check
                // first; null or empty input skips both bounds.
                if (min != null && long.Parse(col) < min)
                {
                    return CreateCheckedInfoNg($"{min}以上の値を入力してください。");
                }

                if (max != null && long.Parse(col) > max)
                {
                    return CreateCheckedInfoNg($"{max}以下の値を入力してください。");
                }
            }

            return new FormatCheckResult(ResultCode.OK);
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <param name="min">列値最小値</param>
        /// <param name="max">列値最大値</param>
        /// <returns>形式エラー情報</returns>
        protected FormatCheckResult CheckFormatIntRange(string col, double? min, double? max)
        {
            if (!string.IsNullOrEmpty(col))
            {
                // Same bounds test for real values; the message shows the bound with one decimal,
                // so a minimum of 10 reads "10.0以上の値を入力してください。".
                if (min != null && double.Parse(col) < min)
                {
                    return CreateCheckedInfoNg($"{min:0.0}以上の値を入力してください。");
                }
                if (max != null && double.Parse(col) > max)
                {
                    return CreateCheckedInfoNg($"{max:0.0}以下の値を入力してください。");
                }
            }

            return new FormatCheckResult(ResultCode.OK);
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <param name="format">列書式</param>
        /// <returns>形式エラー情報</returns>
        protected FormatCheckResult CheckFormatColFormat(string col, string format)
        {
            // A null or empty pattern turns the check off, so the column text is only matched when
            // a pattern exists.
            if (!string.IsNullOrEmpty(format) && !Regex.IsMatch(col, format))
            {
                return CreateCheckedInfoNg($"「{format}」形式で入力してください。");
            }

            return new FormatCheckResult(ResultCode.OK);
        }

        /// <summary>
        /// NG検査情報を作成する。
        /// </summary>
        /// <param name="msg">検査メッセージ</param>
        /// <returns>検査情報</returns>
        protected FormatCheckResult CreateCheckedInfoNg(string msg)
        {
            // Every NG result from the helpers passes through here so it records which column
            // failed.
            return new FormatCheckResult(ResultCode.NG, msg, this.ColumnNo);
        }

        /// <summary>
        /// 引数の検査情報がOKかどうかを判定する。
        /// </summary>
        /// <param name="results">形式チェック結果リスト</param>
        /// <returns>判定</returns>
        protected bool IsOk(List<FormatCheckResult> results)
        {
            // An empty list counts as OK, since only a result whose code is not OK makes this
            // false.
            return !results.Any(r => r.Result != ResultCode.OK);
        }
    }
}
