/*
 * Reads the Shift_JIS CSV files of an inundation dataset into plain data classes nested in
 * MeshReader: a metadata file, a breach-point index, per-time mesh files and a maximum-envelope
 * mesh file. Each Read method splits every line with Common.csvsplit. The metadata file is walked
 * by a fixed section/item/value layout. The other files are walked by a small state machine, where
 * a header row sets readMode and the rows after it are read as count, coordinate or data rows.
 * Format problems the checks find go through the two addError overloads into the shared getError
 * list, and parsing goes on with default values. ReadBreakPointTimeData takes one of the time
 * entries that ReadBreakPointData produces and copies it into its result, and
 * BreakPointMeshListData has fields to hold such results together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;


namespace csv2map_lib
{
    /// <summary>
    /// One instance can run any number of reads. The only state kept between calls is getError, so
    /// errors from earlier files stay in the list beside later ones unless a new reader is made.
    /// </summary>
    public class MeshReader
    {
        public MeshReader()
        {
            // Created here so that addError can append from the very first read; the private
            // setter means the list object itself is never replaced from outside.
            getError = new List<CsvReadError>();
        }

        /// <summary>
        /// Collects every format error from all reads; the list is created once and only appended
        /// to.
        /// </summary>
        public List<CsvReadError> getError { get; private set; }

        /// <summary>
        /// metadir is joined by plain concatenation, so it must already end with a directory
        /// separator, unlike the breach-point reader which uses Path.Combine.
        /// </summary>
        public MetaData ReadMetaData(string metadir)
        {
            string metafilename = metadir + "METADATA.CSV";

            // Every reader decodes input as Shift_JIS. No existence check is made first, so a
            // missing METADATA.CSV makes the StreamReader constructor throw FileNotFoundException
            // rather than adding an entry to getError.
            StreamReader sr = new StreamReader(metafilename, Encoding.GetEncoding("Shift_JIS"));
            string readText;
            // line counts every physical line, skipped ones included, and is incremented before
            // any check, so error line numbers match the file's 1-based line numbers.
            int line = 0;

            // Any field whose row is absent from the file keeps its initial value: String.Empty
            // for text, 0 for numbers and bounds.
            var res = new MetaData();

            while ((readText = sr.ReadLine()) != null)
            {
                line++;
                // The first column picks the section, the second the item within it and the third
                // holds the value. A row of any other width is reported with column 0 and the
                // whole line as data.
                var readdata = Common.csvsplit(readText);
                // 要素数チェック
                if (readdata.Length != 3)
                {
                    addError(metafilename, line, 0, readText, 100);
                    // 要素数エラーはスキップ
                    continue;
                }
                // 読み込み
                switch (readdata[0])
                {
                    // Single-value sections repeat the section name in the item column. A
                    // different item is reported at column 2 with code 200 and its value is
                    // dropped, so the field keeps its previous content.
                    case "ファイル識別子":
                        #region
                        if (readdata[1] != "ファイル識別子") { addError(metafilename, line, 2, readdata[1], 200); }
                        else { res.DataTitle = readdata[2]; }
                        #endregion
                        break;
                    case "識別情報":
                        #region
                        // Identification items are keyed by the second column; an item name not
                        // listed here is ignored without an error.
                        switch (readdata[1])
                        {
                            case "西側境界経度":
                                // On a failed parse TryParse leaves the bound at 0 and the error
                                // is recorded; reading continues.
                                if (!double.TryParse(readdata[2], out res.DataRange.west)) { addError(metafilename, line, 3, readdata[2], 210); }
                                break;
                            case "東側境界経度":
                                if (!double.TryParse(readdata[2], out res.DataRange.east)) { addError(metafilename, line, 3, readdata[2], 210); }
                                break;
                            case "南側境界緯度":
                                if (!double.TryParse(readdata[2], out res.DataRange.south)) { addError(metafilename, line, 3, readdata[2], 210); }
                                break;
                            case "北側境界緯度":
                                if (!double.TryParse(readdata[2], out res.DataRange.north)) { addError(metafilename, line, 3, readdata[2], 210); }
                                break;
                            case "地理境界ﾎﾞｯｸｽ":
                                res.BoundaryBox = readdata[2];
                                break;
                            case "単位名称":
                                res.UnitName = readdata[2];
                                break;
                            case "垂直原子":
                                res.VerticalAtom = readdata[2];
                                break;
                            case "タイトル":
                                res.Title = readdata[2];
                                break;
                            // A date under the identification section always goes to Date_2, while
                            // the dedicated date section fills Date_1 first.
                            case "日付":
                                res.Date_2 = readdata[2];
                                break;
                            case "要約":
                                res.Summary = readdata[2];
                                break;
                            default:
                                break;
                        }
                        #endregion
                        break;
                    // A count that fails to parse is reported with code 211 and leaves FolderCnt
                    // at 0.
                    case "フォルダ説明個数":
                        #region
                        if (readdata[1] != "フォルダ説明個数") { addError(metafilename, line, 2, readdata[1], 200); }
                        else if (!int.TryParse(readdata[2], out res.FolderCnt)) { addError(metafilename, line, 3, readdata[2], 211); }
                        #endregion
                        break;
                    case "フォルダ説明":
                        #region
                        // Folder entries are appended in file order; their number is not checked
                        // against FolderCnt.
                        res.Folders.Add(new FolderDescription());
                        // Last() is the folder just added, so DirName takes the item column and
                        // Description the value column of this row.
                        res.Folders.Last().DirName = readdata[1];
                        res.Folders.Last().Description = readdata[2];
                        #endregion
                        break;
                    case "言語":
                        #region
                        if (readdata[1] != "言語") { addError(metafilename, line, 2, readdata[1], 200); }
                        else { res.Language = readdata[2]; }
                        #endregion
                        break;
                    case "文字集合":
                        #region
                        if (readdata[1] != "文字集合") { addError(metafilename, line, 2, readdata[1], 200); }
                        else { res.CharacterCode = readdata[2]; }
                        #endregion
                        break;
                    case "配布情報":
                        #region
                        // Distribution items are keyed by the second column, with the value in the
                        // third.
                        switch (readdata[1])
                        {
                            case "交換書式名":
                                res.DataFormat = readdata[2];
                                break;
                            // Both item names fill MeshSize, so when both rows appear the later
                            // one in the file wins.
                            case "メッシュサイズ":
                            case "メッシュサイズ（浸水深（最大包絡）データ）":
                                res.MeshSize = readdata[2];
                                break;
                            default:
                                // Only the listed distribution items are accepted; any other item
                                // name is reported, unlike the other sections, which ignore
                                // unknown items.
                                addError(metafilename, line, 2, readdata[1], 200);
                                break;
                        }
                        #endregion
                        break;
                    case "版":
                        #region
                        if (readdata[1] != "版") { addError(metafilename, line, 2, readdata[1], 200); }
                        else { res.Edition = readdata[2]; }
                        #endregion
                        break;
                    case "問合せ先":
                        #region
                        // Contact items are keyed by the second column; unknown items are ignored.
                        // The organisation name and code have single fields, so a later row
                        // overwrites an earlier one.
                        switch (readdata[1])
                        {
                            case "管理者＿組織名":
                                res.AdminName = readdata[2];
                                break;
                            case "管理者＿組織コード":
                                res.AdminCode = readdata[2];
                                break;
                            case "役割":
                                // Contact fields repeat for at most two contacts: the first value
                                // fills the _1 field while it is still empty, every later one
                                // overwrites _2.
                                if (res.role_1 == string.Empty) { res.role_1 = readdata[2]; } else { res.role_2 = readdata[2]; }
                                break;
                            case "住所詳細":
                                if (res.Address_1 == string.Empty) { res.Address_1 = readdata[2]; } else { res.Address_2 = readdata[2]; }
                                break;
                            case "市区町村":
                                if (res.City_1 == string.Empty) { res.City_1 = readdata[2]; } else { res.City_2 = readdata[2]; }
                                break;
                            case "都道府県名":
                                if (res.Prefecture_1 == string.Empty) { res.Prefecture_1 = readdata[2]; } else { res.Prefecture_2 = readdata[2]; }
                                break;
                            case "郵便番号":
                                if (res.ZipCode_1 == string.Empty) { res.ZipCode_1 = readdata[2]; } else { res.ZipCode_2 = readdata[2]; }
                                break;
                            case "国":
                                if (res.Country_1 == string.Empty) { res.Country_1 = readdata[2]; } else { res.Country_2 = readdata[2]; }
                                break;
                            case "電子ﾒｰﾙｱﾄﾞﾚｽ":
                                if (res.MailAddress_1 == string.Empty) { res.MailAddress_1 = readdata[2]; } else { res.MailAddress_2 = readdata[2]; }
                                break;
                            case "電話番号":
                                if (res.Telephone_1 == string.Empty) { res.Telephone_1 = readdata[2]; } else { res.Telephone_2 = readdata[2]; }
                                break;
                            case "ファクシミリ番号":
                                if (res.Fax_1 == string.Empty) { res.Fax_1 = readdata[2]; } else { res.Fax_2 = readdata[2]; }
                                break;
                            default:
                                break;
                        }
                        #endregion
                        break;
                    // The date section shares Date_1 and Date_2 with the identification-section
                    // date. For example, a date-section row A, then an identification date B, then
                    // a date-section row C gives Date_1 = A (empty before), Date_2 = B, then
                    // Date_2 = C, because Date_1 is no longer empty.
                    case "日付":
                        #region
                        if (readdata[1] != "日付") { addError(metafilename, line, 2, readdata[1], 200); }
                        else if (res.Date_1 == string.Empty) { res.Date_1 = readdata[2]; } else { res.Date_2 = readdata[2]; }
                        #endregion
                        break;
                    default:
                        break;
                }
            }
            sr.Close();
            return res;
        }


        /// <summary>
        /// Parses BREAK_POINT.CSV. Every row, data rows included, must split into exactly three
        /// columns; otherwise it is skipped with code 100, and readMode and cnt are left unchanged.
        /// So a malformed row inside a block neither ends the block nor counts toward it.
        /// </summary>
        public BreakPointData ReadBreakPointData(string breakpointdir)
        {
            string breakpointfile = Path.Combine(breakpointdir, "BREAK_POINT.CSV");

            // As in ReadMetaData, a missing file is not checked first, so the StreamReader
            // constructor throws instead of recording code 900.
            StreamReader sr = new StreamReader(breakpointfile, Encoding.GetEncoding("Shift_JIS"));
            string readText;
            int line = 0;

            var res = new BreakPointData();
            // Starts in 0, header scanning. The mode checks below run before the header switch, so
            // a row read in a data mode is never taken as a header.
            int readMode = 0;
            // Number of time-series rows read so far in the current block; it is compared with
            // BreakPointTimeDataCnt.
            int cnt = 0;

            while ((readText = sr.ReadLine()) != null)
            {
                line++;
                var readdata = Common.csvsplit(readText);
                // 要素数チェック
                if (readdata.Length != 3)
                {
                    addError(breakpointfile, line, 0, readText, 100);
                    // 要素数エラーはスキップ
                    continue;
                }

                // ヘッダ部以外の読み込み
                if (readMode == 1)
                {
                    // A coordinate row overwrites the single CoordinatePoint and Symbol, so only
                    // the last coordinate block in the file is kept.
                    if (!double.TryParse(readdata[0], out res.CoordinatePoint.X)) { addError(breakpointfile, line, 1, readdata[0], 210); }
                    if (!double.TryParse(readdata[1], out res.CoordinatePoint.Y)) { addError(breakpointfile, line, 2, readdata[1], 210); }
                    if (!int.TryParse(readdata[2], out res.Symbol)) { addError(breakpointfile, line, 3, readdata[2], 211); }
                    // Only one coordinate row is taken per header; the mode drops back so that the
                    // next row is scanned as a header again.
                    readMode = 0;
                    continue;
                }
                // readMode 1 is the coordinate row, 2 the time-series rows, 3 the count row; each
                // mode is entered only by its header row and applies to the rows that follow.
                if (readMode == 2)
                {
                    // Each time-series row becomes one entry, with DataName, LayerName and
                    // CSVFileName taken from the three columns in order.
                    res.TimeSeries.Add(new BreakPointTimeData());
                    res.TimeSeries.Last().DataName = readdata[0];
                    res.TimeSeries.Last().LayerName = readdata[1];
                    res.TimeSeries.Last().CSVFileName = readdata[2];
                    var tmp = res.TimeSeries.Last().LayerName;
                    var idx = tmp.IndexOf('_');
                    const string pattern = "[^0-9]";
                    // Time is taken from the digits after the first underscore in the layer name,
                    // e.g. "L_120min" gives 120; a name with no underscore, or one starting with
                    // it, gives -1, as does a tail with no digits.
                    if (0 < idx)
                    {
                        tmp = tmp.Substring(idx + 1);
                        // Every non-digit character in the tail is removed, not just a suffix. For
                        // example, "L_1h30m" leaves "1h30m", which becomes "130"; "A_B_60" leaves
                        // "B_60", which becomes "60".
                        var rep = new Regex(pattern);
                        tmp = rep.Replace(tmp, "");
                        // A tail that is all digits but too large for int also fails TryParse and
                        // gives -1.
                        if (!int.TryParse(tmp, out res.TimeSeries.Last().Time)) { res.TimeSeries.Last().Time = -1; }
                    }
                    else
                    {
                        res.TimeSeries.Last().Time = -1;
                    }

                    // The header row sets readMode 2 and each data row stays in that mode until
                    // BreakPointTimeDataCnt rows are read; if the count row comes after the header
                    // or failed to parse, the count is 0 and only one row is taken before
                    // returning to header scanning.
                    if (++cnt < res.BreakPointTimeDataCnt) { continue; }
                    // Resetting cnt when a block completes keeps the end-of-file shortfall check
                    // about an unfinished block only.
                    cnt = 0;
                    readMode = 0;
                    continue;
                }
                if (readMode == 3)
                {
                    // The count must be in the first column. A parse failure is reported with code
                    // 211 and leaves BreakPointTimeDataCnt at 0, which makes each time-series
                    // block one row long.
                    if (!int.TryParse(readdata[0], out res.BreakPointTimeDataCnt)) { addError(breakpointfile, line, 1, readdata[0], 211); }
                    readMode = 0;
                    continue;
                }

                // 読み込み
                switch (readdata[0])
                {
                    case "破堤点座標_経度":
                        #region
                        // Both labels must match. Because of else-if, only the first wrong column
                        // is reported, and readMode stays 0, so the row below is scanned as a
                        // header instead of read as coordinates.
                        if (readdata[1] != "破堤点座標_緯度") { addError(breakpointfile, line, 2, readdata[1], 200); }
                        else if (readdata[2] != "シンボルマーク番号")
                        {
                            addError(breakpointfile, line, 3, readdata[2], 200);
                        }
                        else
                        {
                            readMode = 1;
                        }
                        #endregion
                        break;
                    case "名称":
                        #region
                        // A mismatched time-series header leaves readMode at 0. The data rows
                        // under it are then scanned as headers and dropped without error unless
                        // one happens to match a header.
                        if (readdata[1] != "レイヤー名") { addError(breakpointfile, line, 2, readdata[1], 200); }
                        else if (readdata[2] != "浸水深データファイル名")
                        {
                            addError(breakpointfile, line, 3, readdata[2], 200);
                        }
                        else
                        {
                            readMode = 2;
                        }
                        #endregion
                        break;
                    case "浸水深データ数":
                        #region
                        // Expected form is the header label followed by two empty columns. A
                        // non-empty second column is reported at column 2, and a non-empty third
                        // column at column 3.
                        switch (readdata[1])
                        {
                            // The count header has empty second and third columns; the value
                            // itself is on the next line, read in readMode 3.
                            case ""://想定する動作では行の３列目は""（空白）になる      
                                if (readdata[2] == "")
                                {
                                    readMode = 3;
                                }
                                else
                                {
                                    addError(breakpointfile, line, 3, readdata[2], 200);
                                }
                                break;
                            default:
                                addError(breakpointfile, line, 2, readdata[1], 200);
                                break;
                        }
                        #endregion
                        break;
                    default:
                        break;
                }
            }

            // Reaching end of file still inside the data block means fewer rows than the declared
            // count; this is reported once with both numbers.
            if (readMode == 2 && res.BreakPointTimeDataCnt > cnt)
            {
                // line is the last line read at this point, so the shortfall is reported against
                // the end of the file, with the string overload carrying the two counts.
                addError(breakpointfile, line, 0, "", "データ数が不足しています。浸水深データ数[" + res.BreakPointTimeDataCnt + "]実データ数[" + cnt + "]");
            }

            sr.Close();

            return res;
        }

        /// <summary>
        /// Reads one per-time mesh file named by a breach-point time entry; a missing file is
        /// reported with code 900 and null is returned, so callers must check for null.
        /// </summary>
        public BreakPointMeshData ReadBreakPointTimeData(string breakpointtimefilename, BreakPointTimeData bptd)
        {
            if (!System.IO.File.Exists(breakpointtimefilename))
            {
                // ファイルが存在しない場合にメッセージ追加
                addError(breakpointtimefilename, 0, 0, "", 900);
                return null;
            }

            // Unlike the breach-point reader, there is no width check outside the mesh rows;
            // header scanning and the count row read only the first column.
            StreamReader sr = new StreamReader(breakpointtimefilename, Encoding.GetEncoding("Shift_JIS"));
            string readText;
            int line = 0;

            // The result copies name, layer, file name and time from bptd so each mesh set keeps
            // the time step it belongs to.
            var res = new BreakPointMeshData(bptd);
            // readMode 1 expects the mesh-count row and 2 the mesh rows; 0 scans the first column
            // for either header.
            int readMode = 0;
            int cnt = 0;

            while ((readText = sr.ReadLine()) != null)
            {
                line++;
                var readdata = Common.csvsplit(readText);

                // ヘッダ部以外のデータ読み込み
                switch (readMode)
                {
                    case 1:
                        // The next line after the count header is always taken as the count,
                        // whatever it holds. A parse failure leaves MeshCnt at 0 and is reported
                        // with code 211.
                        if (!int.TryParse(readdata[0], out res.MeshCnt)) { addError(breakpointtimefilename, line, 1, readdata[0], 211); }
                        readMode = 0;
                        break;
                    // A row with fewer than 12 columns is reported and skipped. readMode stays 2
                    // and cnt does not advance, so the skipped row does not use up one of the
                    // MeshCnt rows. Columns beyond the twelfth are ignored.
                    case 2:
                        // 要素数エラーはスキップ
                        if (readdata.Length < 12) { addError(breakpointtimefilename, line, 0, readText, 100); break; }
                        // The mesh is added before parsing, so a row with unparsable values still
                        // appears in the list with zeros in the failed fields.
                        res.MeshDataList.Add(new MeshData());
                        // MeshCode is parsed as a long, and elevation, depth and speed as doubles,
                        // in column order. Error columns are numbered from 1 to match the file's
                        // columns.
                        if (!long.TryParse(readdata[0], out res.MeshDataList.Last().MeshCode)) { addError(breakpointtimefilename, line, 1, readdata[0], 211); }
                        if (!double.TryParse(readdata[1], out res.MeshDataList.Last().Elevation)) { addError(breakpointtimefilename, line, 2, readdata[1], 210); }
                        if (!double.TryParse(readdata[2], out res.MeshDataList.Last().Depth)) { addError(breakpointtimefilename, line, 3, readdata[2], 210); }
                        if (!double.TryParse(readdata[3], out res.MeshDataList.Last().Speed)) { addError(breakpointtimefilename, line, 4, readdata[3], 210); }
                        // Each mesh cell gets four corners P1 to P4 in file order, each filled as
                        // longitude into X and latitude into Y.
                        res.MeshDataList.Last().Polygon.Points.Add(new dPoint());
                        if (!double.TryParse(readdata[4], out res.MeshDataList.Last().Polygon.Points.Last().X)) { addError(breakpointtimefilename, line, 5, readdata[4], 210); }
                        if (!double.TryParse(readdata[5], out res.MeshDataList.Last().Polygon.Points.Last().Y)) { addError(breakpointtimefilename, line, 6, readdata[5], 210); }
                        res.MeshDataList.Last().Polygon.Points.Add(new dPoint());
                        if (!double.TryParse(readdata[6], out res.MeshDataList.Last().Polygon.Points.Last().X)) { addError(breakpointtimefilename, line, 7, readdata[6], 210); }
                        if (!double.TryParse(readdata[7], out res.MeshDataList.Last().Polygon.Points.Last().Y)) { addError(breakpointtimefilename, line, 8, readdata[7], 210); }
                        res.MeshDataList.Last().Polygon.Points.Add(new dPoint());
                        if (!double.TryParse(readdata[8], out res.MeshDataList.Last().Polygon.Points.Last().X)) { addError(breakpointtimefilename, line, 9, readdata[8], 210); }
                        if (!double.TryParse(readdata[9], out res.MeshDataList.Last().Polygon.Points.Last().Y)) { addError(breakpointtimefilename, line, 10, readdata[9], 210); }
                        res.MeshDataList.Last().Polygon.Points.Add(new dPoint());
                        if (!double.TryParse(readdata[10], out res.MeshDataList.Last().Polygon.Points.Last().X)) { addError(breakpointtimefilename, line, 11, readdata[10], 210); }
                        if (!double.TryParse(readdata[11], out res.MeshDataList.Last().Polygon.Points.Last().Y)) { addError(breakpointtimefilename, line, 12, readdata[11], 210); }

                        // The block ends after MeshCnt rows; if the count row came after the
                        // header or failed to parse, MeshCnt is 0 and only one mesh row is read
                        // before returning to header scanning.
                        if (++cnt >= res.MeshCnt)
                        {
                            cnt = 0;
                            readMode = 0;
                        }
                        break;
                    default:
                        switch (readdata[0])
                        {
                            // Setting mode 1 makes the very next line the count row. The count
                            // header must therefore come before the mesh header, or MeshCnt is
                            // still 0 when the mesh rows are read.
                            case "浸水メッシュ数":
                                readMode = 1;
                                break;
                            case "メッシュコード":
                                #region
                                // Header mismatches are reported but readMode still switches to 2,
                                // so the following rows are read as mesh data regardless.
                                if (readdata.Length < 12) { addError(breakpointtimefilename, line, 0, readText, 100); break; }
                                // A header with fewer than 12 columns leaves readMode at 0 through
                                // the break above, so the rows under it are scanned as headers and
                                // not read as meshes.
                                if (readdata[1] != "標高") { addError(breakpointtimefilename, line, 0, readdata[1], 200); }
                                if (readdata[2] != "浸水深") { addError(breakpointtimefilename, line, 1, readdata[2], 200); }
                                if (readdata[3] != "流速") { addError(breakpointtimefilename, line, 2, readdata[3], 200); }
                                if (readdata[4] != "P1経度") { addError(breakpointtimefilename, line, 3, readdata[4], 200); }
                                if (readdata[5] != "P1緯度") { addError(breakpointtimefilename, line, 4, readdata[5], 200); }
                                if (readdata[6] != "P2経度") { addError(breakpointtimefilename, line, 5, readdata[6], 200); }
                                if (readdata[7] != "P2緯度") { addError(breakpointtimefilename, line, 6, readdata[7], 200); }
                                if (readdata[8] != "P3経度") { addError(breakpointtimefilename, line, 7, readdata[8], 200); }
                                if (readdata[9] != "P3緯度") { addError(breakpointtimefilename, line, 8, readdata[9], 200); }
                                if (readdata[10] != "P4経度") { addError(breakpointtimefilename, line, 9, readdata[10], 200); }
                                if (readdata[11] != "P4緯度") { addError(breakpointtimefilename, line, 10, readdata[11], 200); }
                                readMode = 2;
                                #endregion
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
            // Ending the file inside the mesh block reports the declared and actual counts; an
            // early blank line or header text would be read as data instead.
            if (readMode == 2 && res.MeshCnt > cnt)
            {
                // The message overload is used here so the text can carry the declared and actual
                // counts.
                addError(breakpointtimefilename, line, 0, "", "データ数が不足しています。浸水メッシュ数[" + res.MeshCnt + "]実データ数[" + cnt + "]");
            }
            sr.Close();

            return res;
        }

        /// <summary>
        /// Reads the maximum-envelope mesh file with the same layout as the per-time files; returns
        /// null and reports code 900 when the file is missing.
        /// </summary>
        public List<MeshData> ReadMaxAllData(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                // ファイルが存在しない場合にメッセージ追加
                addError(filePath, 0, 0, "", 900);
                return null;
            }

            // Only the mesh rows are returned; the declared count and header content are not kept
            // in the result.
            var res = new List<MeshData>();
            // Code page 932 matches the Shift_JIS encoding used by the other readers; the whole
            // file is loaded at once.
            var lines = System.IO.File.ReadAllLines(filePath, System.Text.Encoding.GetEncoding(932));

            int line = 0;

            int readMode = 0;
            // read_cnt counts mesh rows in the current block and mesh_cnt holds the declared
            // count, mirroring cnt and MeshCnt in ReadBreakPointTimeData.
            int read_cnt = 0;
            int mesh_cnt = 0;

            foreach (var lineStr in lines)
            {
                line++;

                var readdata = Common.csvsplit(lineStr);

                // ヘッダ部以外のデータ読み込み
                switch (readMode)
                {
                    case 1:
                        // As in the per-time reader, the line after the count header is always
                        // taken as the count. A parse failure keeps mesh_cnt at 0 and is reported
                        // with code 211.
                        if (!int.TryParse(readdata[0], out mesh_cnt)) { addError(filePath, line, 1, readdata[0], 211); }
                        readMode = 0;
                        break;
                    // Short rows are reported with code 100 and skipped without counting toward
                    // mesh_cnt, and the block stays open.
                    case 2:
                        // 要素数エラーはスキップ
                        if (readdata.Length < 12) { addError(filePath, line, 0, lineStr, 100); break; }
                        // Column layout and error column numbers are the same as in
                        // ReadBreakPointTimeData: code, elevation, depth, speed, then four
                        // longitude/latitude pairs appended to Polygon as P1 to P4.
                        res.Add(new MeshData());
                        if (!long.TryParse(readdata[0], out res.Last().MeshCode)) { addError(filePath, line, 1, readdata[0], 211); }
                        if (!double.TryParse(readdata[1], out res.Last().Elevation)) { addError(filePath, line, 2, readdata[1], 210); }
                        if (!double.TryParse(readdata[2], out res.Last().Depth)) { addError(filePath, line, 3, readdata[2], 210); }
                        if (!double.TryParse(readdata[3], out res.Last().Speed)) { addError(filePath, line, 4, readdata[3], 210); }
                        res.Last().Polygon.Points.Add(new dPoint());
                        if (!double.TryParse(readdata[4], out res.Last().Polygon.Points.Last().X)) { addError(filePath, line, 5, readdata[4], 210); }
                        if (!double.TryParse(readdata[5], out res.Last().Polygon.Points.Last().Y)) { addError(filePath, line, 6, readdata[5], 210); }
                        res.Last().Polygon.Points.Add(new dPoint());
                        if (!double.TryParse(readdata[6], out res.Last().Polygon.Points.Last().X)) { addError(filePath, line, 7, readdata[6], 210); }
                        if (!double.TryParse(readdata[7], out res.Last().Polygon.Points.Last().Y)) { addError(filePath, line, 8, readdata[7], 210); }
                        res.Last().Polygon.Points.Add(new dPoint());
                        if (!double.TryParse(readdata[8], out res.Last().Polygon.Points.Last().X)) { addError(filePath, line, 9, readdata[8], 210); }
                        if (!double.TryParse(readdata[9], out res.Last().Polygon.Points.Last().Y)) { addError(filePath, line, 10, readdata[9], 210); }
                        res.Last().Polygon.Points.Add(new dPoint());
                        if (!double.TryParse(readdata[10], out res.Last().Polygon.Points.Last().X)) { addError(filePath, line, 11, readdata[10], 210); }
                        if (!double.TryParse(readdata[11], out res.Last().Polygon.Points.Last().Y)) { addError(filePath, line, 12, readdata[11], 210); }

                        // mesh_cnt is a local here, not stored in the result; 0 when the count row
                        // is absent or unparsable, which ends the block after one row.
                        if (++read_cnt >= mesh_cnt)
                        {
                            read_cnt = 0;
                            readMode = 0;
                        }
                        break;
                    default:
                        switch (readdata[0])
                        {
                            case "浸水メッシュ数":
                                readMode = 1;
                                break;
                            case "メッシュコード":
                                #region
                                // Too few columns here keeps readMode at 0, so the following rows
                                // are not read as meshes; label mismatches are reported but still
                                // switch to mode 2.
                                if (readdata.Length < 12) { addError(filePath, line, 0, lineStr, 100); break; }
                                if (readdata[1] != "標高") { addError(filePath, line, 0, readdata[1], 200); }
                                if (readdata[2] != "浸水深") { addError(filePath, line, 1, readdata[2], 200); }
                                if (readdata[3] != "流速") { addError(filePath, line, 2, readdata[3], 200); }
                                if (readdata[4] != "P1経度") { addError(filePath, line, 3, readdata[4], 200); }
                                if (readdata[5] != "P1緯度") { addError(filePath, line, 4, readdata[5], 200); }
                                if (readdata[6] != "P2経度") { addError(filePath, line, 5, readdata[6], 200); }
                                if (readdata[7] != "P2緯度") { addError(filePath, line, 6, readdata[7], 200); }
                                if (readdata[8] != "P3経度") { addError(filePath, line, 7, readdata[8], 200); }
                                if (readdata[9] != "P3緯度") { addError(filePath, line, 8, readdata[9], 200); }
                                if (readdata[10] != "P4経度") { addError(filePath, line, 9, readdata[10], 200); }
                                if (readdata[11] != "P4緯度") { addError(filePath, line, 10, readdata[11], 200); }
                                readMode = 2;
                                #endregion
                                break;
                            default:
                                break;
                        }
                        break;
                }
            }
            // End of file inside the mesh block means fewer rows than declared; reported once with
            // both counts.
            if (readMode == 2 && mesh_cnt > read_cnt)
            {
                addError(filePath, line, 0, "", "データ数が不足しています。浸水メッシュ数[" + mesh_cnt + "]実データ数[" + read_cnt + "]");
            }

            // No reader needs closing here, because ReadAllLines has already read and closed the
            // file before parsing starts.
            return res;
        }

        // エラー情報蓄積
        private void addError(string errfile, int line, int column, string data, int errorcode)
        {
            string msg = "";
            // Maps each numeric code to its message: 100 column count mismatch, 200 invalid value,
            // 210 expected real-number format, 211 expected integer format, 900 file does not
            // exist.
            switch (errorcode)
            {
                case 100:
                    msg = "要素数が異なります。";
                    break;
                case 200:
                    msg = "不正な値です。";
                    break;
                case 210:
                    msg = "実数[999.999999]形式で入力してください。";
                    break;
                case 211:
                    msg = "整数[9]形式で入力してください。";
                    break;
                case 900:
                    msg = "ファイルが存在しません。";
                    break;
                // Any other code gets a generic error message; no code outside the listed ones is
                // passed by the readers here.
                default:
                    msg = "エラー";
                    break;
            }
            // Delegates to the message overload, which the shortfall checks also call directly
            // with their own text.
            addError(errfile, line, column, data, msg);
        }

        // エラー情報蓄積
        private void addError(string errfile, int line, int column, string data, string errmessage)
        {
            // The new entry is filled through Last() right after Add, so each call fills exactly
            // the record it created.
            getError.Add(new CsvReadError());
            getError.Last().ErrorFile = errfile;
            getError.Last().ErrorLine = line;
            getError.Last().ErrorColumn = column;
            getError.Last().ErrorMessage = errmessage;
            getError.Last().ErrorData = data;
        }


        // 各読み込みデータの格納クラス
        public class MetaData
        {
            /// <summary>
            /// DataRange and Folders are created up front, so ReadMetaData can write bounds through
            /// out parameters and add folders without null checks.
            /// </summary>
            public MetaData()
            {
                DataRange = new news();
                Folders = new List<FolderDescription>();
            }
            public string DataTitle = String.Empty;
            public news DataRange;
            public string Language = String.Empty;
            public string CharacterCode = String.Empty;
            public string BoundaryBox = String.Empty;
            public string UnitName = String.Empty;
            public string VerticalAtom = String.Empty;
            public int FolderCnt;
            public List<FolderDescription> Folders;
            public string DataFormat = String.Empty;
            public string Edition = String.Empty;
            public string AdminName = String.Empty;
            public string AdminCode = String.Empty;
            /// <summary>
            /// ReadMetaData compares these contact fields with string.Empty to decide between _1
            /// and _2. The String.Empty initializers are what send the first value of each item
            /// into its _1 field.
            /// </summary>
            public string role_1 = String.Empty;
            public string role_2 = String.Empty;
            public string Address_1 = String.Empty;
            public string Address_2 = String.Empty;
            public string City_1 = String.Empty;
            public string City_2 = String.Empty;
            public string Prefecture_1 = String.Empty;
            public string Prefecture_2 = String.Empty;
            public string ZipCode_1 = String.Empty;
            public string ZipCode_2 = String.Empty;
            public string Country_1 = String.Empty;
            public string Country_2 = String.Empty;
            public string MailAddress_1 = String.Empty;
            public string MailAddress_2 = String.Empty;
            public string Telephone_1 = String.Empty;
            public string Telephone_2 = String.Empty;
            public string Fax_1 = String.Empty;
            public string Fax_2 = String.Empty;
            /// <summary>
            /// Date_1 is filled only from the date section; Date_2 also takes every
            /// identification-section date.
            /// </summary>
            public string Date_1 = String.Empty;
            public string Date_2 = String.Empty;
            public string Title = String.Empty;
            public string Summary = String.Empty;
            public string MeshSize = String.Empty;
        }
        /// <summary>
        /// Filled from the four boundary rows of the identification section; a bound whose row is
        /// missing or fails to parse stays 0.
        /// </summary>
        public class news
        {
            public double north;
            public double south;
            public double east;
            public double west;
        }
        /// <summary>
        /// One per folder-description row; both fields stay null unless that row sets them.
        /// </summary>
        public class FolderDescription
        {
            public string DirName;
            public string Description;
        }

        /// <summary>
        /// Holds the result of one BREAK_POINT.CSV read. CoordinatePoint.X takes the longitude
        /// column and Y the latitude column of the coordinate row, and Symbol takes the third
        /// column.
        /// </summary>
        public class BreakPointData
        {
            public BreakPointData()
            {
                CoordinatePoint = new dPoint();
                TimeSeries = new List<BreakPointTimeData>();
            }
            public dPoint CoordinatePoint;
            public int Symbol;
            /// <summary>
            /// Declared number of time-series rows from the count row; it sets how many rows one
            /// time-series block reads and is 0 until the count row is parsed.
            /// </summary>
            public int BreakPointTimeDataCnt;
            public List<BreakPointTimeData> TimeSeries;

        }
        /// <summary>
        /// Time is the whole number extracted from LayerName by ReadBreakPointData, or -1 when none
        /// can be derived.
        /// </summary>
        public class BreakPointTimeData
        {
            public int Time;
            public string DataName;
            public string LayerName;
            public string CSVFileName;
        }
        /// <summary>
        /// Built from a BreakPointTimeData; the parameterless constructor leaves MeshDataList null.
        /// </summary>
        public class BreakPointMeshData : BreakPointTimeData
        {
            public BreakPointMeshData()
            {
            }
            public BreakPointMeshData(BreakPointTimeData bptd)
            {
                CSVFileName = bptd.CSVFileName;
                DataName = bptd.DataName;
                LayerName = bptd.LayerName;
                Time = bptd.Time;
                MeshDataList = new List<MeshData>();
            }
            /// <summary>
            /// Declared mesh count. It can differ from MeshDataList.Count, for example when short
            /// rows are skipped, the file ends early, or a second mesh header starts another block.
            /// </summary>
            public int MeshCnt;
            public List<MeshData> MeshDataList;
        }
        /// <summary>
        /// One mesh row; any value that failed to parse stays 0.
        /// </summary>
        public class MeshData
        {
            public MeshData()
            {
                Polygon = new MeshPolyGon();
            }
            public long MeshCode;
            public double Elevation;
            public double Depth;
            public double Speed;
            public MeshPolyGon Polygon;
        }
        /// <summary>
        /// Both mesh readers append points in P1 to P4 order, so index 0 is P1 and a fully read row
        /// has four points.
        /// </summary>
        public class MeshPolyGon
        {
            public MeshPolyGon()
            {
                Points = new List<dPoint>();
            }
            public List<dPoint> Points;
        }
        // 描画用データ格納クラス
        public class BreakPointMeshListData : BreakPointMeshData
        {
            /// <summary>
            /// The base parameterless constructor runs, so the inherited MeshDataList stays null,
            /// as does maxBreakPoint.MeshDataList; only BreakPoint and TimeMeshList start out as
            /// empty objects.
            /// </summary>
            public BreakPointMeshListData()
            {
                BreakPoint = new BreakPointData();
                TimeMeshList = new List<BreakPointMeshData>();
                maxBreakPoint = new BreakPointMeshData();
            }
            public int splitCnt;
            public int time;
            public double minlon;
            public double minlat;
            public double maxlon;
            public double maxlat;
            public double _4meshWidth;
            public double _4meshHeigth;
            public long maxtime;
            public string minMeshLon;
            public string maxMeshLon;
            public string minMeshLat;
            public string maxMeshLat;
            public BreakPointData BreakPoint;
            /// <summary>
            /// Holds BreakPointMeshData objects, the type that ReadBreakPointTimeData returns for
            /// one time entry.
            /// </summary>
            public List<BreakPointMeshData> TimeMeshList;
            public BreakPointMeshData maxBreakPoint;
        }
    }
}
