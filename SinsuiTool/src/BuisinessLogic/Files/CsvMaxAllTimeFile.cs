namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// Uses the same layout checks as CsvBpnnnTimeFile and differs only in its fixed file name.
    /// </summary>
    class CsvMaxAllTimeFile : CsvBpnnnTimeFile
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        public static string FileName = "MAXALL_TIME.CSV";
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath"></param>
        public CsvMaxAllTimeFile(string filePath)
            : base(filePath)
        {
        }
    }
}
