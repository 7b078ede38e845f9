/*
 * Reads and validates the CSV that ties each breakpoint number to a nearby water level station.
 * The first line is a header checked only for six columns, and every later line is a data row
 * checked against six column definitions. The static LoadBreakPoints reads the file directly and
 * throws on the first bad breakpoint number. The CheckFormatLine override runs per line from the
 * base class and collects valid numbers into Breakpoints, so that list grows across calls on the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using static SinsuiTool.BuisinessLogic.Files.CsvWlStationFile;
using SinsuiTool.BuisinessLogic.Files.Columns;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using SinsuiTool.Utility;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// 破堤点と水位観測所の関係データファイルクラス
    /// </summary>
    internal class CsvWlStationFile : CsvFile
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        public const string FileName = "WL_STATION.CSV";

        /// <summary>
        /// 破堤点Noのリスト
        /// </summary>
        public List<string> Breakpoints { get; set; } = new List<string>();

        #region ヘッダコメント

        protected class LineHeader
        {
            public static readonly Line.CsvLine LineInfo = new Line.CsvLine(lineNo: 0, colCount: 6);
        }

        #endregion

        #region データ行

        protected class LineData
        {
            public static readonly Line.CsvLine LineInfo = new Line.CsvLine(
                lineNo: 1
                , colCount: 6
                , colInfos: new List<CsvColumn>{ Col.BreakpointNo, Col.Observatory, Col.RiverName
                    , Col.Position, Col.Office, Col.ObservatoryNo }
                );

            /// <summary>
            /// 破堤点と水位観測所の関係データファイル列情報リスト
            /// </summary>
            public class Col
            {
                // 破堤点No列
                public static readonly CsvColumn BreakpointNo = new CsvColumnStr(
                    no: 0
                    , minLen: 5, maxLen: 5
                    , narrow: true, wide: false
                    , format: @"^BP[0-9]{3}$");

                // 近くの観測所名列
                public static readonly CsvColumn Observatory = new CsvColumnStr(
                    no: 1
                    , minLen: 0, maxLen: 24
                    , narrow: false, wide: true
                    , format: null);

                // 水系・河川名列
                public static readonly CsvColumn RiverName = new CsvColumnStr(
                    no: 2
                    , minLen: 0, maxLen: 24
                    , narrow: false, wide: true
                    , format: null);

                // 決壊位置列
                public static readonly CsvColumn Position = new CsvColumnStr(
                    no: 3
                    , minLen: 0, maxLen: 20
                    , narrow: true, wide: true
                    , format: null);

                // 近くの観測所所管事務所列
                public static readonly CsvColumn Office = new CsvColumnInt(
                    no: 4
                    , minLen: 0, maxLen: 5
                    , minVal: 1, maxVal: null);

                // 所管観測所局番列
                public static readonly CsvColumn ObservatoryNo = new CsvColumnInt(
                    no: 5
                    , minLen: 0, maxLen: 5
                    , minVal: 1, maxVal: null);
            }
        }

        #endregion

        /// <summary>
        /// Messages for the exceptions thrown by LoadBreakPoints.
        /// </summary>
        private class Msg
        {
            public const string DataLineNotExist = "破堤点と水位観測所の関係データファイルのデータ行がありません。";
            public const string DataFileColNotExist = "破堤点と水位観測所の関係データファイルに破堤点No列がありません。";
            public const string DataError = "破堤点と水位観測所の関係データファイルの破堤点Noが不正です。";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public CsvWlStationFile(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// 破堤点と水位観測所の関係データファイル情報リストを取得する。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <exception cref="SinsuiToolException"></exception>
        public static List<string> LoadBreakPoints(string path)
        {
            List<string> breakpoints = new List<string>();

            // The whole file is read into memory with the shared CSV encoding before any row is
            // checked.
            string[] lines = File.ReadAllLines(path, CsvFile.Enc);

            // Fewer than two lines means there is no data row, so a file holding only the header
            // is rejected.
            if (lines.Length < LineData.LineInfo.LineNo + 1)
            {
                // データ行がありません。
                throw new SinsuiToolException()
                {
                    ErrorMessage = $"{Msg.DataLineNotExist}[{path}]"
                };
            }

            // Header line numbers are kept as an array so Contains can test each index.
            int[] headerNoList = { LineHeader.LineInfo.LineNo };

            // breakpointsの値を取得
            for (var i = 0; i < lines.Length; i++)
            {
                // Only the header line is skipped; every other line must yield a valid breakpoint
                // number.
                if (headerNoList.Contains(i))
                    continue;

                var line = lines[i];

                var bpColStr = GetColumn(line, LineData.Col.BreakpointNo.ColumnNo, CsvFile.Delimiter);

                // A null column is reported as a missing breakpoint column, separately from an
                // empty or badly formed value.
                if (bpColStr == null)
                {
                    // 破堤点No列がありません。
                    throw new SinsuiToolException()
                    {
                        ErrorMessage = CreateErrorMessage(i, line, Msg.DataFileColNotExist, path)
                    };
                }

                // Validity here comes from Util.IsBpFolderName rather than from the column
                // definition's length and pattern checks.
                if (string.IsNullOrEmpty(bpColStr) || !Util.IsBpFolderName(bpColStr))
                {
                    // 破堤点Noが不正です。
                    throw new SinsuiToolException()
                    {
                        ErrorMessage = CreateErrorMessage(i, line, Msg.DataError, path)
                    };
                }

                breakpoints.Add(bpColStr);
            }

            return breakpoints;
        }

        /// <summary>
        /// 1行形式チェックを行う。
        /// </summary>
        /// <param name="cols">カラム</param>
        /// <returns>形式エラー情報リスト</returns>
        protected override List<FormatCheckResult> CheckFormatLine(string[] cols)
        {
            // ヘッダ行定義
            if (currentLineNo == LineHeader.LineInfo.LineNo)
            {
                // currentLineNo, held by the base class, decides whether the header or the data
                // definition applies.
                return CheckFormatLine(cols, LineHeader.LineInfo.ColCount);
            }

            var formatErrorResults = CheckFormatLine(cols, LineData.LineInfo.ColCount, LineData.LineInfo.ColInfos);

            // A row is added only when all six columns pass, so Breakpoints holds just the numbers
            // of fully valid rows, such as "BP012".
            if (IsOk(formatErrorResults))
            {
                // 破堤点を追加
                Breakpoints.Add(cols[LineData.Col.BreakpointNo.ColumnNo]);
            }
            else
            {
                // Errors in the breakpoint column get one message naming the expected "BP000"
                // form, whichever stage failed; errors in other columns keep their own text.
                formatErrorResults
                    .Where(r => r.ColNo == LineData.Col.BreakpointNo.ColumnNo)
                    .ToList()
                    .ForEach(r => r.Message = "\"BP000\"形式で入力してください。");
            }

            return formatErrorResults;
        }
    }
}
