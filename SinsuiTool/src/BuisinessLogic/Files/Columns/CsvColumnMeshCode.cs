using SinsuiTool.BuisinessLogic.Result;

namespace SinsuiTool.BuisinessLogic.Files.Columns
{
    /// <summary>
    /// CSVファイルの列（メッシュコード列）情報クラス
    /// </summary>
    class CsvColumnMeshCode : CsvColumnInt
    {
        // =========================================================================
        // 仕様
        // 150-1300	_I_流出解析モデルパラメータ一覧_I-1.csv
        // 同一データのため合わせて修正してください。
        // =========================================================================

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columnNo">列番号</param>
        public CsvColumnMeshCode(int columnNo)
            : base(columnNo, 1, 15, 1, null)
        {
        }
    }
}
