/*
 * Builds small result folders in the layouts that the converters and panels read, each written
 * through Write in Shift_JIS with CRLF line ends. Every mesh row comes from MeshRow, so mesh codes
 * and corner coordinates agree across the mesh, time and zone files. River puts METADATA.CSV, a
 * breakpoint, MAXALL, KENSAKU and DZONE together in one folder. The row arrays serve both as
 * converter input and as the tests' expected values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Tests
{
    /// <summary>
    /// Small result folders in the layouts the program reads: a river folder with METADATA.CSV, a
    /// breakpoint folder, MAXALL, contour and legend CSVs, all in Shift_JIS.
    /// </summary>
    static class Samples
    {
        public static readonly Encoding Sjis = Encoding.GetEncoding(932);
        public const string MeshHeader = "メッシュコード,標高,浸水深,流速,P1経度,P1緯度,P2経度,P2緯度,P3経度,P3緯度,P4経度,P4緯度";
        /// <summary>
        /// Mesh origin and cell size in degrees: W is 0.00125 of longitude, and H is 30 seconds
        /// divided by 10, about 0.000833 of latitude.
        /// </summary>
        public const double Lon0 = 139.7625, Lat0 = 35.675, W = 0.00125, H = 30.0 / 3600 / 10;

        /// <summary>
        /// Creates the parent folder, then writes the lines joined by CRLF with a final CRLF.
        /// </summary>
        public static void Write(string path, params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Sjis);
        }

        /// <summary>
        /// The invariant culture keeps '.' as the decimal mark whatever the machine's culture.
        /// </summary>
        static string F(double d, string f = "0.000000") => d.ToString(f, CultureInfo.InvariantCulture);

        /// <summary>A cell of the 1/10 split of third mesh 53394611, i to the east, j to the north.</summary>
        public static string MeshRow(int i, int j, double elev, double depth, double speed)
        {
            // Example: MeshRow(1, 0, ...) gives x = 139.76375, y = 35.675 and code 5339461110100;
            // corners P1 to P4 run southwest, southeast, northeast and northwest.
            double x = Lon0 + i * W, y = Lat0 + j * H;
            return string.Join(",", $"533946111{i:00}{j:00}", F(elev, "0.00"), F(depth, "0.000"), F(speed, "0.000"),
                F(x), F(y), F(x + W), F(y), F(x + W), F(y + H), F(x), F(y + H));
        }

        /// <summary>A time file (MAXALL_TIME.CSV, BPnnn_TIME.CSV) of two meshes.</summary>
        public static readonly string[] TimeLines =
        {
            "浸水メッシュ数", "2",
            "メッシュコード,浸水開始時間,最大浸水深,最大浸水深時間,排水時間0.5m,排水時間0.3m,排水時間0.05m,排水時間0.01m,浸水継続時間0.5m,最大流速,P1経度,P1緯度,P2経度,P2緯度,P3経度,P3緯度,P4経度,P4緯度",
            TimeRow(0, 0, 30, 1.2, 60, 720), TimeRow(1, 0, 20, 3.5, 90, 1500)
        };

        /// <summary>A MAXALL_TIME.CSV row: start, max depth and its time, drain times and duration, max speed.</summary>
        public static string TimeRow(int i, int j, int start, double maxDepth, int maxTime, int duration)
        {
            // Reuses MeshRow for the code and skips its elevation, depth and speed, so the eight
            // corner values follow the time columns.
            var cells = MeshRow(i, j, 0, 0, 0).Split(',');
            // Drain times 100 to 130 and the max speed 0.500 are the same for every row.
            return string.Join(",", new[] { cells[0], start.ToString(), F(maxDepth, "0.000"), maxTime.ToString(),
                "100", "110", "120", "130", duration.ToString(), "0.500" }.Concat(cells.Skip(4)));
        }

        public static string[] MeshLines(params string[] rows)
        {
            return new[] { "浸水メッシュ数", rows.Length.ToString(), MeshHeader }.Concat(rows).ToArray();
        }

        /// <summary>
        /// Rows60 lacks cell (1,1), which first appears at 120 minutes; RowsMax holds the same
        /// values as Rows120.
        /// </summary>
        public static readonly string[] Rows60 = { MeshRow(0, 0, 1.5, 0.3, 0.2), MeshRow(1, 0, 2.0, 0.8, 0.6) };
        public static readonly string[] Rows120 = { MeshRow(0, 0, 1.5, 1.2, 0.4), MeshRow(1, 0, 2.0, 3.5, 1.1), MeshRow(1, 1, 2.5, 0.6, 0.3) };
        public static readonly string[] RowsMax = { MeshRow(0, 0, 1.5, 1.2, 0.4), MeshRow(1, 0, 2.0, 3.5, 1.1), MeshRow(1, 1, 2.5, 0.6, 0.3) };

        /// <summary>BPnnn with BREAK_POINT.CSV and its mesh CSVs (60 and 120 minutes, and the maximum).</summary>
        public static string BreakPoint(string parent, string bp = "BP001")
        {
            var dir = Path.Combine(parent, bp);
            // The point's coordinates and symbol come first, then the maximum file entry, then the
            // count 2 and the two timed entries whose layer names the viewer shows.
            Write(Path.Combine(dir, "BREAK_POINT.CSV"),
                "破堤点座標_経度,破堤点座標_緯度,シンボルマーク番号",
                "139.763000,35.675500,4",
                "名称,レイヤー名,浸水深データファイル名",
                $"最大値,MAX,{bp}_MAX.CSV",
                "浸水深データ数,,",
                "2,,",
                "名称,レイヤー名,浸水深データファイル名",
                $"地点_00060分,{bp}_00060m,{bp}_00060.CSV",
                $"地点_00120分,{bp}_00120m,{bp}_00120.CSV");
            var csv = Path.Combine(dir, bp + "_CSV");
            Write(Path.Combine(csv, bp + "_00060.CSV"), MeshLines(Rows60));
            Write(Path.Combine(csv, bp + "_00120.CSV"), MeshLines(Rows120));
            Write(Path.Combine(csv, bp + "_MAX.CSV"), MeshLines(RowsMax));
            return dir;
        }

        public static string Metadata(string dir, params string[] bps)
        {
            var lines = new List<string>
            {
                "区分,項目,入力",
                "ファイル識別子,ファイル識別子,サンプル",
                "識別情報,西側境界経度,139.700000",
                "識別情報,東側境界経度,139.800000",
                "識別情報,南側境界緯度,35.600000",
                "識別情報,北側境界緯度,35.700000",
                $"フォルダ説明個数,フォルダ説明個数,{bps.Length}",
            };
            // One folder description line follows the count line for each breakpoint.
            lines.AddRange(bps.Select(bp => $"フォルダ説明,{bp},破堤点{bp}"));
            var path = Path.Combine(dir, "METADATA.CSV");
            Write(path, lines.ToArray());
            return path;
        }

        public static string MaxAll(string parent)
        {
            var dir = Path.Combine(parent, "MAXALL");
            Write(Path.Combine(dir, "MAXALL_CSV", "MAXALL.CSV"), MeshLines(RowsMax));
            Write(Path.Combine(dir, "MAXALL_CSV", "MAXALL_TIME.CSV"), TimeLines);
            return dir;
        }

        /// <summary>DZONE\DZONE_CSV\DZONE.CSV with zone types 1, 2 and 3.</summary>
        public static string Dzone(string parent)
        {
            var dir = Path.Combine(parent, "DZONE");
            // Each tuple is (i, j, zone type); the row keeps the code and corners and puts the
            // zone type between them.
            var rows = new[] { (0, 0, 1), (1, 0, 2), (1, 1, 3) }.Select(c =>
            {
                var cells = MeshRow(c.Item1, c.Item2, 0, 0, 0).Split(',');
                return string.Join(",", new[] { cells[0], c.Item3.ToString() }.Concat(cells.Skip(4)));
            }).ToArray();
            Write(Path.Combine(dir, "DZONE_CSV", "DZONE.CSV"),
                new[] { "メッシュ数", rows.Length.ToString(), "メッシュコード,区域区分,P1経度,P1緯度,P2経度,P2緯度,P3経度,P3緯度,P4経度,P4緯度" }.Concat(rows).ToArray());
            return dir;
        }

        /// <summary>KENSAKU with WL_STATION.CSV and TIME_CSV\BPnnn_TIME.CSV.</summary>
        public static string Kensaku(string parent, string bp = "BP001")
        {
            var dir = Path.Combine(parent, "KENSAKU");
            Write(Path.Combine(dir, "WL_STATION.CSV"), "破堤点No,観測所名,水系・河川名,決壊位置,事務所,局番",
                $"{bp},観測所,荒川,左岸１０ｋ,12345,678");
            Write(Path.Combine(dir, "TIME_CSV", bp + "_TIME.CSV"), TimeLines);
            return dir;
        }

        /// <summary>A river folder: METADATA.CSV, BP001, MAXALL, KENSAKU and DZONE.</summary>
        public static string River(string dir)
        {
            Metadata(dir, "BP001");
            BreakPoint(dir);
            MaxAll(dir);
            Kensaku(dir);
            Dzone(dir);
            return dir;
        }

        /// <summary>Depth and speed legends in the form ColorReader and the settings read.</summary>
        public static (string depth, string speed) Legends(string dir)
        {
            var depth = Path.Combine(dir, "legend_depth.csv");
            // Each row is red, green, blue, alpha and value, and the first row has min in place of
            // a value.
            Write(depth, "0,0,0,0,min", "230,255,102,255,0", "153,255,255,255,0.5", "230,166,255,255,3");
            var speed = Path.Combine(dir, "legend_speed.csv");
            Write(speed, "0,0,0,0,min", "0,0,159,255,0.01", "255,0,0,255,1");
            return (depth, speed);
        }

        /// <summary>Two contour lines, of 0.5 m and 3 m, in the form ContourReader reads.</summary>
        public static string Contour(string dir)
        {
            var path = Path.Combine(dir, "contour.csv");
            // Each contour starts with its value line, followed by numbered longitude,latitude
            // points: three points at 0.5 and two at 3.
            Write(path, "0.5", "1,139.7625,35.675", "2,139.765,35.6758", "3,139.765,35.6767",
                        "3", "1,139.7637,35.6752", "2,139.7645,35.6755");
            return path;
        }
    }
}
