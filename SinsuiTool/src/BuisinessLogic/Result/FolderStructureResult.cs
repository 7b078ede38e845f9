using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Result
{
    /// <summary>
    /// Result defaults to Corrupt, so only results explicitly set to Correct pass. Files is set
    /// only on success and is null otherwise.
    /// </summary>
    public class FolderStructureResult
    {
        /// <summary>
        /// 処理結果
        /// </summary>
        public ResultCode Result { get; set; } = ResultCode.Corrupt;

        public List<string> Files { get; set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 処理結果
        /// </summary>
        public enum ResultCode
        {
            /// <summary>
            /// 正常
            /// </summary>
            Correct,
            /// <summary>
            /// フォルダ構成NG
            /// </summary>
            Corrupt
        }
    }
}
