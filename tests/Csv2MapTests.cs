/*
 * Runs the csv2map_lib converters end to end on sample folders built by Samples and TestUtil. The
 * converters turn mesh CSVs into shapefiles, DXF, and KML with PNG overlays, turn contour CSVs
 * into the same three formats, and turn NetCDF into mesh CSVs. Each test builds fresh input in a
 * new folder, runs a converter, asserts its integer return of 0, then inspects the written bytes
 * or text. Shapefile triples go through AssertShape, which reads header fields by byte offset.
 * Read errors do not throw; they pile up in the converters' error lists, which one test checks for
 * line, column and message.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using csv2map_lib;
using Xunit;

namespace Tests
{
    public class Csv2MapTests
    {
        /// <summary>
        /// Reads a big-endian 32-bit integer at byte offset at, the byte order shapefile headers
        /// use for file code and length; for example, bytes 00 00 27 0A give 9994. A high byte of
        /// 0x80 or more gives a negative result.
        /// </summary>
        static int BigInt(byte[] b, int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];

        /// <summary>Checks a .shp/.shx/.dbf triple: header, shape type, record count and bounding box.</summary>
        static void AssertShape(string basePath, int shapeType, int records, double xmin, double ymin, double xmax, double ymax)
        {
            // The .shp header is 100 bytes: the fields at 0 and 24 are big-endian, while version,
            // shape type and bounding box are little-endian and are read with BitConverter.
            var shp = File.ReadAllBytes(basePath + ".shp");
            Assert.Equal(9994, BigInt(shp, 0));
            // File length is counted in 16-bit words, so the byte length halved must match; a
            // header-only file would read 50.
            Assert.Equal(shp.Length / 2, BigInt(shp, 24));
            Assert.Equal(1000, BitConverter.ToInt32(shp, 28));
            Assert.Equal(shapeType, BitConverter.ToInt32(shp, 32));
            // The bounding box runs xmin, ymin, xmax, ymax at offsets 36, 44, 52, 60 and is
            // compared to 6 decimal places.
            Assert.Equal(xmin, BitConverter.ToDouble(shp, 36), 6);
            Assert.Equal(ymin, BitConverter.ToDouble(shp, 44), 6);
            Assert.Equal(xmax, BitConverter.ToDouble(shp, 52), 6);
            Assert.Equal(ymax, BitConverter.ToDouble(shp, 60), 6);
            var shx = File.ReadAllBytes(basePath + ".shx");
            // The .shx has one 8-byte entry per record after its 100-byte header, so 116 bytes
            // means two records.
            Assert.Equal(records, (shx.Length - 100) / 8);
            Assert.Equal(shx.Length / 2, BigInt(shx, 24));
            // The first index entry's offset is 50 words (100 bytes), so the first record must
            // start right after the .shp header.
            Assert.Equal(50, BigInt(shx, 100));
            var dbf = File.ReadAllBytes(basePath + ".dbf");
            // The dBase header keeps the record count as a little-endian int at byte 4, and it
            // must agree with the shape count.
            Assert.Equal(records, BitConverter.ToInt32(dbf, 4));
        }

        [Fact]
        public void Mesh2Shape_BreakPointFolder_WritesEachTimeStep()
        {
            var dir = TestUtil.NewFolder();
            var bp = Samples.BreakPoint(dir);
            var (depth, speed) = Samples.Legends(dir);
            var conv = new Mesh2Shape();

            // This overload takes the break-point folder, its id and a description, and converts
            // each time-step CSV; 0 is the success return.
            Assert.Equal(0, conv.ConvertShape(bp, "BP001", "desc", speed, depth));

            Assert.Empty(conv.getMeshReadError);
            var shape = Path.Combine(bp, "BP001_SHAPE");
            // Shape type 5 is polygon; at 60 minutes there are 2 records whose box spans two cell
            // widths and one cell height, and at 120 minutes 3 records reach two cell heights.
            AssertShape(Path.Combine(shape, "BP001_00060"), 5, 2, Samples.Lon0, Samples.Lat0, Samples.Lon0 + 2 * Samples.W, Samples.Lat0 + Samples.H);
            AssertShape(Path.Combine(shape, "BP001_00120"), 5, 3, Samples.Lon0, Samples.Lat0, Samples.Lon0 + 2 * Samples.W, Samples.Lat0 + 2 * Samples.H);
            // The list length is pinned at 9 for this sample, so adding or dropping a listed
            // output in ConvertShape breaks this line.
            Assert.Equal(9, conv.getOutputFileList.Count);
            // the depth rank of 3.5 m is the last band, and the attributes are right-aligned in the row
            var dbf = Samples.Sjis.GetString(File.ReadAllBytes(Path.Combine(shape, "BP001_00120.dbf")));
            // The .dbf is decoded with Samples.Sjis so the fixed-width depth field and its rank
            // can be matched as one substring.
            Assert.Contains("     3.500 3", dbf);
        }

        [Fact]
        public void Mesh2Shape_SingleCsv_WritesIntoDestinationShapeFolder()
        {
            var dir = TestUtil.NewFolder();
            var maxall = Samples.MaxAll(dir);
            var (depth, speed) = Samples.Legends(dir);
            var conv = new Mesh2Shape();

            // The single-file overload takes the CSV path and a destination folder, and the output
            // lands in a _SHAPE folder named after the CSV under that destination.
            Assert.Equal(0, conv.ConvertShape(Path.Combine(maxall, "MAXALL_CSV", "MAXALL.CSV"), maxall, speed, depth));

            AssertShape(Path.Combine(maxall, "MAXALL_SHAPE", "MAXALL"), 5, 3, Samples.Lon0, Samples.Lat0, Samples.Lon0 + 2 * Samples.W, Samples.Lat0 + 2 * Samples.H);
        }

        [Fact]
        public void Mesh2DXF_WritesSolidsInLegendColoursOutlineAndLegend()
        {
            var dir = TestUtil.NewFolder();
            var bp = Samples.BreakPoint(dir);
            var (depth, speed) = Samples.Legends(dir);
            var conv = new Mesh2DXF();

            Assert.Equal(0, conv.ConvertDXF(bp, "BP001", "desc", speed, depth));

            var path = Path.Combine(bp, "BP001_DXF", "BP001_00060.dxf");
            Assert.Contains(path, conv.getOutputFileList);
            var lines = File.ReadAllLines(path, Samples.Sjis);
            Assert.Equal("SECTION", lines[1]);
            // $TDCREATE is followed by a group-code line and then its value, a Julian day number;
            // above 2400000 shows a real creation date was written.
            var create = Array.IndexOf(lines, "$TDCREATE");
            Assert.True(double.Parse(lines[create + 2]) > 2400000);
            // The last three lines must be exactly ENDSEC, 0, EOF.
            Assert.Equal(new[] { "ENDSEC", "0", "EOF" }, lines.Skip(lines.Length - 3));
            // depth 0.3 m lies in the band from 0 (230,255,102); depth 0.8 m in the band from 0.5 (153,255,255)
            string Colour(int r, int g, int b) => ((r << 16) | (g << 8) | b).ToString();
            // A SOLID is picked by its entity line and the layer name two lines below it; the
            // colour value is read four lines below the entity line.
            var solids = Enumerable.Range(0, lines.Length).Where(i => lines[i] == "SOLID" && lines[i + 2] == "sinsui_Map").ToList();
            // Order matters: the 0.3 m cell's solid comes before the 0.8 m one, each with its
            // band's packed RGB value, for example 230,255,102 packs to 15138662.
            Assert.Equal(new[] { Colour(230, 255, 102), Colour(153, 255, 255) }, solids.Select(i => lines[i + 4]));
            Assert.Equal(2, Enumerable.Range(0, lines.Length).Count(i => lines[i] == "SOLID" && lines[i + 2] == "ryusoku_Map"));
            // Exactly four LINE entities go on the outline layer.
            Assert.Equal(4, Enumerable.Range(0, lines.Length).Count(i => lines[i] == "LINE" && lines[i + 2] == "outline"));
            // Legend captions and ranges are written as whole lines in full-width characters, so
            // they are matched line by line.
            Assert.Contains("浸水深＿凡例", lines);
            Assert.Contains("０．５～３．０ｍ", lines);
            Assert.Contains("１．０（ｍ／ｓ）～", lines);
        }

        [Fact]
        public void Mesh2KML_BreakPointAndRiverFolder_WriteOverlaysAndPngs()
        {
            var dir = TestUtil.NewFolder();
            var bp = Samples.BreakPoint(dir);
            Samples.Metadata(dir, "BP001");
            var maxall = Samples.MaxAll(dir);
            var (depth, speed) = Samples.Legends(dir);

            var conv = new Mesh2KML();
            // The last argument is the PNG width in pixels, which the Bitmap check below confirms
            // as 500.
            Assert.Equal(0, conv.ConvertKMLBreakpoint(bp, speed, depth, 500));
            var kml = Path.Combine(bp, "BP001_KML");
            var series = File.ReadAllText(Path.Combine(kml, "BP001_depth.kml"));
            Assert.Contains("<href>BP001_depth_60.png</href>", series);
            Assert.Contains("<href>BP001_depth_120.png</href>", series);
            // A <begin> element shows the depth overlays carry time spans for the series.
            Assert.Contains("<begin>", series);
            Assert.Contains("<href>BP001_max_speed.png</href>", File.ReadAllText(Path.Combine(kml, "BP001_max_speed.kml")));
            using (var png = new Bitmap(Path.Combine(kml, "BP001_depth_120.png")))
            {
                Assert.Equal(500, png.Width);
                // the cell at the south-west corner is 1.2 m deep: the band from 0.5 (153,255,255)
                var c = png.GetPixel(10, png.Height - 10);
                Assert.Equal(Color.FromArgb(255, 153, 255, 255).ToArgb(), c.ToArgb());
            }

            // Deleting BP001's KML folder forces the river-level run below to write those files
            // again itself.
            Directory.Delete(kml, true);
            var river = new Mesh2KML();
            // Run on the river folder, ConvertKML reaches both the break-point folder and MAXALL,
            // as the two checks after it show.
            Assert.Equal(0, river.ConvertKML(dir, speed, depth, 500));
            Assert.True(File.Exists(Path.Combine(kml, "BP001_speed_60.png")));
            Assert.Contains("<href>MAXALL_depth.png</href>", File.ReadAllText(Path.Combine(maxall, "MAXALL_KML", "MAXALL_depth.kml")));
        }

        [Fact]
        public void Contour_ToShapeDxfAndKml()
        {
            var dir = TestUtil.NewFolder();
            var contour = Samples.Contour(dir);
            var (depth, _) = Samples.Legends(dir);

            var shp = new Contour2Shape();
            // The output path has no extension; c.shp, c.shx and c.dbf are written beside it.
            Assert.Equal(0, shp.ConvertShape(contour, Path.Combine(dir, "c")));
            // Shape type 3 is polyline, with two contour records.
            AssertShape(Path.Combine(dir, "c"), 3, 2, 139.7625, 35.675, 139.765, 35.6767);
            // The contour attribute 3 is written into the .dbf as a fixed-width number with two
            // decimals.
            Assert.Contains("    3.00", Samples.Sjis.GetString(File.ReadAllBytes(Path.Combine(dir, "c.dbf"))));

            var dxf = new Contour2DXF();
            Assert.Equal(0, dxf.ConvertDXF(contour, Path.Combine(dir, "c.dxf"), depth));
            var lines = File.ReadAllLines(Path.Combine(dir, "c.dxf"), Samples.Sjis);
            // Three LINE segments go on the contour layer.
            Assert.Equal(3, Enumerable.Range(0, lines.Length).Count(i => lines[i] == "LINE" && lines[i + 2] == "horaku_contour"));
            Assert.Equal(4, Enumerable.Range(0, lines.Length).Count(i => lines[i] == "LINE" && lines[i + 2] == "outline"));

            var kml = new Contour2KML();
            // The k folder does not exist yet inside the new test folder, so ConvertKML has to
            // create it.
            Assert.Equal(0, kml.ConvertKML(contour, Path.Combine(dir, "k", "c"), depth, 500));
            Assert.Contains("<href>c.png</href>", File.ReadAllText(Path.Combine(dir, "k", "c.kml")));
            Assert.True(new FileInfo(Path.Combine(dir, "k", "c.png")).Length > 0);
            // a bare output name is written in the working folder
            var bare = "c_" + Guid.NewGuid().ToString("N");
            // The GUID suffix keeps files in the shared working folder from clashing across runs.
            Assert.Equal(0, kml.ConvertKML(contour, bare, depth, 500));
            Assert.True(File.Exists(bare + ".png") && File.Exists(bare + ".kml"));
        }

        [Fact]
        public void ReadErrors_AreReportedWithLineAndMessage()
        {
            var dir = TestUtil.NewFolder();
            var bp = Samples.BreakPoint(dir);
            var (depth, speed) = Samples.Legends(dir);
            // Swapping the 0.800 field for x makes the second data row non-numeric.
            Samples.Write(Path.Combine(bp, "BP001_CSV", "BP001_00060.CSV"), Samples.MeshLines(Samples.Rows60[0], Samples.Rows60[1].Replace(",0.800,", ",x,")));
            Samples.Write(depth, "0,0,0,0,min", "a,255,102,255,0", "1,2,3");

            var conv = new Mesh2Shape();
            // The return code is not asserted; the checks read only the error lists.
            conv.ConvertShape(bp, "BP001", "desc", speed, depth);
            var err = Assert.Single(conv.getMeshReadError);
            Assert.Equal(5, err.ErrorLine);
            Assert.Equal("実数[999.999999]形式で入力してください。", err.ErrorMessage);
            Assert.Equal(new[] { 2, 3 }, conv.getDepthColorReadError.Select(e => e.ErrorLine));
            Assert.Equal("要素数が異なります。", conv.getDepthColorReadError[1].ErrorMessage);

            var contour = Path.Combine(dir, "bad_contour.csv");
            Samples.Write(contour, "0.5", "1,139.76,35.67", "2,x,35.68", "1,2");
            var c = new Contour2Shape();
            c.ConvertShape(contour, Path.Combine(dir, "bad"));
            // A bad value is reported with its 1-based column, 2 for x in "2,x,35.68", while a
            // field-count error reports column 0.
            Assert.Equal(new[] { (3, 2), (4, 0) }, c.getContoreReadError.Select(e => (e.ErrorLine, e.ErrorColumn)));

            // a blank row in a mesh block and a short row in MAXALL.CSV are column-count errors; the
            // river runs keep every folder's errors; a legend of bad rows gives its line errors
            var river = Samples.River(TestUtil.NewFolder());
            Samples.BreakPoint(river, "BP002");
            Samples.Metadata(river, "BP001", "BP002");
            Samples.Write(Path.Combine(river, "BP001", "BP001_CSV", "BP001_00060.CSV"), "浸水メッシュ数", "2", Samples.MeshHeader, Samples.Rows60[0], "", Samples.Rows60[1]);
            var maxCsv = Path.Combine(river, "MAXALL", "MAXALL_CSV", "MAXALL.CSV");
            Samples.Write(maxCsv, "浸水メッシュ数", "2", Samples.MeshHeader, Samples.RowsMax[0], "1,2", Samples.RowsMax[1]);
            Samples.Write(depth, "a,b,c,d,e", "1,2,3");
            bool Short(CsvReadError e, string file) => e.ErrorFile.EndsWith(file) && e.ErrorLine == 5 && e.ErrorMessage == "要素数が異なります。";
            var dxf = new Mesh2DXF();
            // Read errors leave the return code at 0; they are only reported.
            Assert.Equal(0, dxf.ConvertDXF(river, speed, depth));
            Assert.Contains(dxf.getMeshReadError, e => Short(e, "BP001_00060.CSV"));
            Assert.Contains(dxf.getMeshReadError, e => Short(e, "MAXALL.CSV"));
            Assert.Equal(new[] { 1, 2 }, dxf.getDepthColorReadError.Select(e => e.ErrorLine));
            var kml = new Mesh2KML();
            Assert.Equal(0, kml.ConvertKML(river, speed, depth, 500));
            Assert.Contains(kml.getMeshReadError, e => Short(e, "BP001_00060.CSV"));
            Assert.Contains(kml.getMeshReadError, e => Short(e, "MAXALL.CSV"));
            var shape = new Mesh2Shape();
            // A trailing separator on the river path must still be treated as the river folder.
            Assert.Equal(0, shape.ConvertShape(river + Path.DirectorySeparatorChar, speed, depth));
            Assert.Contains(shape.getMeshReadError, e => Short(e, "BP001_00060.CSV"));
            // Assert.Single shows this call starts with an empty error list, so nothing from the
            // previous call is kept.
            Assert.Equal(0, shape.ConvertShape(maxCsv, Path.Combine(river, "MAXALL"), speed, depth));
            Assert.True(Short(Assert.Single(shape.getMeshReadError), "MAXALL.CSV"));
        }

        [Fact]
        public void NetCDF2Mesh_WritesMeshCsvsAndBreakPointFile()
        {
            var dir = TestUtil.NewFolder();
            // Ncgen builds the NetCDF file from the CDL text in BreakPointCdl.
            var nc = TestUtil.Ncgen(dir, "BP001", BreakPointCdl);
            var outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(outDir);
            var cdlDir = Path.Combine(dir, "cdl");
            Directory.CreateDirectory(cdlDir);

            var conv = new NetCDF2Mesh();
            Assert.Equal(0, conv.ConvertMesh(nc, outDir, cdlDir, ""));

            Assert.Empty(conv.getCdlReadError);
            var csv = Path.Combine(outDir, "BP001", "BP001_CSV");
            var t60 = File.ReadAllLines(Path.Combine(csv, "BP001_00060.CSV"), Samples.Sjis);
            Assert.Equal("1", t60[1]);
            // The two meshcode levels join into 5339461110000, followed by glev, depth and speed;
            // 139.7625 is the centre longitude 139.763125 minus half the 0.00125 spacing.
            Assert.StartsWith("5339461110000,1.5,0.3,0.2,139.7625,35.675,", t60[3]);
            var t120 = File.ReadAllLines(Path.Combine(csv, "BP001_00120.CSV"), Samples.Sjis);
            Assert.Equal(new[] { "5339461110000", "5339461110100" }, t120.Skip(3).Select(l => l.Split(',')[0]));
            // Corner coordinates start at field 4 as lon/lat pairs: the second pair's lon minus
            // the first gives the width, and the third pair's lat minus the first gives the
            // height.
            var cell = t120[4].Split(',').Skip(4).Select(double.Parse).ToArray();
            Assert.Equal(Samples.H, cell[5] - cell[1], 9);
            Assert.Equal(Samples.W, cell[2] - cell[0], 9);
            Assert.True(File.Exists(Path.Combine(csv, "BP001_MAX.CSV")));

            var reader = new MeshReader();
            var bpd = reader.ReadBreakPointData(Path.Combine(outDir, "BP001"));
            Assert.Empty(reader.getError);
            // The MAX file comes first with time -1, then the steps in ascending time.
            Assert.Equal(new[] { "BP001_MAX.CSV", "BP001_00060.CSV", "BP001_00120.CSV" }, bpd.TimeSeries.Select(t => t.CSVFileName));
            Assert.Equal(new[] { -1, 60, 120 }, bpd.TimeSeries.Select(t => t.Time));
            // CoordinatePoint.X takes the breakpoint_position_center_lon attribute.
            Assert.Equal(139.763, bpd.CoordinatePoint.X);
        }

        /// <summary>
        /// Data are row-major with time outermost, so depth 0.3 and 0 belong to time 60 and 1.2 and
        /// 3.5 to time 120. meshcode lists level 0 for both cells, then level 1.
        /// </summary>
        public const string BreakPointCdl = @"netcdf BP001 {
dimensions:
	lon = 2 ;
	lat = 1 ;
	time = 2 ;
	meshcode_level = 2 ;
variables:
	double lon(lon) ;
	double lat(lat) ;
	int time(time) ;
	int meshcode(meshcode_level, lat, lon) ;
	double glev(lat, lon) ;
	double depth(time, lat, lon) ;
	double speed(time, lat, lon) ;
	double depthMax(lat, lon) ;
	double speedMax(lat, lon) ;

// global attributes:
		:breakpoint_id = ""BP001"" ;
		:breakpoint_position_center_lat = ""35.6755"" ;
		:breakpoint_position_center_lon = ""139.763"" ;
		:breakpoint_position_name = ""地点"" ;
data:

 lon = 139.763125, 139.764375 ;
 lat = 35.6754166666667 ;
 time = 60, 120 ;
 meshcode = 53394611, 53394611, 10000, 10100 ;
 glev = 1.5, 2 ;
 depth = 0.3, 0, 1.2, 3.5 ;
 speed = 0.2, 0, 0.4, 1.1 ;
 depthMax = 1.2, 3.5 ;
 speedMax = 0.4, 1.1 ;
}
";
    }
}
