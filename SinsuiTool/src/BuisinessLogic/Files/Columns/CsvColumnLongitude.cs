/*
 * Longitude column checked by the base class as a real number between 110 and 160, with every
 * failure message swapped for one that states the expected format and range.
 */
using SinsuiTool.BuisinessLogic.Result;
using System.Collections.Generic;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Files.Columns
{
    /// <summary>
    /// CSVファイルの列（経度）情報クラス
    /// </summary>
    class CsvColumnLongitude : CsvColumnReal
    {
        // =========================================================================
        // 仕様
        // 360-1204　_I_最下流・中下流洪水特性データの指標点位置・確率洪水の流量データQ2.csv
        // _I_最下流・中下流洪水特性データの指標点位置・確率洪水の流量データQ2MDMY.csv
        // 同一データのため合わせて修正してください。
        // =========================================================================

        /// <summary>
        /// 経度最小値
        /// </summary>
        private const double MinLon = 110;

        /// <summary>
        /// 経度最大値
        /// </summary>
        private const double MaxLon = 160;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="columnNo">列番号</param>
        public CsvColumnLongitude(int columnNo)
            : base(columnNo, MinLon, MaxLon)
        {
        }

        /// <summary>
        /// 形式チェックを行う。
        /// </summary>
        /// <param name="col">列</param>
        /// <returns>形式エラー情報リスト</returns>
        public override List<FormatCheckResult> CheckFormat(string col)
        {
            // The range given to the constructor comes from MinLon and MaxLon, so changing them
            // updates both the check and the message.
            var results = base.CheckFormat(col);

            // On any failure each result keeps its code and position but gets the same text,
            // rendered as "経度は"0.0"形式で110.0～160.0の範囲を入力してください。"; a passing list is returned
            // unchanged.
            if (!IsOk(results))
            {
                return results.Select(
                    r => new FormatCheckResult(
                        r.Result,
                        $"経度は\"0.0\"形式で{MinLon:0.0}～{MaxLon:0.0}の範囲を入力してください。",
                        r.LineNo, r.LineValue, r.ColNo)
                    ).ToList();
            }

            return results;
        }
    }
}
