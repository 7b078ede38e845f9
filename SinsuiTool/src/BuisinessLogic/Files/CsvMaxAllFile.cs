namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// Uses the same layout checks as CsvBpnnnxxxxxmFile and differs only in its fixed file name.
    /// </summary>
    class CsvMaxAllFile : CsvBpnnnxxxxxmFile
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        public static string FileName = "MAXALL.CSV";
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath"></param>
        public CsvMaxAllFile(string filePath)
            : base(filePath)
        {
        }
    }
}
