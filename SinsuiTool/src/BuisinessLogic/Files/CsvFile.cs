/*
 * Base for fixed-layout comma-separated files read as code page 932. CheckFormatFile reads every
 * line of the path given at construction, and CheckFormatLines walks those lines. It splits each
 * line into trimmed columns and passes them to the virtual CheckFormatLine, which a subclass
 * supplies. While that loop runs, currentLineNo and currentLineValue hold the line being checked,
 * so an override can choose its rules by line number, and each result it returns is stamped with
 * both afterwards. The protected helpers check column counts, hand per-column checks to column
 * descriptors, fetch lines or columns by index (null when absent) and build one-based error
 * messages.
 */
using SinsuiTool.BuisinessLogic.Result;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// csvファイル
    /// </summary>
    class CsvFile : FileBase
    {
        /// <summary>
        /// Code page 932 is the Windows Japanese (Shift_JIS) code page; both the format check and
        /// CsvMetadataFile.LoadBreakPoints read files with it.
        /// </summary>
        protected static Encoding Enc { get { return Encoding.GetEncoding(932); } }
        public const string Extension = ".CSV";

        /// <summary>
        /// 区切りを取得
        /// </summary>
        protected static char Delimiter { get { return ','; } }

        /// <summary>
        /// 処理中行番号
        /// </summary>
        protected int currentLineNo = -1;

        /// <summary>
        /// 処理中行値
        /// </summary>
        protected string currentLineValue = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath"></param>
        public CsvFile(string filePath)
            : base(filePath)
        {
        }

        public override List<FormatCheckResult> CheckFormatFile(string filePath)
        {
            // Reads currentFilePath, the path passed to the constructor, not the filePath
            // argument; FileBase.CheckFormat passes that same value here.
            var lines = File.ReadAllLines(currentFilePath, Enc);
            return CheckFormatLines(lines);
        }

        protected virtual List<FormatCheckResult> CheckFormatLines(string[] lines)
        {
            var allResults = new List<FormatCheckResult>();

            // currentLineNo is a field rather than a local so that overrides of CheckFormatLine
            // can see which zero-based line they are checking; after the loop it equals
            // lines.Length.
            for (currentLineNo = 0; currentLineNo < lines.Length; currentLineNo++)
            {
                currentLineValue = lines[currentLineNo];

                //行ごとのフォーマットチェック
                var cols = GetColumns(currentLineValue);
                // The result must be a list, possibly empty, because ForEach and AddRange are
                // called on it; the base CheckFormatLine returns null, so a subclass has to
                // override it.
                var rsCheckEachLine = CheckFormatLine(cols);

                rsCheckEachLine.ForEach(lr =>
                {
                    // LineNo stays zero-based here, the same as currentLineNo.
                    lr.LineNo = currentLineNo;
                    lr.LineValue = currentLineValue;
                });
                allResults.AddRange(rsCheckEachLine);
            }
            return allResults;
        }

        protected virtual List<FormatCheckResult> CheckFormatLine(string[] cols)
        {
            return null;
        }

        /// <summary>
        /// Checks only the column count: the list is empty when the line has at least
        /// expectedColCount columns, and otherwise holds the single NG result.
        /// </summary>
        protected List<FormatCheckResult> CheckFormatLine(string[] cols, int expectedColCount)
        {
            List<FormatCheckResult> results = new List<FormatCheckResult>();

            //列数チェック
            var rsColNumCheck = CheckColCount(cols, expectedColCount);
            if (rsColNumCheck.Result != ResultCode.OK)
            {
                results.Add(rsColNumCheck);

                return results;
            }
            return results;
        }

        /// <summary>
        /// 行のフォーマットチェック
        /// </summary>
        /// <param name="cols"></param>
        /// <param name="expectedColCount">列数</param>
        /// <param name="colInfos"></param>
        /// <returns></returns>
        protected List<FormatCheckResult> CheckFormatLine(string[] cols, int expectedColCount, List<Columns.CsvColumn> colInfos)
        {
            List<FormatCheckResult> results = new List<FormatCheckResult>();

            //列数チェック
            var rsColNumCheck = CheckColCount(cols, expectedColCount);
            // Column checks are skipped when there are too few columns, so cols[i] below never
            // reads past the end of the array.
            if (rsColNumCheck.Result != ResultCode.OK)
            {
                results.Add(rsColNumCheck);

                return results;
            }
            else
            {
                // Only the first expectedColCount columns are checked and extra columns pass.
                // Single throws unless exactly one descriptor in colInfos has ColumnNo i, so
                // colInfos must number its columns 0 to expectedColCount - 1 without gaps or
                // repeats.
                for (int i = 0; i < expectedColCount; i++)
                {
                    //桁数チェック
                    var rsEachCol = colInfos.Single(ci => ci.ColumnNo == i).CheckFormat(cols[i]);
                    results.AddRange(rsEachCol);
                }
            }

            return results;
        }

        /// <summary>
        /// 行を取得
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="lineNo"></param>
        /// <returns></returns>
        protected static string GetLine(string[] lines, int lineNo)
        {
            // Returns null for a line past the end: with 7 lines, lineNo 6 returns the last line,
            // while lineNo 7 gives 7 < 8 and so returns null.
            if (lines.Length < lineNo + 1)
            {
                return null;
            }
            return lines[lineNo];
        }

        /// <summary>
        /// 列を取得
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        protected static string[] GetColumns(string line)
        {
            return GetColumns(line, Delimiter);
        }

        protected static string[] GetColumns(string line, char delimiter)
        {
            // Splits on every delimiter with no quote handling and trims each value, so " BP001 "
            // becomes "BP001". An empty line gives one empty column.
            return line.Split(delimiter).Select(col => col.Trim()).ToArray();
        }

        /// <summary>
        /// 列を取得
        /// </summary>
        /// <param name="line"></param>
        /// <param name="colNo"></param>
        /// <param name="delimiter"></param>
        /// <returns></returns>
        protected static string GetColumn(string line, int colNo, char delimiter)
        {
            var cols = GetColumns(line, delimiter);
            // Null means the column is absent, which is not the same as an empty string for a
            // column that exists but is blank; "a" has one column, so colNo 1 gives null, while
            // "a," gives "".
            if (cols.Length < colNo + 1)
            {
                return null;
            }
            return cols[colNo];
        }

        /// <summary>
        /// 列数チェック
        /// </summary>
        /// <param name="cols"></param>
        /// <param name="expected"></param>
        protected FormatCheckResult CheckColCount(string[] cols, int expected)
        {
            // Only too few columns fail: with expected 3, "a,b" gives NG with a message asking for
            // 3 columns, while "a,b,c,d" passes.
            if (cols.Length < expected)
            {
                return new FormatCheckResult(ResultCode.NG,
                                                string.Format("列数は{0}にしてください。", expected));
            }
            return new FormatCheckResult(ResultCode.OK);
        }

        /// <summary>
        /// エラーメッセージを作成
        /// </summary>
        /// <param name="lineNo"></param>
        /// <param name="line"></param>
        /// <param name="msg"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        protected static string CreateErrorMessage(int lineNo, string line, string msg, string filePath)
        {
            // Converts the zero-based index to the one-based number shown to users: lineNo 6, msg
            // M, line L and path P give "7行目:M(L)[P]".
            int lineno = lineNo + 1;
            return string.Format("{0}行目:{1}({2})[{3}]", lineno, msg, line, filePath);
        }
    }
}
