/*
 * Validates a flood-mesh CSV and turns its data rows into BpMeshEntity objects holding altitude,
 * flood depth, flow speed and four corner coordinates. Rows are fixed by number: row 0 must be a
 * fixed label, row 1 the declared mesh count, row 2 twelve fixed header names, and every later row
 * a twelve-column data row. CheckFormatLine dispatches on currentLineNo, checks the row against
 * the matching nested Line class, and either records the count or appends an entity.
 * CheckFormatLines runs the base check and then compares the declared count with the number of
 * entities built.
 */
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Files.Columns;
using SinsuiTool.BuisinessLogic.Files.Line;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// BPnnn_xxxxx.mファイルを扱うクラスです
    /// </summary>
    class CsvBpnnnxxxxxmFile : CsvFile
    {
        #region properties

        /// <summary>
        /// 浸水メッシュEntity
        /// </summary>
        public List<BpMeshEntity> MeshEntities { get; set; } = new List<BpMeshEntity>();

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
        public CsvBpnnnxxxxxmFile(string filePath) : base(filePath)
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
            // meshCount and MeshEntities are filled only by the per-line override, so the check
            // below has to follow this call. Nothing is cleared here: a second call on the same
            // instance keeps the earlier count and adds new entities to the list left by the
            // first.
            var results = base.CheckFormatLines(lines);
            // The comparison is against entities built, not rows read, so a data row that fails
            // its own checks does not count. Example: row 1 declares 3 and four data rows follow,
            // one rejected by its column checks; three entities are built, 3 equals 3, and only
            // that row's own NG is reported. If row 1 failed, meshCount keeps its earlier value, 0
            // on a fresh instance.
            if (this.meshCount != this.MeshEntities.Count())
            {
                // A single NG result for the whole file, appended after the results the base check
                // produced.
                results.Add(new Result.FormatCheckResult(Result.ResultCode.NG, "浸水メッシュ数と浸水メッシュ行数が一致しません。浸水メッシュ数、浸水メッシュ行のいずれかを修正してください。"));
            }
            // The list holds the base results, then at most one count-mismatch result.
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
                // Row 0 is checked against a fixed-value column, so its one cell must equal the
                // label given in LineMeshCountHeader.Col.MeshCount, not just be present.
                return this.CheckFormatLine(cols, LineMeshCountHeader.LineInfo.ColCount, LineMeshCountHeader.LineInfo.ColInfos);
            }
            // ヘッダ行数行
            else if (this.currentLineNo == LineMeshCount.LineInfo.LineNo)
            {
                // Row 1 holds the declared mesh count in one column, and the CsvColumnInt
                // definition is passed so the value itself is checked.
                var results = this.CheckFormatLine(cols, LineMeshCount.LineInfo.ColCount, LineMeshCount.LineInfo.ColInfos);

                // 行数取得
                if (this.IsOk(results))
                {
                    // int.Parse runs only after the row passed its checks, so rejected text never
                    // reaches it; otherwise meshCount is left as it was. The value stored here is
                    // what CheckFormatLines later compares with the size of MeshEntities.
                    this.meshCount = int.Parse(cols[LineMeshCount.Col.MeshCount.ColumnNo]);
                }

                return results;
            }
            // データヘッダ行
            else if (this.currentLineNo == LineDataHeader.LineInfo.LineNo)
            {
                // Row 2 must match twelve fixed header names in column order. LineData takes its
                // column count from this row's definition, so changing colCount here also changes
                // how many columns every data row must have.
                return this.CheckFormatLine(cols, LineDataHeader.LineInfo.ColCount, LineDataHeader.LineInfo.ColInfos);
            }
            else
            {
                // データチェック
                var results = this.CheckFormatLine(cols, LineData.LineInfo.ColCount, LineData.LineInfo.ColInfos);

                // メッシュEntity作成
                if (this.IsOk(results))
                {
                    // Every row numbered above 2 is a data row. A row is added only after all
                    // twelve columns pass their checks, and the list's size is what the mesh-count
                    // check uses. Entities are appended in the order rows reach this method.
                    this.MeshEntities.Add(this.DataLine2Entity(cols));
                }

                // The row's results are returned even when no entity was added, so a rejected row
                // shows up in the results but not in MeshEntities.
                return results;
            }
        }



        /// <summary>
        /// データ行をBPMeshEntityに変換します
        /// </summary>
        /// <param name="cols">CSVの行データ</param>
        /// <returns>浸水メッシュ</returns>
        private BpMeshEntity DataLine2Entity(string[] cols)
        {
            // Fields are read by the column numbers held in LineData.Col. The mesh code is kept as
            // text from column 0, and altitude, depth and speed are parsed from columns 1 to 3.
            // The four corners are read as longitude and latitude pairs from columns 4 to 11.
            // double.Parse uses the current culture. Depth and speed have a minimum of 0 in their
            // definitions, while altitude has none.
            return new BpMeshEntity
            {
                MeshCode = cols[LineData.Col.MeshCode.ColumnNo],
                Altitude = double.Parse(cols[LineData.Col.Altitude.ColumnNo]),
                FloodDepth = double.Parse(cols[LineData.Col.FloodDepth.ColumnNo]),
                FlowSpeed = double.Parse(cols[LineData.Col.FlowSpeed.ColumnNo]),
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
                public static readonly CsvColumn MeshCount = new CsvColumnFix(columnNo: 0, fixValue: "浸水メッシュ数");
            }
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
                colCount: 12,
                colInfos: new List<CsvColumn>
                {
                    Col.MeshCode,
                    Col.Altitude,
                    Col.FloodDepth,
                    Col.FlowSpeed,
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
                public static readonly CsvColumn MeshCode = new CsvColumnFix(columnNo: 0, fixValue: "メッシュコード");
                /// <summary>
                /// 標高
                /// </summary>
                public static readonly CsvColumn Altitude = new CsvColumnFix(columnNo: 1, fixValue: "標高");
                /// <summary>
                /// 浸水深
                /// </summary>
                public static readonly CsvColumn FloodDepth = new CsvColumnFix(columnNo: 2, fixValue: "浸水深");
                /// <summary>
                /// 流速
                /// </summary>
                public static readonly CsvColumn FlowSpeed = new CsvColumnFix(columnNo: 3, fixValue: "流速");
                /// <summary>
                /// P1経度
                /// </summary>
                public static readonly CsvColumn P1Lon = new CsvColumnFix(columnNo: 4, fixValue: "P1経度");
                /// <summary>
                /// P1緯度
                /// </summary>
                public static readonly CsvColumn P1Lat = new CsvColumnFix(columnNo: 5, fixValue: "P1緯度");
                /// <summary>
                /// P2経度
                /// </summary>
                public static readonly CsvColumn P2Lon = new CsvColumnFix(columnNo: 6, fixValue: "P2経度");
                /// <summary>
                /// P2緯度
                /// </summary>
                public static readonly CsvColumn P2Lat = new CsvColumnFix(columnNo: 7, fixValue: "P2緯度");
                /// <summary>
                /// P3経度
                /// </summary>
                public static readonly CsvColumn P3Lon = new CsvColumnFix(columnNo: 8, fixValue: "P3経度");
                /// <summary>
                /// P3緯度
                /// </summary>
                public static readonly CsvColumn P3Lat = new CsvColumnFix(columnNo: 9, fixValue: "P3緯度");
                /// <summary>
                /// P4経度
                /// </summary>
                public static readonly CsvColumn P4Lon = new CsvColumnFix(columnNo: 10, fixValue: "P4経度");
                /// <summary>
                /// P4緯度
                /// </summary>
                public static readonly CsvColumn P4Lat = new CsvColumnFix(columnNo: 11, fixValue: "P4緯度");
            }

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
                    Col.Altitude,
                    Col.FloodDepth,
                    Col.FlowSpeed,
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
                /// 標高
                /// </summary>
                public static readonly CsvColumn Altitude = new CsvColumnReal(columnNo: 1);
                /// <summary>
                /// 浸水深
                /// </summary>
                public static readonly CsvColumn FloodDepth = new CsvColumnReal(columnNo: 2, min: 0);
                /// <summary>
                /// 流速
                /// </summary>
                public static readonly CsvColumn FlowSpeed = new CsvColumnReal(columnNo: 3, min: 0);
                /// <summary>
                /// P1経度
                /// </summary>
                public static readonly CsvColumn P1Lon = new CsvColumnLongitude(columnNo: 4);
                /// <summary>
                /// P1緯度
                /// </summary>
                public static readonly CsvColumn P1Lat = new CsvColumnLatitude(columnNo: 5);
                /// <summary>
                /// P2経度
                /// </summary>
                public static readonly CsvColumn P2Lon = new CsvColumnLongitude(columnNo: 6);
                /// <summary>
                /// P2緯度
                /// </summary>
                public static readonly CsvColumn P2Lat = new CsvColumnLatitude(columnNo: 7);
                /// <summary>
                /// P3経度
                /// </summary>
                public static readonly CsvColumn P3Lon = new CsvColumnLongitude(columnNo: 8);
                /// <summary>
                /// P3緯度
                /// </summary>
                public static readonly CsvColumn P3Lat = new CsvColumnLatitude(columnNo: 9);
                /// <summary>
                /// P4経度
                /// </summary>
                public static readonly CsvColumn P4Lon = new CsvColumnLongitude(columnNo: 10);
                /// <summary>
                /// P4緯度
                /// </summary>
                public static readonly CsvColumn P4Lat = new CsvColumnLatitude(columnNo: 11);
            }
        }
        #endregion constants
    }
}
