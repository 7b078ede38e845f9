namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// NCファイルクラス
    /// </summary>
    internal class NcFile : FileBase
    {
        /// <summary>
        /// 拡張子
        /// </summary>
        public const string Extension = ".NC";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">ファイル名</param>
        public NcFile(string filePath)
            : base(filePath)
        {
        }
    }
}
