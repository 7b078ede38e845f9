/*
 * Format-check outcome with a message, file path, line number, line value and column. Result
 * defaults to NG from BaseResult, and -1 marks an unset line or column. Each constructor chains to
 * the next shorter overload and adds its own fields.
 */
using SinsuiTool.BuisinessLogic.Entities;

namespace SinsuiTool.BuisinessLogic.Result
{
    public class FormatCheckResult : BaseResult
    {
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// 行情報
        /// </summary>
        public string FilePath { get; set; } = string.Empty;

        /// <summary>
        /// 行番号
        /// </summary>
        public int LineNo { get; set; } = -1;

        /// <summary>
        /// 行値
        /// </summary>
        public string LineValue { get; set; } = string.Empty;

        /// <summary>
        /// 列番号
        /// </summary>
        public int ColNo { get; set; } = -1;

        /// <summary>
        /// Leaves Result at BaseResult's NG default and every other field at its unset value.
        /// </summary>
        public FormatCheckResult()
        {
        }

        public FormatCheckResult(ResultCode result)
        {
            this.Result = result;
        }

        public FormatCheckResult(ResultCode result, string msg) : this(result)
        {
            Message = msg;
        }

        public FormatCheckResult(ResultCode result, string msg, int colNo) : this(result, msg)
        {
            ColNo = colNo;
        }

        /// <summary>
        /// Parameter order is lineNo, lineValue, colNo, while the chained overload receives only
        /// colNo.
        /// </summary>
        public FormatCheckResult(ResultCode result, string msg, int lineNo, string lineValue, int colNo) : this(result, msg, colNo)
        {
            LineNo = lineNo;
            LineValue = lineValue;
        }

        /// <summary>
        /// The file path comes first here but is assigned last, after the chain has set all other
        /// fields.
        /// </summary>
        public FormatCheckResult(ResultCode result, string msg, string filePath, int lineNo, string lineValue, int colNo) : this(result, msg, lineNo, lineValue, colNo)
        {
            FilePath = filePath;
        }
    }
}
