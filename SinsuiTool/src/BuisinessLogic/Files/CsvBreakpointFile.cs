using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Files.Columns;
using SinsuiTool.BuisinessLogic.Files.Line;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// 破堤点ファイル(BREAK_POINT.CSV)クラス
    /// 0:座標ヘッダ, 1:経度,緯度,シンボルマーク番号, 2:データヘッダ, 3:最大値データ,
    /// 4:浸水深データ数ヘッダ, 5:浸水深データ数, 6:データヘッダ, 7～:浸水深データ(名称,レイヤー名,ファイル名)
    /// </summary>
    internal class CsvBreakpointFile : CsvFile
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        public const string FileName = "BREAK_POINT.CSV";

        /// <summary>
        /// 破堤点情報(最大値データを含む浸水深データ一覧)
        /// </summary>
        public BreakPointEntity Entity { get; set; } = new BreakPointEntity();

        private int dataCount;

        private int dataLineCount;

        public CsvBreakpointFile(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// 浸水深データファイル名の一覧(最大値データを含む)を取得する。
        /// </summary>
        /// <exception cref="SinsuiToolException"></exception>
        public static List<string> LoadDataCsvList(string path)
        {
            var lines = File.ReadAllLines(path, Enc);
            if (lines.Length < LineData.LineInfo.LineNo + 1)
            {
                throw new SinsuiToolException() { ErrorMessage = $"{Msg.DataLineNotExist}[{path}]" };
            }

            // The max-value row comes first, then every line from 7 to the end. For a 10-line file
            // this gives 3, 7, 8 and 9.
            var lineNos = new List<int> { LineMaxData.LineInfo.LineNo };
            lineNos.AddRange(Enumerable.Range(LineData.LineInfo.LineNo, lines.Length - LineData.LineInfo.LineNo));

            var files = new List<string>();
            foreach (var lineNo in lineNos)
            {
                // Only the file-name column is read. If it is missing or empty, the whole call
                // fails with that line's text, and no partial list is returned.
                var file = GetColumn(lines[lineNo], LineData.Col.FileName.ColumnNo, Delimiter);
                if (string.IsNullOrEmpty(file))
                {
                    throw new SinsuiToolException() { ErrorMessage = CreateErrorMessage(lineNo, lines[lineNo], Msg.FileColNotExist, path) };
                }
                files.Add(file);
            }
            return files;
        }

        protected override List<FormatCheckResult> CheckFormatLines(string[] lines)
        {
            // dataCount and dataLineCount are filled inside CheckFormatLine, so the comparison is
            // only meaningful after base.CheckFormatLines has run every line through it.
            var results = base.CheckFormatLines(lines);
            // For example, a declared count of 2 with three data rows adds one NG result on top of
            // any per-line results.
            if (this.dataCount != this.dataLineCount)
            {
                results.Add(new FormatCheckResult(ResultCode.NG, "浸水深データ数と浸水深データ行数が一致しません。浸水深データ数、浸水深データ行のいずれかを修正してください。"));
            }
            return results;
        }

        protected override List<FormatCheckResult> CheckFormatLine(string[] cols)
        {
            if (currentLineNo == LineCoordinateHeader.LineInfo.LineNo)
            {
                return CheckFormatLine(cols, LineCoordinateHeader.LineInfo.ColCount, LineCoordinateHeader.LineInfo.ColInfos);
            }
            if (currentLineNo == LineCoordinate.LineInfo.LineNo)
            {
                var results = CheckFormatLine(cols, LineCoordinate.LineInfo.ColCount, LineCoordinate.LineInfo.ColInfos);
                // The values are parsed only after the column checks pass, so double.Parse and
                // int.Parse see text that is already validated. A failed line leaves the earlier
                // Entity values in place.
                if (IsOk(results))
                {
                    Entity.BreakpointCoordinate = new CoordinateEntity
                    {
                        Lon = double.Parse(cols[LineCoordinate.Col.Lon.ColumnNo]),
                        Lat = double.Parse(cols[LineCoordinate.Col.Lat.ColumnNo])
                    };
                    // The symbol number is cast straight to the SymbolMark enum.
                    Entity.SymbolMarkNo = (SymbolMark)int.Parse(cols[LineCoordinate.Col.Symbol.ColumnNo]);
                }
                return results;
            }
            if (currentLineNo == LineDataHeader.LineInfo.LineNo || currentLineNo == LineData.LineInfo.LineNo - 1)
            {
                return CheckFormatLine(cols, LineDataHeader.LineInfo.ColCount, LineDataHeader.LineInfo.ColInfos);
            }
            if (currentLineNo == LineCountHeader.LineInfo.LineNo)
            {
                return CheckFormatLine(cols, LineCountHeader.LineInfo.ColCount, LineCountHeader.LineInfo.ColInfos);
            }
            if (currentLineNo == LineCount.LineInfo.LineNo)
            {
                var results = CheckFormatLine(cols, LineCount.LineInfo.ColCount, LineCount.LineInfo.ColInfos);
                if (IsOk(results))
                {
                    this.dataCount = int.Parse(cols[LineCount.Col.Count.ColumnNo]);
                }
                return results;
            }

            // 最大値データ行・浸水深データ行
            if (currentLineNo != LineMaxData.LineInfo.LineNo)
            {
                this.dataLineCount++;
            }
            var dataResults = CheckFormatLine(cols, LineData.LineInfo.ColCount, LineData.LineInfo.ColInfos);
            if (IsOk(dataResults))
            {
                // The max-value row and the data rows are all added to FloodDatas, in the order
                // the lines are checked. Rows that fail are left out.
                Entity.FloodDatas.Add(new BpEntity
                {
                    Name = cols[LineData.Col.Name.ColumnNo],
                    LayerName = cols[LineData.Col.LayerName.ColumnNo],
                    FileName = cols[LineData.Col.FileName.ColumnNo]
                });
            }
            return dataResults;
        }

        #region 行情報

        protected class LineCoordinateHeader
        {
            public static readonly CsvLine LineInfo = new CsvLine(0, 3, new List<CsvColumn> { Col.Lon, Col.Lat, Col.Symbol });

            public class Col
            {
                public static readonly CsvColumn Lon = new CsvColumnFix(0, "破堤点座標_経度");
                public static readonly CsvColumn Lat = new CsvColumnFix(1, "破堤点座標_緯度");
                public static readonly CsvColumn Symbol = new CsvColumnFix(2, "シンボルマーク番号");
            }
        }

        protected class LineCoordinate
        {
            public static readonly CsvLine LineInfo = new CsvLine(1, 3, new List<CsvColumn> { Col.Lon, Col.Lat, Col.Symbol });

            public class Col
            {
                public static readonly CsvColumn Lon = new CsvColumnLongitude(0);
                public static readonly CsvColumn Lat = new CsvColumnLatitude(1);
                public static readonly CsvColumn Symbol = new CsvColumnInt(2, 1, 1, 0, 4);
            }
        }

        protected class LineDataHeader
        {
            public static readonly CsvLine LineInfo = new CsvLine(2, 3, new List<CsvColumn> { Col.Name, Col.LayerName, Col.FileName });

            public class Col
            {
                public static readonly CsvColumn Name = new CsvColumnFix(0, "名称");
                public static readonly CsvColumn LayerName = new CsvColumnFix(1, "レイヤー名");
                public static readonly CsvColumn FileName = new CsvColumnFix(2, "浸水深データファイル名");
            }
        }

        protected class LineMaxData
        {
            /// <summary>
            /// Only the line number and column count are given. CheckFormatLine checks this row
            /// with LineData's column rules.
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(3, 3);
        }

        protected class LineCountHeader
        {
            public static readonly CsvLine LineInfo = new CsvLine(4, 1, new List<CsvColumn> { Col.Count });

            public class Col
            {
                public static readonly CsvColumn Count = new CsvColumnFix(0, "浸水深データ数");
            }
        }

        protected class LineCount
        {
            public static readonly CsvLine LineInfo = new CsvLine(5, 1, new List<CsvColumn> { Col.Count });

            public class Col
            {
                public static readonly CsvColumn Count = new CsvColumnInt(0, 1, null, 0, null);
            }
        }

        protected class LineData
        {
            public static readonly CsvLine LineInfo = new CsvLine(7, 3, new List<CsvColumn> { Col.Name, Col.LayerName, Col.FileName });

            public class Col
            {
                public static readonly CsvColumn Name = new CsvColumnStr(0, 1, 50, true, true, null);
                public static readonly CsvColumn LayerName = new CsvColumnStr(1, 1, 50, true, true, null);
                /// <summary>
                /// The regex requires the name to end in ".csv" in any letter case.
                /// </summary>
                public static readonly CsvColumn FileName = new CsvColumnStr(2, 5, 100, true, false, @"\.[Cc][Ss][Vv]$");
            }
        }

        #endregion 行情報

        private class Msg
        {
            public const string DataLineNotExist = "破堤点ファイルの浸水深データ行がありません。";
            public const string FileColNotExist = "破堤点ファイルに浸水深データファイル名列がありません。";
        }
    }
}
