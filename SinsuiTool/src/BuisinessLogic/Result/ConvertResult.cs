/*
 * Conversion outcome with a message and an optional error line; int.MinValue marks that no line
 * was set.
 */
namespace SinsuiTool.BuisinessLogic.Result
{
    public class ConvertResult : BaseResult
    {
        private const int InvalidLine = int.MinValue;

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// エラー行
        /// </summary>
        public int ErrorLine { get; set; } = InvalidLine;

        public override string ToString()
        {
            var errLine = string.Empty;
            if (ErrorLine != InvalidLine)
            {
                // E.g. Result NG, Message "x" and ErrorLine 12 format as "NG x - 12行目".
                errLine = $" - {ErrorLine}行目";
            }
            return $"{Result.ToString()} {Message}{errLine}";
        }
    }
}
