/*
 * Runs Mesh2netCDF on sample folders and reads its output back with ncdump. A breakpoint folder
 * gives one NC file and a river folder gives one per breakpoint plus the MAXALL files. NetCDF2Mesh
 * must turn an NC file back into equal mesh CSVs. A bad cell is reported by line and column while
 * the conversion still returns 0, and a failed write returns -1.
 */
using System.IO;
using System.Linq;
using csv2map_lib;
using Xunit;

namespace Tests
{
    public class Mesh2netCDFTests
    {
        [Fact]
        public void BreakPointFolder_WritesNcWithMeshValues()
        {
            var dir = TestUtil.NewFolder();
            var bp = Samples.BreakPoint(dir);
            var (depth, _) = Samples.Legends(dir);

            var conv = new Mesh2netCDF();
            Assert.Equal(0, conv.ConvertNetCDF(bp, Path.Combine(dir, "cdl"), depth));

            Assert.Empty(conv.getMeshReadError);
            var dump = TestUtil.Run("ncdump", $"\"{Path.Combine(bp, "BP001.NC")}\"");
            // The two timed mesh files listed in BREAK_POINT.CSV, 60 and 120 minutes, become the
            // time axis.
            Assert.Contains("time = 60, 120 ;", dump);
            // Mesh codes are laid out on a 2 by 2 grid of cells, first the third-mesh part and
            // then the rest: cell (1,1), code 5339461110101, gives 53394611 and 10101, and the
            // empty cell (0,1) is 0 in both.
            Assert.Contains("meshcode =\n  53394611, 53394611,\n  0, 53394611,\n  10000, 10100,\n  0, 10101 ;", dump);
            // Depth per time on that grid: at 60 minutes only the two cells of Rows60 have values,
            // so the second grid row is 0, 0; at 120 minutes cell (1,1) adds 0.6.
            Assert.Contains("depth =\n  0.3, 0.8,\n  0, 0,\n  1.2, 3.5,\n  0, 0.6 ;", dump);
            Assert.Contains("depthMax =\n  1.2, 3.5,\n  0, 0.6 ;", dump);
            // The thresholds are the depth legend values after its min row: 0, 0.5 and 3.
            Assert.Contains("depth_threshold = 0, 0.5, 3 ;", dump);
            Assert.Contains(":breakpoint_id = \"BP001\" ;", dump);
            Assert.True(File.Exists(Path.Combine(dir, "cdl", "BP001.cdl")));
        }

        [Fact]
        public void RiverFolder_WritesNcWhereTheNetCdfManagersLook()
        {
            var dir = TestUtil.NewFolder();
            Samples.BreakPoint(dir, "BP001");
            Samples.BreakPoint(dir, "BP002");
            Samples.Metadata(dir, "BP001", "BP002");
            var maxall = Samples.MaxAll(dir);
            var (depth, _) = Samples.Legends(dir);

            Assert.Equal(0, new Mesh2netCDF().ConvertNetCDF(dir, Path.Combine(dir, "cdl"), depth));

            Assert.True(File.Exists(Path.Combine(dir, "BP002", "BP002.NC")));
            Assert.Contains("speedMax =\n  0.4, 1.1,\n  0, 0.3 ;", TestUtil.Run("ncdump", $"\"{Path.Combine(maxall, "MAXALL.NC")}\""));
            var time = TestUtil.Run("ncdump", $"\"{Path.Combine(maxall, "MAXALL_TIME.NC")}\"");
            // These are the duration column of TimeLines, 720 and 1500, for the two meshes.
            Assert.Contains("drain_continue_time_05 =\n  720, 1500 ;", time);
            Assert.Contains("flood_max_depth =\n  1.2, 3.5 ;", time);
        }

        [Fact]
        public void RoundTrip_NetCdfBackToCsvGivesTheSameMeshes()
        {
            var dir = TestUtil.NewFolder();
            var bp = Samples.BreakPoint(dir);
            var (depth, _) = Samples.Legends(dir);
            Assert.Equal(0, new Mesh2netCDF().ConvertNetCDF(bp, Path.Combine(dir, "cdl"), depth));
            var back = Path.Combine(dir, "back");
            Directory.CreateDirectory(back);

            Assert.Equal(0, new NetCDF2Mesh().ConvertMesh(Path.Combine(bp, "BP001.NC"), back, Path.Combine(dir, "cdl"), ""));

            foreach (var (file, rows) in new[] { ("BP001_00060.CSV", Samples.Rows60), ("BP001_00120.CSV", Samples.Rows120), ("BP001_MAX.CSV", Samples.RowsMax) })
            {
                var got = new MeshReader().ReadMaxAllData(Path.Combine(back, "BP001", "BP001_CSV", file));
                var expected = rows.Select(r => r.Split(',')).ToList();
                // The CSV columns are code, elevation, depth and speed, so indexes 0, 2, 3 and 1
                // are compared with the matching MeshReader fields.
                Assert.Equal(expected.Select(e => long.Parse(e[0])), got.Select(m => m.MeshCode));
                Assert.Equal(expected.Select(e => double.Parse(e[2])), got.Select(m => m.Depth));
                Assert.Equal(expected.Select(e => double.Parse(e[3])), got.Select(m => m.Speed));
                Assert.Equal(expected.Select(e => double.Parse(e[1])), got.Select(m => m.Elevation));
            }
        }

        [Fact]
        public void Errors_ReadErrorsAndFailedWrite()
        {
            var dir = TestUtil.NewFolder();
            var bp = Samples.BreakPoint(dir);
            var (depth, _) = Samples.Legends(dir);
            Samples.Write(Path.Combine(bp, "BP001_CSV", "BP001_00060.CSV"), Samples.MeshLines(Samples.Rows60[0].Replace(",0.200,", ",?,"), Samples.Rows60[1]));
            Samples.Write(depth, "0,0,0,0,min", "1,2,3,4");

            var conv = new Mesh2netCDF();
            Assert.Equal(0, conv.ConvertNetCDF(bp, Path.Combine(dir, "cdl"), depth));
            var err = Assert.Single(conv.getMeshReadError);
            Assert.Equal((4, 4), (err.ErrorLine, err.ErrorColumn));
            Assert.Equal(2, Assert.Single(conv.getDepthColorReadError).ErrorLine);

            var blocked = Path.Combine(dir, "blocked");
            // A plain file where the CDL folder should be makes writing fail, which must give -1
            // and a message.
            File.WriteAllText(blocked, "a file where the CDL folder should be");
            var failing = new Mesh2netCDF();
            Assert.Equal(-1, failing.ConvertNetCDF(bp, blocked, depth));
            Assert.False(string.IsNullOrEmpty(failing.getWriteError));
        }
    }
}
