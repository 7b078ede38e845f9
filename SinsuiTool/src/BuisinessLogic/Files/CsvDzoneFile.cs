using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Files.Columns;
using SinsuiTool.BuisinessLogic.Files.Line;
using SinsuiTool.BuisinessLogic.Result;
using System.Collections.Generic;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// 家屋倒壊等氾濫想定区域ファイル(DZONE.CSV)クラス
    /// 0:メッシュ数ヘッダ, 1:メッシュ数, 2:データヘッダ, 3～:メッシュコード,区域区分,P1～P4の経度緯度
    /// </summary>
    internal class CsvDzoneFile : CsvFile
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        public const string FileName = "DZONE.CSV";

        /// <summary>
        /// Holds only the rows that passed validation, in the order they were checked.
        /// </summary>
        public List<DzoneMeshEntity> MeshEntities { get; set; } = new List<DzoneMeshEntity>();

        private int meshCount;

        public CsvDzoneFile(string filePath)
            : base(filePath)
        {
        }

        protected override List<FormatCheckResult> CheckFormatLines(string[] lines)
        {
            var results = base.CheckFormatLines(lines);
            // For example, a count of 5 with five rows, one of them invalid, gives 4 entities and
            // adds this NG result.
            if (this.meshCount != this.MeshEntities.Count())
            {
                results.Add(new FormatCheckResult(ResultCode.NG, "メッシュ数とメッシュ行数が一致しません。メッシュ数、メッシュ行のいずれかを修正してください。"));
            }
            return results;
        }

        protected override List<FormatCheckResult> CheckFormatLine(string[] cols)
        {
            if (this.currentLineNo == LineMeshCountHeader.LineInfo.LineNo)
            {
                return this.CheckFormatLine(cols, LineMeshCountHeader.LineInfo.ColCount, LineMeshCountHeader.LineInfo.ColInfos);
            }
            if (this.currentLineNo == LineMeshCount.LineInfo.LineNo)
            {
                var results = this.CheckFormatLine(cols, LineMeshCount.LineInfo.ColCount, LineMeshCount.LineInfo.ColInfos);
                if (this.IsOk(results))
                {
                    this.meshCount = int.Parse(cols[LineMeshCount.Col.MeshCount.ColumnNo]);
                }
                return results;
            }
            if (this.currentLineNo == LineDataHeader.LineInfo.LineNo)
            {
                return this.CheckFormatLine(cols, LineDataHeader.LineInfo.ColCount, LineDataHeader.LineInfo.ColInfos);
            }

            // Every line after the first three is treated as a mesh data row.
            var dataResults = this.CheckFormatLine(cols, LineData.LineInfo.ColCount, LineData.LineInfo.ColInfos);
            if (this.IsOk(dataResults))
            {
                // The values are parsed only after validation succeeds, so int.Parse and
                // double.Parse see text the column checks accepted.
                this.MeshEntities.Add(new DzoneMeshEntity
                {
                    MeshCode = cols[LineData.Col.MeshCode.ColumnNo],
                    ZoneType = int.Parse(cols[LineData.Col.ZoneType.ColumnNo]),
                    P1Coordinate = new CoordinateEntity { Lon = double.Parse(cols[LineData.Col.P1Lon.ColumnNo]), Lat = double.Parse(cols[LineData.Col.P1Lat.ColumnNo]) },
                    P2Coordinate = new CoordinateEntity { Lon = double.Parse(cols[LineData.Col.P2Lon.ColumnNo]), Lat = double.Parse(cols[LineData.Col.P2Lat.ColumnNo]) },
                    P3Coordinate = new CoordinateEntity { Lon = double.Parse(cols[LineData.Col.P3Lon.ColumnNo]), Lat = double.Parse(cols[LineData.Col.P3Lat.ColumnNo]) },
                    P4Coordinate = new CoordinateEntity { Lon = double.Parse(cols[LineData.Col.P4Lon.ColumnNo]), Lat = double.Parse(cols[LineData.Col.P4Lat.ColumnNo]) },
                });
            }
            return dataResults;
        }

        #region 行情報

        protected class LineMeshCountHeader
        {
            public static readonly CsvLine LineInfo = new CsvLine(lineNo: 0, colCount: 1, colInfos: new List<CsvColumn> { Col.Label });

            public class Col
            {
                public static readonly CsvColumn Label = new CsvColumnFix(columnNo: 0, fixValue: "メッシュ数");
            }
        }

        protected class LineMeshCount
        {
            public static readonly CsvLine LineInfo = new CsvLine(lineNo: 1, colCount: 1, colInfos: new List<CsvColumn> { Col.MeshCount });

            public class Col
            {
                public static readonly CsvColumn MeshCount = new CsvColumnInt(0, 1, null, 1, null);
            }
        }

        protected class LineDataHeader
        {
            /// <summary>
            /// The header labels are turned into fixed-value columns numbered by their position, 0
            /// to 9.
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(
                lineNo: 2,
                colCount: 10,
                colInfos: new string[] { "メッシュコード", "区域区分", "P1経度", "P1緯度", "P2経度", "P2緯度", "P3経度", "P3緯度", "P4経度", "P4緯度" }
                    .Select((label, i) => (CsvColumn)new CsvColumnFix(i, label)).ToList());
        }

        protected class LineData
        {
            public static readonly CsvLine LineInfo = new CsvLine(
                lineNo: 3,
                colCount: LineDataHeader.LineInfo.ColCount,
                colInfos: new List<CsvColumn>
                {
                    Col.MeshCode, Col.ZoneType,
                    Col.P1Lon, Col.P1Lat, Col.P2Lon, Col.P2Lat, Col.P3Lon, Col.P3Lat, Col.P4Lon, Col.P4Lat
                });

            public class Col
            {
                public static readonly CsvColumn MeshCode = new CsvColumnMeshCode(columnNo: 0);
                public static readonly CsvColumn ZoneType = new CsvColumnInt(1, 1, 1, 0, null);
                public static readonly CsvColumn P1Lon = new CsvColumnLongitude(columnNo: 2);
                public static readonly CsvColumn P1Lat = new CsvColumnLatitude(columnNo: 3);
                public static readonly CsvColumn P2Lon = new CsvColumnLongitude(columnNo: 4);
                public static readonly CsvColumn P2Lat = new CsvColumnLatitude(columnNo: 5);
                public static readonly CsvColumn P3Lon = new CsvColumnLongitude(columnNo: 6);
                public static readonly CsvColumn P3Lat = new CsvColumnLatitude(columnNo: 7);
                public static readonly CsvColumn P4Lon = new CsvColumnLongitude(columnNo: 8);
                public static readonly CsvColumn P4Lat = new CsvColumnLatitude(columnNo: 9);
            }
        }

        #endregion 行情報
    }
}
