/*
 * Result defaults to NG until code sets it explicitly.
 */
namespace SinsuiTool.BuisinessLogic.Result
{
    public class BaseResult
    {
        /// <summary>
        /// 処理結果
        /// </summary>
        public ResultCode Result { get; set; } = ResultCode.NG;
    }
}
