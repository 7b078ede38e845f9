/*
 * Drives SinsuiTool's job layer on sample river folders. DataManagerFactory picks a manager from
 * the folder layout and a FileType, and each test then runs one of these through it: folder
 * validation, format checking, contour making, batch conversion, or a CSV/NetCDF round trip.
 * Checked loads configuration, builds the manager, sets its SelInfo target and asserts a clean
 * CheckFormat before returning it, so later calls run on checked input. Conversions that include
 * contours need MakeContour to have run first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SinsuiTool.BuisinessLogic;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's jobs, from DataManagerFactory through the managers, on sample folders.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// FileType.Auto lets the factory choose the manager, while NetCDF asks for the NetCDF
        /// managers.
        /// </summary>
        static DataManager Checked(string path, FileType type = FileType.Auto)
        {
            TestUtil.LoadConfig();
            var m = DataManagerFactory.Factory(path, type);
            m.SelInfo = new SelectedInfo { TargetFolder = path };
            // Any result other than OK fails; each one is formatted as message, path and line so a
            // failure shows where it came from.
            var ng = m.CheckFormat().Where(r => r.Result != ResultCode.OK).Select(r => r.Message + r.FilePath + ":" + r.LineNo).ToList();
            Assert.Empty(ng);
            return m;
        }

        [Fact]
        public void FolderSelect_DetectsEachKindAndRejectsOthers()
        {
            var river = Samples.River(TestUtil.NewFolder());
            // Each subfolder kind maps to its own manager, while a CSV subfolder such as BP001_CSV
            // is not a valid target and yields null.
            Assert.IsType<CsvKasenCodeManager>(DataManagerFactory.Factory(river, FileType.Auto));
            Assert.IsType<CsvBreakPointManager>(DataManagerFactory.Factory(Path.Combine(river, "BP001"), FileType.Auto));
            Assert.IsType<CsvMaxAllManager>(DataManagerFactory.Factory(Path.Combine(river, "MAXALL"), FileType.CSV));
            Assert.IsType<CsvKensakuManager>(DataManagerFactory.Factory(Path.Combine(river, "KENSAKU"), FileType.Auto));
            Assert.IsType<CsvDzoneManager>(DataManagerFactory.Factory(Path.Combine(river, "DZONE"), FileType.Auto));
            // Forcing NetCDF on this CSV river folder yields null.
            Assert.Null(DataManagerFactory.Factory(river, FileType.NetCDF));
            Assert.Null(DataManagerFactory.Factory(Path.Combine(river, "BP001", "BP001_CSV"), FileType.Auto));

            var result = DataManagerFactory.Factory(river, FileType.Auto).ValidateFolderStructure();
            Assert.Equal(FolderStructureResult.ResultCode.Correct, result.Result);
            // The expected file order is exact, so changing how the folders are walked breaks this
            // line.
            Assert.Equal(new[] { "BP001_MAX.CSV", "BP001_00060.CSV", "BP001_00120.CSV", "MAXALL.CSV", "MAXALL_TIME.CSV", "BP001_TIME.CSV", "DZONE.CSV" }, result.Files);

            File.Delete(Path.Combine(river, "BP001", "BP001_CSV", "BP001_00120.CSV"));
            // Deleting one time-step CSV turns the result Corrupt, and the message names the
            // missing file.
            var missing = new CsvKasenCodeManager(river).ValidateFolderStructure();
            Assert.Equal(FolderStructureResult.ResultCode.Corrupt, missing.Result);
            Assert.Contains("BP001_00120.CSV", missing.ErrorMessage);
        }

        [Fact]
        public void FormatCheck_RiverFolderIsOkAndErrorsNameLineAndColumn()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var manager = Checked(river);
            Assert.NotNull(manager.Meta);

            var mesh = Path.Combine(river, "BP001", "BP001_CSV", "BP001_00060.CSV");
            Samples.Write(mesh, Samples.MeshLines(Samples.Rows60[0], Samples.Rows60[1].Replace(",0.800,", ",-0.800,")));
            var results = DataManagerFactory.Factory(river, FileType.Auto).CheckFormat().Where(r => r.Result == ResultCode.NG).ToList();
            Assert.Equal(new[] { (mesh, 4, 2), (mesh, -1, -1) }, results.Select(r => (r.FilePath, r.LineNo, r.ColNo)));
        }

        [Fact]
        public void MakeContour_WritesContourFilesWhereTheManagersLook()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var maxall = Checked(Path.Combine(river, "MAXALL"));

            // The first written file is the path GetContourFilePath gives, and the second is the
            // time contour beside it.
            var made = maxall.MakeContour().Select(r => r.DestFile).ToList();

            Assert.Equal(new[] { maxall.GetContourFilePath(), Path.Combine(river, "MAXALL", "MAXALL_CONTOUR", "MAXALL_TIME_CONTOUR.csv") }, made);
            var reader = new csv2map_lib.ContourReader();
            var lines = reader.readContour(made[0]);
            Assert.Empty(reader.getError);
            // The contour attributes are the band starts 0, 0.5 and 3.
            Assert.Equal(new[] { "0", "0.5", "3" }, lines.Select(l => l.Attr).Distinct());

            var dzone = Checked(Path.Combine(river, "DZONE"));
            // DZONE writes exactly one contour file.
            var dz = dzone.MakeContour().Single().DestFile;
            Assert.Equal(Path.Combine(river, "DZONE", "DZONE_CONTOUR", "DZONE_CONTOUR.csv"), dz);
            Assert.NotEmpty(new csv2map_lib.ContourReader().readContour(dz));
        }

        [Fact]
        public void ConvertData_BreakPointFolderToGisCadKml()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var bp = Checked(Path.Combine(river, "BP001"));

            // One result comes back for each output format, and the shapefile, DXF and KML outputs
            // are then checked on disk.
            var results = bp.ConvertBatch();

            Assert.All(results, r => Assert.Equal(ResultCode.OK, r.Result));
            Assert.Equal(3, results.Count);
            var folder = Path.Combine(river, "BP001");
            Assert.True(File.Exists(Path.Combine(folder, "BP001_SHAPE", "BP001_00060.shp")));
            Assert.True(File.Exists(Path.Combine(folder, "BP001_DXF", "BP001_00120.dxf")));
            Assert.True(File.Exists(Path.Combine(folder, "BP001_KML", "BP001_depth.kml")));
        }

        [Fact]
        public void ConvertData_MaxAllAndDzoneWithTheirContours()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var maxall = Checked(Path.Combine(river, "MAXALL"));
            // ToList enumerates the results, so the contour CSVs exist before ConvertBatch runs
            // even if MakeContour yields lazily.
            maxall.MakeContour().ToList();
            var dzone = Checked(Path.Combine(river, "DZONE"));
            dzone.MakeContour().ToList();

            var results = maxall.ConvertBatch().Concat(dzone.ConvertBatch()).ToList();

            Assert.All(results, r => Assert.Equal(ResultCode.OK, r.Result));
            var m = Path.Combine(river, "MAXALL");
            Assert.True(File.Exists(Path.Combine(m, "MAXALL_SHAPE", "MAXALL.shp")));
            Assert.True(File.Exists(Path.Combine(m, "MAXALL_SHAPE", "MAXALL_CONTOUR.shp")));
            Assert.True(File.Exists(Path.Combine(m, "MAXALL_DXF", "MAXALL.dxf")));
            // Each name is checked with the extension casing its writer uses: .DXF for contours
            // and DZONE, .dxf for the mesh.
            Assert.True(File.Exists(Path.Combine(m, "MAXALL_DXF", "MAXALL_CONTOUR.DXF")));
            Assert.True(File.Exists(Path.Combine(m, "MAXALL_KML", "MAXALL_depth.kml")));
            Assert.True(File.Exists(Path.Combine(m, "MAXALL_KML", "MAXALL_CONTOUR.kml")));
            var d = Path.Combine(river, "DZONE");
            Assert.True(File.Exists(Path.Combine(d, "DZONE_SHAPE", "DZONE.shp")));
            Assert.True(File.Exists(Path.Combine(d, "DZONE_DXF", "DZONE.DXF")));
            Assert.True(File.Exists(Path.Combine(d, "DZONE_KML", "DZONE.png")));
        }

        [Fact]
        public void ConvertData_RiverFolderConvertsEverySubFolder()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var manager = Checked(river);

            // On the river folder, ConvertToShape converts every subfolder and reports a result
            // for each input.
            var results = manager.ConvertToShape();

            // BP001 and the MAXALL mesh convert; the contours were not made yet, so they are reported
            var ok = results.Where(r => r.Result == ResultCode.OK).Select(r => r.Message).ToList();
            Assert.Equal(2, ok.Count);
            Assert.Contains(results, r => r.Result != ResultCode.OK && r.Message.Contains("MAXALL_CONTOUR.csv"));
            Assert.True(File.Exists(Path.Combine(river, "BP001", "BP001_SHAPE", "BP001_MAX.shp")));
            // KENSAKU converts nothing
            Assert.Empty(new CsvKensakuManager(Path.Combine(river, "KENSAKU")).ConvertBatch());
        }

        [Fact]
        public void CsvNetCdf_RiverToNetCdfAndBack()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var csv = Checked(river);
            // Names reads the first field of BREAK_POINT.CSV after its seven header lines, so the
            // round trip can be compared.
            List<string> Names() => File.ReadAllLines(Path.Combine(river, "BP001", "BREAK_POINT.CSV"), Samples.Sjis).Skip(7).Select(l => l.Split(',')[0]).ToList();
            var names = Names();

            // An empty result is the success case for ConvertToNetCdf.
            Assert.Empty(csv.ConvertToNetCdf());

            var nc = Checked(river, FileType.NetCDF);
            Assert.IsType<NcKasenCodeManager>(nc);
            // Deleting BP001_CSV makes ConvertToCsv rebuild the CSVs from NetCDF alone.
            Directory.Delete(Path.Combine(river, "BP001", "BP001_CSV"), true);
            Assert.Empty(nc.ConvertToCsv());
            var back = new csv2map_lib.MeshReader().ReadMaxAllData(Path.Combine(river, "BP001", "BP001_CSV", "BP001_00120.CSV"));
            // ReadMaxAllData also reads a time-step file, and the three depths come back in file
            // order.
            Assert.Equal(new[] { 1.2, 3.5, 0.6 }, back.Select(m => m.Depth));
            Assert.Equal(names, Names());
        }
    }
}
