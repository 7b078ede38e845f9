/*
 * Validates a flood-timing CSV and turns its data rows into BpTimeMeshEntity objects. The layout
 * is fixed by row number: row 0 with one column, row 1 holding the declared mesh count, row 2 with
 * 18 header columns, and every later row a data row with the same 18 columns. CheckFormatLine
 * picks its branch by comparing currentLineNo with the LineNo of each nested Line class. It then
 * checks the row against that class's definitions and, on success, either records the mesh count
 * or appends an entity to MeshEntities. CheckFormatLines runs the base check and then compares the
 * declared count with meshLineCount, the number of data rows seen, adding one NG result when they
 * differ.
 */
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Files.Columns;
using SinsuiTool.BuisinessLogic.Files.Line;
using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// BPnnn_TIME.mファイルを扱うクラスです
    /// </summary>
    class CsvBpnnnTimeFile : CsvFile
    {
        #region properties

        /// <summary>
        /// 浸水メッシュEntity
        /// </summary>
        public List<BpTimeMeshEntity> MeshEntities { get; set; } = new List<BpTimeMeshEntity>();

        /// <summary>
        /// 浸水メッシュ行数
        /// </summary>
        private int meshLineCount;

        /// <summary>
        /// 浸水メッシュ数
        /// </summary>
        private int meshCount;

        #endregion properties

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public CsvBpnnnTimeFile(string filePath) : base(filePath)
        {
        }

        #endregion constructors

        #region methodss

        /// <summary>
        /// フォーマットチェックを行います
        /// </summary>
        /// <param name="lines">ファイル内容</param>
        /// <returns>結果</returns>
        protected override List<Result.FormatCheckResult> CheckFormatLines(string[] lines)
        {
            // meshCount and meshLineCount are set only by the per-line override, so the comparison
            // below has to come after this call. Neither field nor MeshEntities is cleared here,
            // so calling this again on the same instance starts from the values the earlier call
            // left.
            var results = base.CheckFormatLines(lines);
            // meshLineCount counts every data row, including rows that failed their own checks.
            // Example: row 1 declares 3 and four data rows follow, one of them rejected;
            // meshLineCount is 4, so this adds a count NG besides that row's own NG. If row 1
            // failed its check, meshCount keeps its earlier value (0 on a fresh instance), and any
            // data row then makes the counts differ.
            if (this.meshCount != this.meshLineCount)
            {
                // One NG result is added for the whole file, placed after all the results the base
                // check produced.
                results.Add(new Result.FormatCheckResult(Result.ResultCode.NG, "浸水メッシュ数と浸水メッシュ行数が一致しません。浸水メッシュ数、浸水メッシュ行のいずれかを修正してください。"));
            }
            // The returned list holds the base results followed by at most one count-mismatch
            // result.
            return results;
        }

        /// <summary>
        /// ファイル内容をチェックする
        /// </summary>
        /// <param name="cols">行データ</param>
        /// <returns>チェック結果</returns>
        protected override List<Result.FormatCheckResult> CheckFormatLine(string[] cols)
        {
            // ヘッダ行数カウント行
            if (this.currentLineNo == LineMeshCountHeader.LineInfo.LineNo)
            {
                // Row 0 is given only its expected column count of 1 and no column definitions, so
                // no definition is passed for checking its content.
                return this.CheckFormatLine(cols, LineMeshCountHeader.LineInfo.ColCount);
            }
            // ヘッダ行数行
            else if (this.currentLineNo == LineMeshCount.LineInfo.LineNo)
            {
                // Row 1 must hold a single column, and its CsvColumnInt definition is passed so
                // the value itself is checked, not just the column count.
                var results = this.CheckFormatLine(cols, LineMeshCount.LineInfo.ColCount, LineMeshCount.LineInfo.ColInfos);
                // 行数取得
                if (this.IsOk(results))
                {
                    // The value is parsed only when the row passed its checks, so rejected text is
                    // not handed to int.Parse, which throws on text it cannot read and uses the
                    // current culture. When the check fails, meshCount is left unchanged.
                    this.meshCount = int.Parse(cols[LineMeshCount.Col.MeshCount.ColumnNo]);
                }
                return results;
            }
            // データヘッダ行
            else if (this.currentLineNo == LineDataHeader.LineInfo.LineNo)
            {
                // Row 2 is checked only for having 18 columns, the same count LineData reuses for
                // every data row; no definitions are given for its header texts.
                return this.CheckFormatLine(cols, LineDataHeader.LineInfo.ColCount);
            }
            else
            {
                // データチェック
                this.meshLineCount++;
                // Any row whose number is not 0, 1 or 2 lands here, so LineData.LineInfo.LineNo
                // (3) is not what selects this branch. Every row that reaches this method with a
                // number above 2 is a data row. The counter is raised before the check runs, which
                // is why failed rows still count toward meshLineCount.
                var results = this.CheckFormatLine(cols, LineData.LineInfo.ColCount, LineData.LineInfo.ColInfos);

                // メッシュEntity作成
                if (this.IsOk(results))
                {
                    // Only rows that passed every column check are converted, so MeshEntities can
                    // end up with fewer entries than meshLineCount.
                    this.MeshEntities.Add(this.DataLine2Entity(cols));
                }

                return results;
            }
        }



        /// <summary>
        /// データ行をBPTimeMeshEntityに変換します
        /// </summary>
        /// <param name="cols">CSVの行データ</param>
        /// <returns>浸水メッシュ</returns>
        private BpTimeMeshEntity DataLine2Entity(string[] cols)
        {
            // Builds the entity by reading each field from the column number held in its
            // LineData.Col definition. The mesh code is kept as text from column 0, times are
            // parsed with int.Parse and depth and speed with double.Parse, both using the current
            // culture. The four corner points take longitude from columns 10, 12, 14 and 16 and
            // latitude from 11, 13, 15 and 17. The caller passes only rows that passed their
            // checks.
            return new BpTimeMeshEntity
            {
                MeshCode = cols[LineData.Col.MeshCode.ColumnNo],
                FloodStartTime = int.Parse(cols[LineData.Col.FloodStartTime.ColumnNo]),
                FloodMaxDepth = double.Parse(cols[LineData.Col.FloodMaxDepth.ColumnNo]),
                FloodMaxDepthTime = int.Parse(cols[LineData.Col.FloodMaxDepthTime.ColumnNo]),
                DrainTime05 = int.Parse(cols[LineData.Col.DrainTime05.ColumnNo]),
                DrainTime03 = int.Parse(cols[LineData.Col.DrainTime03.ColumnNo]),
                DrainTime005 = int.Parse(cols[LineData.Col.DrainTime005.ColumnNo]),
                DrainTime001 = int.Parse(cols[LineData.Col.DrainTime001.ColumnNo]),
                DrainContinueTime05 = int.Parse(cols[LineData.Col.DrainContinueTime05.ColumnNo]),
                MaxFlowSpeed = double.Parse(cols[LineData.Col.MaxFlowSpeed.ColumnNo]),
                P1Coordinate = new CoordinateEntity { Lon = double.Parse(cols[LineData.Col.P1Lon.ColumnNo]), Lat = double.Parse(cols[LineData.Col.P1Lat.ColumnNo]) },
                P2Coordinate = new CoordinateEntity { Lon = double.Parse(cols[LineData.Col.P2Lon.ColumnNo]), Lat = double.Parse(cols[LineData.Col.P2Lat.ColumnNo]) },
                P3Coordinate = new CoordinateEntity { Lon = double.Parse(cols[LineData.Col.P3Lon.ColumnNo]), Lat = double.Parse(cols[LineData.Col.P3Lat.ColumnNo]) },
                P4Coordinate = new CoordinateEntity { Lon = double.Parse(cols[LineData.Col.P4Lon.ColumnNo]), Lat = double.Parse(cols[LineData.Col.P4Lat.ColumnNo]) },
            };
        }

        #endregion methodss

        #region constants

        /// <summary>
        /// ヘッダ行数のカウント行
        /// </summary>
        protected class LineMeshCountHeader
        {
            /// <summary>
            /// 行定義
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(
                lineNo: 0,
                colCount: 1
                );
        }

        /// <summary>
        /// ヘッダ行数行
        /// </summary>
        protected class LineMeshCount
        {
            /// <summary>
            /// 行定義
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(
                lineNo: 1,
                colCount: 1,
                colInfos: new List<CsvColumn>
                {
                    Col.MeshCount
                }
                );

            /// <summary>
            /// 列定義
            /// </summary>
            public class Col
            {
                /// <summary>
                /// メッシュ数
                /// </summary>
                public static readonly CsvColumn MeshCount = new CsvColumnInt(0, 1, null, 1, null);
            }
        }

        /// <summary>
        /// データヘッダー行
        /// </summary>
        protected class LineDataHeader
        {
            /// <summary>
            /// 行定義
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(
                lineNo: 2,
                colCount: 18
                );
        }

        /// <summary>
        /// データ行
        /// </summary>
        protected class LineData
        {
            /// <summary>
            /// 行定義
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(
                lineNo: 3,
                colCount: LineDataHeader.LineInfo.ColCount,
                colInfos: new List<CsvColumn>
                {
                    Col.MeshCode,
                    Col.FloodStartTime,
                    Col.FloodMaxDepth,
                    Col.FloodMaxDepthTime,
                    Col.DrainTime05,
                    Col.DrainTime03,
                    Col.DrainTime005,
                    Col.DrainTime001,
                    Col.DrainContinueTime05,
                    Col.MaxFlowSpeed,
                    Col.P1Lon,
                    Col.P1Lat,
                    Col.P2Lon,
                    Col.P2Lat,
                    Col.P3Lon,
                    Col.P3Lat,
                    Col.P4Lon,
                    Col.P4Lat
                }
                );

            /// <summary>
            /// 列定義
            /// </summary>
            public class Col
            {
                /// <summary>
                /// メッシュコード
                /// </summary>
                public static readonly CsvColumn MeshCode = new CsvColumnMeshCode(columnNo: 0);
                /// <summary>
                /// 氾濫開始時刻
                /// </summary>
                public static readonly CsvColumn FloodStartTime = new CsvColumnInt(1, 1, null, 0, null);
                /// <summary>
                /// 最大氾濫水深
                /// </summary>
                public static readonly CsvColumn FloodMaxDepth = new CsvColumnReal(columnNo: 2, min: 0);
                /// <summary>
                /// 最大氾濫水深到達時刻
                /// </summary>
                public static readonly CsvColumn FloodMaxDepthTime = new CsvColumnInt(3, 1, null, 0, null);
                /// <summary>
                /// 氾濫水排除完了時刻_浸水0.5m以下
                /// </summary>
                public static readonly CsvColumn DrainTime05 = new CsvColumnInt(4, 1, null, 0, null);
                /// <summary>
                /// 氾濫水排除完了時刻_浸水0.3m以下
                /// </summary>
                public static readonly CsvColumn DrainTime03 = new CsvColumnInt(5, 1, null, 0, null);
                /// <summary>
                /// 氾濫水排除完了時刻_浸水0.05m以下
                /// </summary>
                public static readonly CsvColumn DrainTime005 = new CsvColumnInt(6, 1, null, 0, null);
                /// <summary>
                /// 氾濫水排除完了時刻_浸水0.01m以下
                /// </summary>
                public static readonly CsvColumn DrainTime001 = new CsvColumnInt(7, 1, null, 0, null);
                /// <summary>
                /// 一定の浸水（0.5m)が継続した時間
                /// </summary>
                public static readonly CsvColumn DrainContinueTime05 = new CsvColumnInt(8, 1, null, 0, null);
                /// <summary>
                /// 最大流速
                /// </summary>
                public static readonly CsvColumn MaxFlowSpeed = new CsvColumnReal(columnNo: 9, min: 0);
                /// <summary>
                /// P1経度
                /// </summary>
                public static readonly CsvColumn P1Lon = new CsvColumnLongitude(columnNo: 10);
                /// <summary>
                /// P1緯度
                /// </summary>
                public static readonly CsvColumn P1Lat = new CsvColumnLatitude(columnNo: 11);
                /// <summary>
                /// P2経度
                /// </summary>
                public static readonly CsvColumn P2Lon = new CsvColumnLongitude(columnNo: 12);
                /// <summary>
                /// P2緯度
                /// </summary>
                public static readonly CsvColumn P2Lat = new CsvColumnLatitude(columnNo: 13);
                /// <summary>
                /// P3経度
                /// </summary>
                public static readonly CsvColumn P3Lon = new CsvColumnLongitude(columnNo: 14);
                /// <summary>
                /// P3緯度
                /// </summary>
                public static readonly CsvColumn P3Lat = new CsvColumnLatitude(columnNo: 15);
                /// <summary>
                /// P4経度
                /// </summary>
                public static readonly CsvColumn P4Lon = new CsvColumnLongitude(columnNo: 16);
                /// <summary>
                /// P4緯度
                /// </summary>
                public static readonly CsvColumn P4Lat = new CsvColumnLatitude(columnNo: 17);
            }
        }

        #endregion constants
    }
}
