/*
 * Reads the depth legend to get threshold values, reads the mesh CSVs through MeshReader, and
 * builds a MeshGrid whose sorted longitude and latitude axes place each mesh code at a flat index
 * ordered by latitude first. Each variable is filled through MeshGrid.Values, and the CDL text is
 * built up in a StringBuilder from templates and dataLine rows. writeNc then saves and converts
 * it. Read problems collect in the error lists. Any exception stops the whole run with its message
 * in getWriteError, leaving files already written for earlier folders in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using NetCdfLib;
using NetCdfLib.Entity;

namespace csv2map_lib
{
    /// <summary>
    /// メッシュCSVをNetCDFに変換するクラス
    /// A river folder (METADATA.CSV) gives BPnnn\BPnnn.NC for each breakpoint folder it lists and
    /// MAXALL\MAXALL.NC, MAXALL_TIME.NC; a breakpoint folder or a MAXALL folder gives its own files.
    /// The CDL text is written into the CDL folder from the templates in data.resx, then made into
    /// netCDF with ncgen and nccopy (NetCdfUtility.Cdl2Nc). The layout is the one that
    /// NetCDF2Mesh reads back.
    /// </summary>
    public class Mesh2netCDF
    {
        // 実行結果取得
        public List<CsvReadError> getMeshReadError { get; private set; }
        /// <summary>
        /// Set from the colour reader used by the last ConvertNetCDF call.
        /// </summary>
        public List<CsvReadError> getDepthColorReadError { get; private set; }
        /// <summary>
        /// Message of the exception that ended the last ConvertNetCDF call with -1.
        /// </summary>
        public string getWriteError;

        private MeshReader reader;
        /// <summary>
        /// fill and appendGrid read this list, so ConvertNetCDF must set it before any conversion
        /// starts.
        /// </summary>
        private List<double> depthThresholds;

        public Mesh2netCDF()
        {
            // Starts empty, so callers can read the error lists before any conversion.
            getMeshReadError = new List<CsvReadError>();
            getDepthColorReadError = new List<CsvReadError>();
        }

        /// <summary>
        /// フォルダ内のメッシュCSVをNetCDFに変換する
        /// </summary>
        /// <param name="folderPath">河川、破堤点またはMAXALLフォルダ</param>
        /// <param name="cdlFolder">CDLファイル出力フォルダ</param>
        /// <param name="legendDepthPath">浸水深凡例CSVファイル</param>
        /// <returns>0:正常終了、-1:書き込みエラー</returns>
        public int ConvertNetCDF(string folderPath, string cdlFolder, string legendDepthPath)
        {
            try
            {
                ColorReader dcolor = new ColorReader();
                dcolor.readColor(legendDepthPath);
                getDepthColorReadError = dcolor.getError;
                // Legend entries whose FromRange is int.MinValue are left out of the thresholds.
                depthThresholds = dcolor.getColorList().Select(c => c.FromRange).Where(r => r != int.MinValue).ToList();

                reader = new MeshReader();
                getMeshReadError = reader.getError;
                Directory.CreateDirectory(cdlFolder);

                // Checked in this order: METADATA.CSV, then BREAK_POINT.CSV, then a folder named
                // MAXALL in any case. If none matches, nothing is written and 0 is returned.
                if (File.Exists(Path.Combine(folderPath, "METADATA.CSV")))
                {
                    // The folder is passed with exactly one trailing separator.
                    MeshReader.MetaData meta = reader.ReadMetaData(folderPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
                    foreach (MeshReader.FolderDescription folder in meta.Folders)
                    {
                        // An exception in one breakpoint folder stops the folders after it and the
                        // MAXALL step.
                        convertBreakPoint(Path.Combine(folderPath, folder.DirName), cdlFolder);
                    }
                    string maxAllPath = Path.Combine(folderPath, "MAXALL");
                    if (Directory.Exists(maxAllPath))
                    {
                        convertMaxAll(maxAllPath, cdlFolder);
                    }
                }
                else if (File.Exists(Path.Combine(folderPath, "BREAK_POINT.CSV")))
                {
                    convertBreakPoint(folderPath, cdlFolder);
                }
                else if (Path.GetFileName(folderPath.TrimEnd(Path.DirectorySeparatorChar)).ToUpper() == "MAXALL")
                {
                    convertMaxAll(folderPath, cdlFolder);
                }
            }
            catch (Exception e)
            {
                getWriteError = e.Message;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// 破堤点フォルダ → BPnnn.NC (depth, speed: time x lat x lon, depthMax, speedMax)
        /// </summary>
        private void convertBreakPoint(string bpPath, string cdlFolder)
        {
            string bpName = Path.GetFileName(bpPath.TrimEnd(Path.DirectorySeparatorChar));
            MeshReader.BreakPointData bpd = reader.ReadBreakPointData(bpPath);

            var steps = new List<MeshReader.BreakPointMeshData>();
            MeshReader.BreakPointMeshData maxData = null;
            foreach (MeshReader.BreakPointTimeData t in bpd.TimeSeries)
            {
                // Time-step CSVs are read from the "<breakpoint>_CSV" subfolder. Files that give
                // null are skipped.
                MeshReader.BreakPointMeshData md = reader.ReadBreakPointTimeData(Path.Combine(bpPath, bpName + "_CSV", t.CSVFileName), t);
                if (md == null)
                {
                    continue;
                }
                // A negative time marks the maximum-value data. If there are several, the last one
                // read is kept.
                if (md.Time < 0)
                {
                    maxData = md;
                }
                else
                {
                    steps.Add(md);
                }
            }

            // The grid covers every mesh code that appears in any step or in the max data.
            var grid = new MeshGrid(steps.SelectMany(s => s.MeshDataList).Concat(maxData == null ? new List<MeshReader.MeshData>() : maxData.MeshDataList).Select(m => m.MeshCode));
            var depth = new List<double>();
            var speed = new List<double>();
            foreach (var step in steps)
            {
                // Each step adds one full grid in lat-major order, so the depth and speed lists
                // run time first, then lat, then lon.
                depth.AddRange(grid.Values(step.MeshDataList, m => m.Depth));
                speed.AddRange(grid.Values(step.MeshDataList, m => m.Speed));
            }
            // 最大値ファイルがない場合は時系列の最大値とする
            var maxList = maxData != null ? maxData.MeshDataList : steps.SelectMany(s => s.MeshDataList).GroupBy(m => m.MeshCode)
                .Select(g => new MeshReader.MeshData { MeshCode = g.Key, Elevation = g.First().Elevation, Depth = g.Max(m => m.Depth), Speed = g.Max(m => m.Speed) }).ToList();
            // appendGrid takes elevation from this list. Later entries overwrite earlier ones for
            // the same code, so elevations from the max list win.
            var all = steps.SelectMany(s => s.MeshDataList).Concat(maxList).ToList();

            // For example, a first step named "ABC_D_060" gives the position "ABC_D". With no
            // steps, or no underscore after the first character, the breakpoint folder name is
            // used.
            string position = steps.Count > 0 && steps[0].DataName.LastIndexOf('_') > 0 ? steps[0].DataName.Substring(0, steps[0].DataName.LastIndexOf('_')) : bpName;
            var sb = new StringBuilder();
            sb.AppendLine("netcdf " + bpName + " {");
            // Fills the dimension sizes from the grid axes, the step count and the threshold
            // count.
            sb.Append(fill(data.cdlDimensions, grid, steps.Count));
            sb.Append(data.cdlVariables);
            sb.Append(data.cldGlobalAttributes
                .Replace("{BREAKPOINT_ID}", bpName)
                .Replace("{CENTER_LAT}", num(bpd.CoordinatePoint.Y))
                .Replace("{CENTER_LON}", num(bpd.CoordinatePoint.X))
                .Replace("{POSITION_NAME}", position));
            sb.AppendLine("data:");
            appendGrid(sb, grid, all);
            // Step times are written in the order the time series listed them.
            sb.AppendLine(dataLine("time", steps.Select(s => s.Time.ToString(CultureInfo.InvariantCulture))));
            sb.AppendLine(dataLine("depth", depth.Select(num)));
            sb.AppendLine(dataLine("speed", speed.Select(num)));
            sb.AppendLine(dataLine("depthMax", grid.Values(maxList, m => m.Depth).Select(num)));
            sb.AppendLine(dataLine("speedMax", grid.Values(maxList, m => m.Speed).Select(num)));
            sb.AppendLine("}");
            // The CDL file goes to cdlFolder and the NC file into the breakpoint folder itself.
            writeNc(sb.ToString(), Path.Combine(cdlFolder, bpName + ".cdl"), Path.Combine(bpPath, bpName + ".NC"));
        }

        /// <summary>
        /// MAXALLフォルダ → MAXALL.NC (MAXALL.CSV) と MAXALL_TIME.NC (MAXALL_TIME.CSV)
        /// </summary>
        private void convertMaxAll(string maxAllPath, string cdlFolder)
        {
            string csvFolder = Path.Combine(maxAllPath, "MAXALL_CSV");
            // A missing or unreadable MAXALL.CSV gives an empty list, so the file is still written
            // with empty data rows.
            List<MeshReader.MeshData> meshs = reader.ReadMaxAllData(Path.Combine(csvFolder, "MAXALL.CSV")) ?? new List<MeshReader.MeshData>();
            // Variable 0 takes depth and variable 1 takes speed.
            writeMaxAllNc("MAXALL", meshs, new[] { "depthMax", "speedMax" }, new[] { "m", "m/s" },
                (m, c) => c == 0 ? m.Depth : m.Speed, cdlFolder, maxAllPath);

            // 最大包絡(時間)ファイル: メッシュコード,浸水開始時間,最大浸水深,最大浸水深時間,排水時間(4種),浸水継続時間,最大流速,P1～P4
            string[] names = { "flood_start_time", "flood_max_depth", "flood_max_depth_time", "drain_time_05", "drain_time_03", "drain_time_005", "drain_time_001", "drain_continue_time_05", "max_flow_speed" };
            string timeFile = Path.Combine(csvFolder, "MAXALL_TIME.CSV");
            var rows = new Dictionary<long, double[]>();
            if (File.Exists(timeFile))
            {
                string[] lines = File.ReadAllLines(timeFile, Encoding.GetEncoding(932));
                // The first three lines are skipped as headers.
                for (int i = 3; i < lines.Length; i++)
                {
                    string[] cols = Common.csvsplit(lines[i]);
                    long code;
                    var values = new double[names.Length];
                    // A row needs a mesh code followed by nine numbers. Extra columns are ignored.
                    // A bad row is logged with its 1-based line number and left out.
                    if (cols.Length < names.Length + 1 || !long.TryParse(cols[0], out code)
                        || Enumerable.Range(0, names.Length).Any(c => !double.TryParse(cols[c + 1], out values[c])))
                    {
                        reader.getError.Add(new CsvReadError { ErrorFile = timeFile, ErrorLine = i + 1, ErrorMessage = "不正な値です。", ErrorData = lines[i] });
                        continue;
                    }
                    // A repeated mesh code replaces the earlier row.
                    rows[code] = values;
                }
            }
            // These records carry only the mesh code. Each variable's value is looked up in rows
            // by that code.
            var meshRows = rows.Select(r => new MeshReader.MeshData { MeshCode = r.Key }).ToList();
            // The units array holds only null entries, so no unit values are passed for these
            // variables.
            writeMaxAllNc("MAXALL_TIME", meshRows, names, new string[names.Length], (m, c) => rows[m.MeshCode][c], cdlFolder, maxAllPath);
        }

        /// <summary>
        /// MAXALL系のNCファイル: 格子に (lat, lon) の変数 names を並べる。value(メッシュ, 変数番号)
        /// </summary>
        private void writeMaxAllNc(string name, List<MeshReader.MeshData> meshs, string[] names, string[] units,
            Func<MeshReader.MeshData, int, double> value, string cdlFolder, string maxAllPath)
        {
            var grid = new MeshGrid(meshs.Select(m => m.MeshCode));
            var sb = new StringBuilder();
            sb.AppendLine("netcdf " + name + " {");
            // The time count is 0, because these files carry no time steps.
            sb.Append(fill(data.cdlMaxallDimensions, grid, 0));
            sb.Append(data.cdlMaxallVariables);
            // A declaration is added for each name after the template's fixed variables, matching
            // the data rows written below.
            for (int c = 0; c < names.Length; c++)
            {
                variableWrite(sb, names[c], units[c]);
            }
            sb.Append(data.cldMaxallGlobalAttributes);
            sb.AppendLine("data:");
            appendGrid(sb, grid, meshs);
            for (int c = 0; c < names.Length; c++)
            {
                sb.AppendLine(dataLine(names[c], grid.Values(meshs, m => value(m, c)).Select(num)));
            }
            sb.AppendLine("}");
            writeNc(sb.ToString(), Path.Combine(cdlFolder, name + ".cdl"), Path.Combine(maxAllPath, name + ".NC"));
        }

        private string fill(string template, MeshGrid grid, int timeCount)
        {
            return template.Replace("{LON}", grid.Lons.Count.ToString())
                           .Replace("{LAT}", grid.Lats.Count.ToString())
                           .Replace("{TIME}", timeCount.ToString())
                           .Replace("{DEPTH_THRESHOLD}", depthThresholds.Count.ToString());
        }

        /// <summary>
        /// 緯度経度、メッシュコード(上8桁と下5桁)、標高、浸水深凡例の閾値
        /// </summary>
        private void appendGrid(StringBuilder sb, MeshGrid grid, List<MeshReader.MeshData> meshs)
        {
            sb.AppendLine(dataLine("lon", grid.Lons.Select(num)));
            sb.AppendLine(dataLine("lat", grid.Lats.Select(num)));
            var codes = grid.Codes();
            // Mesh codes are written as all upper parts followed by all lower parts. For example,
            // 5339452300101 gives 53394523 and 101, and an empty cell gives 0 and 0.
            sb.AppendLine(dataLine("meshcode", codes.Select(c => (c / 100000).ToString()).Concat(codes.Select(c => (c % 100000).ToString()))));
            sb.AppendLine(dataLine("glev", grid.Values(meshs, m => m.Elevation).Select(num)));
            sb.AppendLine(dataLine("depth_threshold", depthThresholds.Select(num)));
        }

        private void variableWrite(StringBuilder sb, string name, string units)
        {
            var v = new CdlVariable(VariableType.TDouble, name) { Dimensions = new[] { new CdlDimensions("lat"), new CdlDimensions("lon") }, Units = units };
            var ms = new MemoryStream();
            // Disposing the writer flushes it into ms. MemoryStream.ToArray still works after the
            // stream is closed.
            using (var w = new StreamWriter(ms, new UTF8Encoding(false)))
            {
                v.Write(w);
            }
            sb.Append(Encoding.UTF8.GetString(ms.ToArray()));
        }

        private void writeNc(string cdl, string cdlPath, string ncPath)
        {
            // The CDL text is saved in code page 932 (Shift_JIS).
            File.WriteAllText(cdlPath, cdl, Encoding.GetEncoding(932));
            // A non-zero result becomes an IOException, which ConvertNetCDF turns into -1.
            if (NetCdfUtility.Cdl2Nc(ncPath, cdlPath) != 0)
            {
                throw new IOException("NetCDFファイルを作成できません。[" + ncPath + "]");
            }
        }

        private static string dataLine(string name, IEnumerable<string> values)
        {
            var list = values.ToList();
            // An empty list is written as "_", the CDL fill-value mark. For example, ("lat",
            // [35.1, 35.2]) gives " lat = 35.1, 35.2 ;".
            return " " + name + " = " + (list.Count == 0 ? "_" : string.Join(", ", list)) + " ;";
        }

        private static string num(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// メッシュコードから求めた緯度経度の格子。セルは南西角で並べる
        /// </summary>
        private class MeshGrid
        {
            /// <summary>
            /// Distinct cell longitudes sorted in ascending order. Lats holds the latitudes the
            /// same way.
            /// </summary>
            public readonly List<double> Lons;
            public readonly List<double> Lats;
            // メッシュコード → 格子順(lat, lon)の位置
            private readonly Dictionary<long, int> cell = new Dictionary<long, int>();

            public MeshGrid(IEnumerable<long> meshCodes)
            {
                var cells = new Dictionary<long, Tuple<double, double>>();
                // A repeated mesh code is converted only once.
                foreach (long code in meshCodes.Distinct())
                {
                    double lon = 0, lat = 0;
                    int split = 0;
                    Common.mesh2lonlat(code.ToString(), ref lon, ref lat, ref split);
                    // Rounding to 9 decimals lets cells on the same row or column, reached through
                    // floating-point arithmetic, share one axis value.
                    cells[code] = Tuple.Create(Math.Round(lon, 9), Math.Round(lat, 9));
                }
                Lons = cells.Values.Select(c => c.Item1).Distinct().OrderBy(v => v).ToList();
                Lats = cells.Values.Select(c => c.Item2).Distinct().OrderBy(v => v).ToList();
                var lonIndex = Lons.Select((v, i) => new { v, i }).ToDictionary(p => p.v, p => p.i);
                var latIndex = Lats.Select((v, i) => new { v, i }).ToDictionary(p => p.v, p => p.i);
                foreach (var c in cells)
                {
                    // Index = latIndex × Lons.Count + lonIndex. For example, with 3 longitudes,
                    // latitude index 2 and longitude index 1 give 7.
                    cell[c.Key] = latIndex[c.Value.Item2] * Lons.Count + lonIndex[c.Value.Item1];
                }
            }

            /// <summary>格子順(lat, lon)のメッシュコード。メッシュのないセルは0</summary>
            public long[] Codes()
            {
                // Cells with no mesh code keep 0.
                var ret = new long[Lats.Count * Lons.Count];
                foreach (var c in cell)
                {
                    ret[c.Value] = c.Key;
                }
                return ret;
            }

            /// <summary>格子順(lat, lon)の値。メッシュのないセルは0</summary>
            public double[] Values(List<MeshReader.MeshData> meshs, Func<MeshReader.MeshData, double> value)
            {
                var ret = new double[Lats.Count * Lons.Count];
                foreach (var m in meshs)
                {
                    // Every mesh must be one the grid was built from, or the lookup throws
                    // KeyNotFoundException. For a repeated code, the last value wins.
                    ret[cell[m.MeshCode]] = value(m);
                }
                return ret;
            }
        }
    }
}
