/*
 * Validates and reads a metadata CSV with a fixed row layout: row 0 is a header, row 1 a file
 * identifier, rows 2 to 5 the west, east, south and north bounds, row 6 a folder count, and from
 * row 7 one row per folder. During CsvFile's line loop, CheckFormatLine picks each row's rules
 * from currentLineNo and, once the row passes, stores its value in Entity. The range of folder
 * rows comes from Entity.FolderCount, so it depends on row 6 having been read earlier in the same
 * pass. After the loop, the folder count is compared with the folders collected. The static
 * LoadBreakPoints reads only the folder names and throws SinsuiToolException at the first problem
 * instead of collecting results.
 */
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Files.Columns;
using SinsuiTool.BuisinessLogic.Files.Line;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using SinsuiTool.Utility;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// metadataファイル
    /// </summary>
    class CsvMetadataFile : CsvFile
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        public const string FileName = "METADATA.CSV";

        /// <summary>
        /// エンティティ
        /// </summary>
        public MetadataEntity Entity { get; set; } = new MetadataEntity();


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath"></param>
        public CsvMetadataFile(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// METADATAからBPフォルダを抜き出す
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> LoadBreakPoints(string path)
        {
            // Folder names in file order, starting from row 7.
            List<string> folderInfos = new List<string>();

            // Static, so it reads the path argument directly; nothing here depends on an earlier
            // format check or on Entity.
            var lines = File.ReadAllLines(path, Enc);

            //フォルダ数
            int folderCount = GetFolderCount(lines, path);

            //フォルダ名
            var exceptLineNos = new int[] {LineHeader.LineInfo.LineNo,
                                            LineFileIdentifier.LineInfo.LineNo,
                                            LineIdentifierInfoWest.LineInfo.LineNo,
                                            LineIdentifierInfoEast.LineInfo.LineNo,
                                            LineIdentifierInfoSouth.LineInfo.LineNo,
                                            LineIdentifierInfoNorth.LineInfo.LineNo,
                                            LineFolderCount.LineInfo.LineNo
                                            };
            // Reads exactly folderCount rows from row 7: a count of 3 reads rows 7, 8 and 9, and
            // any rows after those are ignored. A count of zero or below runs no iteration and
            // returns an empty list, since GetFolderCount accepts any integer.
            for (int lineNo = LineBpFolder.LineInfo.LineNo; lineNo < LineBpFolder.LineInfo.LineNo + folderCount; lineNo++)
            {
                // Row numbers listed in exceptLineNos, the fixed rows 0 to 6, are not read as
                // folders.
                if (!exceptLineNos.Contains(lineNo))
                {
                    // Too few rows for the count: with a count of 3, a 9-row file has no row 9, so
                    // 9 < 10 throws, and the message carries only the path.
                    if (lines.Length < lineNo + 1)
                    {
                        //処理エラー
                        throw new SinsuiToolException() { ErrorMessage = string.Format(Msg.FolderNotSameCount, path) };
                    }
                    var line = lines[lineNo];
                    // Column 1 holds the folder name; GetColumn trims it and returns null only
                    // when the row has no second column, for example a row with no comma.
                    var folderName = GetColumn(line, LineBpFolder.Col.Item.ColumnNo, Delimiter);
                    if (folderName == null)
                    {
                        //処理エラー
                        throw new SinsuiToolException { ErrorMessage = CreateErrorMessage(lineNo, line, Msg.FolderColNotExist, path) };
                    }
                    // Util.IsBpFolderName decides what counts as a folder name here; only the name
                    // is checked, and the description in column 2 is never read on this path.
                    if (string.IsNullOrEmpty(folderName) || !Util.IsBpFolderName(folderName))
                    {
                        //処理エラー
                        throw new SinsuiToolException() { ErrorMessage = CreateErrorMessage(lineNo, line, Msg.FolderError, path) };
                    }
                    folderInfos.Add(folderName);
                }
            }

            return folderInfos;
        }

        /// <summary>
        /// Format確認
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        protected override List<FormatCheckResult> CheckFormatLines(string[] lines)
        {
            // The base pass runs CheckFormatLine on every row, which fills Entity.FolderCount and
            // Entity.BpFolders before the comparison below.
            var rs = base.CheckFormatLines(lines);

            // BpFolders only receives rows that passed their checks, so a failing folder row also
            // sets off this mismatch, as does a file with fewer folder rows than the count. For
            // example, a count of 3 with rows 7 and 9 valid and row 8 bad gives 2, and this NG is
            // added on top of row 8's own results.
            if (Entity.FolderCount != Entity.BpFolders.Count())
            {
                rs.Add(new FormatCheckResult(ResultCode.NG, "フォルダ説明個数とフォルダ説明行数が一致しません。" +
                                                                "フォルダ説明個数、フォルダ説明行のいずれかを修正してください。"));
            }

            return rs;
        }

        /// <summary>
        /// フォーマットチェック
        /// </summary>
        /// <param name="cols"></param>
        /// <returns></returns>
        protected override List<FormatCheckResult> CheckFormatLine(string[] cols)
        {
            // Rows that match no branch, such as rows after the last folder row, keep this empty
            // list and so are accepted without checks.
            var results = new List<FormatCheckResult>();

            // Branches compare currentLineNo against the zero-based row numbers held by the nested
            // line classes: header 0, file identifier 1, bounds 2 to 5, folder count 6, folders
            // from 7.
            if (currentLineNo == LineHeader.LineInfo.LineNo)
            {
                results = CheckFormatLine(cols, LineHeader.LineInfo.ColCount, LineHeader.LineInfo.ColInfos);
            }
            else if (currentLineNo == LineFileIdentifier.LineInfo.LineNo)
            {
                results = CheckFormatLine(cols, LineFileIdentifier.LineInfo.ColCount, LineFileIdentifier.LineInfo.ColInfos);

                // Values are copied into Entity only after every column check on the row has
                // passed, so the parse calls in these branches read text the column descriptors
                // have already accepted.
                if (IsOk(results))
                {
                    //ファイル識別子
                    Entity.FileIdentifier = cols[LineFileIdentifier.Col.Input.ColumnNo];
                }
            }
            else if (currentLineNo == LineIdentifierInfoWest.LineInfo.LineNo)
            {
                results = CheckFormatLine(cols, LineIdentifierInfoWest.LineInfo.ColCount, LineIdentifierInfoWest.LineInfo.ColInfos);

                // On a failing row the bound is not written, so Entity keeps its previous value
                // for it.
                if (IsOk(results))
                {
                    Entity.IdentifierInfoWest = double.Parse(cols[LineIdentifierInfoWest.Col.Input.ColumnNo]);
                }
            }
            else if (currentLineNo == LineIdentifierInfoEast.LineInfo.LineNo)
            {
                results = CheckFormatLine(cols, LineIdentifierInfoEast.LineInfo.ColCount, LineIdentifierInfoEast.LineInfo.ColInfos);

                if (IsOk(results))
                {
                    Entity.IdentifierInfoEast = double.Parse(cols[LineIdentifierInfoEast.Col.Input.ColumnNo]);
                }
            }
            else if (currentLineNo == LineIdentifierInfoSouth.LineInfo.LineNo)
            {
                results = CheckFormatLine(cols, LineIdentifierInfoSouth.LineInfo.ColCount, LineIdentifierInfoSouth.LineInfo.ColInfos);

                if (IsOk(results))
                {
                    Entity.IdentifierInfoSouth = double.Parse(cols[LineIdentifierInfoSouth.Col.Input.ColumnNo]);
                }
            }
            else if (currentLineNo == LineIdentifierInfoNorth.LineInfo.LineNo)
            {
                results = CheckFormatLine(cols, LineIdentifierInfoNorth.LineInfo.ColCount, LineIdentifierInfoNorth.LineInfo.ColInfos);

                if (IsOk(results))
                {
                    Entity.IdentifierInfoNorth = double.Parse(cols[LineIdentifierInfoNorth.Col.Input.ColumnNo]);
                }
            }
            else if (currentLineNo == LineFolderCount.LineInfo.LineNo)
            {
                results = CheckFormatLine(cols, LineFolderCount.LineInfo.ColCount, LineFolderCount.LineInfo.ColInfos);

                // FolderCount set here decides which later rows the folder branch treats as folder
                // rows; if this row fails, FolderCount keeps its previous value and the folder
                // range follows that.
                if (IsOk(results))
                {
                    // int.Parse runs only on text that CsvColumnInt has already accepted.
                    Entity.FolderCount = int.Parse(cols[LineFolderCount.Col.Input.ColumnNo]);
                }
            }
            else if (currentLineNo >= LineBpFolder.LineInfo.LineNo && currentLineNo < LineBpFolder.LineInfo.LineNo + Entity.FolderCount)
            {
                // Rows 7 up to 7 + FolderCount - 1 are folder rows: with FolderCount 2, rows 7 and
                // 8 are checked here and row 9 falls through with no checks.
                results = CheckFormatLine(cols, LineBpFolder.LineInfo.ColCount, LineBpFolder.LineInfo.ColInfos);

                if (IsOk(results))
                {
                    // Name comes from column 1 and Description from column 2, both already trimmed
                    // by GetColumns.
                    Entity.BpFolders.Add(new BpFolderEntity()
                    {
                        Name = cols[LineBpFolder.Col.Item.ColumnNo],
                        Description = cols[LineBpFolder.Col.Input.ColumnNo]
                    });
                }
                else
                {
                    // On a failing folder row, every result for column 1 gets its message replaced
                    // with the BP000 format hint, whatever the column check reported; results for
                    // other columns keep their own messages.
                    results.Where(r => r.ColNo == LineBpFolder.Col.Item.ColumnNo).ToList().ForEach(r => { r.Message = "\"BP000\"形式で入力してください。"; });
                }
            }

            // LineNo and LineValue on each result are filled in afterwards by
            // CsvFile.CheckFormatLines.
            return results;
        }

        /// <summary>
        /// フォルダ数を入力
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static int GetFolderCount(string[] lines, string filePath)
        {
            //フォルダ数
            var lineFolderCount = GetLine(lines, LineFolderCount.LineInfo.LineNo);
            // GetLine returns null when the file has fewer than 7 rows; this message names neither
            // the row nor the path, unlike the ones built by CreateErrorMessage.
            if (lineFolderCount == null)
            {
                //処理エラー
                throw new SinsuiToolException() { ErrorMessage = Msg.FolderCountLineNotExist };
            }
            var folderCountTxt = GetColumn(lineFolderCount, LineFolderCount.Col.Input.ColumnNo, Delimiter);
            // Null when row 6 has no third column.
            if (folderCountTxt == null)
            {
                //処理エラー
                throw new SinsuiToolException { ErrorMessage = CreateErrorMessage(LineFolderCount.LineInfo.LineNo, lineFolderCount, Msg.FolderCountColNotExist, filePath) };
            }
            int folderCount;
            // TryParse works on the trimmed text, so " 3 " gives 3, while "3.0" or an empty value
            // throws FolderCountError; no range check is made here.
            if (!int.TryParse(folderCountTxt, out folderCount))
            {
                //処理エラー
                throw new SinsuiToolException() { ErrorMessage = CreateErrorMessage(LineFolderCount.LineInfo.LineNo, lineFolderCount, Msg.FolderCountError, filePath) };
            }

            return folderCount;
        }

        #region 行情報

        /// <summary>
        /// ヘッダ
        /// </summary>
        protected class LineHeader
        {
            /// <summary>
            /// 情報
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(0, 3, new List<CsvColumn>() { Col.Class, Col.Item, Col.Input }
            );

            /// <summary>
            /// 列情報
            /// </summary>
            public class Col
            {
                /// <summary>
                /// 区分
                /// </summary>
                public static readonly CsvColumn Class = new CsvColumnFix(0, "区分");
                /// <summary>
                /// 項目
                /// </summary>
                public static readonly CsvColumn Item = new CsvColumnFix(1, "項目");
                /// <summary>
                /// 入力
                /// </summary>
                public static readonly CsvColumn Input = new CsvColumnFix(2, "入力");

            }
        }

        /// <summary>
        /// ファイル識別子
        /// </summary>
        protected class LineFileIdentifier
        {
            /// <summary>
            /// 情報
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(1, 3, new List<CsvColumn>() { Col.Class, Col.Item, Col.Input }
            );

            /// <summary>
            /// 列情報
            /// </summary>
            public class Col
            {
                /// <summary>
                /// ファイル識別子
                /// </summary>
                public static readonly CsvColumn Class = new CsvColumnFix(0, "ファイル識別子");
                /// <summary>
                /// ファイル識別子
                /// </summary>
                public static readonly CsvColumn Item = new CsvColumnFix(1, "ファイル識別子");
                /// <summary>
                /// ファイル識別子
                /// </summary>
                public static readonly CsvColumn Input = new CsvColumnStr(2, 0, 50, false, true, null);
            }
        }

        /// <summary>
        /// 西側境界経度
        /// </summary>
        protected class LineIdentifierInfoWest
        {
            /// <summary>
            /// 情報
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(2, 3, new List<CsvColumn>() { Col.Class, Col.Item, Col.Input }
            );

            /// <summary>
            /// 列情報
            /// </summary>
            public class Col
            {
                /// <summary>
                /// 西側境界経度
                /// </summary>
                public static readonly CsvColumn Class = new CsvColumnFix(0, "識別情報");
                /// <summary>
                /// 西側境界経度
                /// </summary>
                public static readonly CsvColumn Item = new CsvColumnFix(1, "西側境界経度");
                /// <summary>
                /// 西側境界経度
                /// </summary>
                public static readonly CsvColumn Input = new CsvColumnLongitude(2);
            }
        }

        /// <summary>
        /// 東側境界経度
        /// </summary>
        protected class LineIdentifierInfoEast
        {
            /// <summary>
            /// 情報
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(3, 3, new List<CsvColumn>() { Col.Class, Col.Item, Col.Input }
            );

            /// <summary>
            /// 列情報
            /// </summary>
            public class Col
            {
                /// <summary>
                /// 東側境界経度
                /// </summary>
                public static readonly CsvColumn Class = new CsvColumnFix(0, "識別情報");
                /// <summary>
                /// 東側境界経度
                /// </summary>
                public static readonly CsvColumn Item = new CsvColumnFix(1, "東側境界経度");
                /// <summary>
                /// 東側境界経度
                /// </summary>
                public static readonly CsvColumn Input = new CsvColumnLongitude(2);
            }
        }

        /// <summary>
        /// 南側境界緯度
        /// </summary>
        protected class LineIdentifierInfoSouth
        {
            /// <summary>
            /// 情報
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(4, 3, new List<CsvColumn>() { Col.Class, Col.Item, Col.Input }
            );

            /// <summary>
            /// 列情報
            /// </summary>
            public class Col
            {
                /// <summary>
                /// 南側境界緯度
                /// </summary>
                public static readonly CsvColumn Class = new CsvColumnFix(0, "識別情報");
                /// <summary>
                /// 南側境界緯度
                /// </summary>
                public static readonly CsvColumn Item = new CsvColumnFix(1, "南側境界緯度");
                /// <summary>
                /// 南側境界緯度
                /// </summary>
                public static readonly CsvColumn Input = new CsvColumnLatitude(2);
            }
        }

        /// <summary>
        /// 北側境界緯度
        /// </summary>
        protected class LineIdentifierInfoNorth
        {
            /// <summary>
            /// 情報
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(5, 3, new List<CsvColumn>() { Col.Class, Col.Item, Col.Input }
            );

            /// <summary>
            /// 列情報
            /// </summary>
            public class Col
            {
                /// <summary>
                /// 北側境界緯度
                /// </summary>
                public static readonly CsvColumn Class = new CsvColumnFix(0, "識別情報");
                /// <summary>
                /// 北側境界緯度
                /// </summary>
                public static readonly CsvColumn Item = new CsvColumnFix(1, "北側境界緯度");
                /// <summary>
                /// 北側境界緯度
                /// </summary>
                public static readonly CsvColumn Input = new CsvColumnLatitude(2);
            }
        }

        /// <summary>
        /// フォルダ数
        /// </summary>
        protected class LineFolderCount
        {
            /// <summary>
            /// 情報
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(6, 3, new List<CsvColumn>() { Col.Class, Col.Item, Col.Input }
            );

            /// <summary>
            /// 列情報
            /// </summary>
            public class Col
            {
                /// <summary>
                /// フォルダ数
                /// </summary>
                public static readonly CsvColumn Class = new CsvColumnFix(0, "フォルダ説明個数");
                /// <summary>
                /// フォルダ数
                /// </summary>
                public static readonly CsvColumn Item = new CsvColumnFix(1, "フォルダ説明個数");
                /// <summary>
                /// フォルダ数
                /// </summary>
                public static readonly CsvColumn Input = new CsvColumnInt(2, 1, null, 1, null);
            }
        }

        /// <summary>
        /// フォルダ
        /// </summary>
        protected class LineBpFolder
        {
            /// <summary>
            /// データ情報
            /// </summary>
            public static readonly CsvLine LineInfo = new CsvLine(7, 3, new List<CsvColumn>() { Col.Class, Col.Item, Col.Input }
            );

            /// <summary>
            /// 列情報
            /// </summary>
            public class Col
            {
                /// <summary>
                /// データ名
                /// </summary>
                public static readonly CsvColumn Class = new CsvColumnFix(0, "フォルダ説明");
                /// <summary>
                /// データ名称
                /// </summary>
                public static readonly CsvColumn Item = new CsvColumnStr(1, 1, null, true, true, "^BP[0-9]{3}$");
                /// <summary>
                /// データ説明
                /// </summary>
                public static readonly CsvColumn Input = new CsvColumnStr(2, 0, 50, true, true, null);
            }
        }
        #endregion 行情報

        /// <summary>
        /// メッセージ
        /// </summary>
        private class Msg
        {
            public const string FolderCountLineNotExist = "フォルダ説明個数行がありません。";
            /// <summary>
            /// This message and the FolderCountError, FolderColNotExist and FolderError messages go
            /// through CreateErrorMessage, which adds the one-based row, the line text and the
            /// path.
            /// </summary>
            public const string FolderCountColNotExist = "フォルダ説明個数列がありません。";
            public const string FolderCountError = "フォルダ説明個数が不正です。";
            public const string FolderColNotExist = "フォルダ名列がありません。";
            public const string FolderError = "フォルダ名が不正です。";
            /// <summary>
            /// The {0} placeholder takes the file path, filled in by string.Format in
            /// LoadBreakPoints.
            /// </summary>
            public const string FolderNotSameCount = "フォルダ説明個数とフォルダ説明の数が一致しません。[{0}]";
        }
    }
}
