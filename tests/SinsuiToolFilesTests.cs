/*
 * Tests that the CSV readers and writers turn sample files into entities and report malformed
 * content. Each test builds its sample files in a new temporary folder from TestUtil.NewFolder, so
 * it can edit them freely. Breakpoint and D-zone files are checked with CheckFormat, whose results
 * carry a line, a column, the file path and a message. Contour groups are saved, then read back
 * both by csv2map_lib's ContourReader and by CsvContourFile.Load.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Entities.Contour;
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using Xunit;

namespace Tests
{
    public class SinsuiToolFilesTests
    {
        [Fact]
        public void CsvBreakpointFile_GoodFileGivesEntity()
        {
            var bp = Samples.BreakPoint(TestUtil.NewFolder());
            var path = Path.Combine(bp, "BREAK_POINT.CSV");
            var file = new CsvBreakpointFile(path);

            var results = file.CheckFormat();

            // A good file gives exactly one result, and it must be OK; Assert.Single fails on zero
            // results or on several.
            Assert.Equal(ResultCode.OK, Assert.Single(results).Result);
            Assert.Equal(SymbolMark.Cross, file.Entity.SymbolMarkNo);
            Assert.Equal(35.6755, file.Entity.BreakpointCoordinate.Lat);
            // Flood data entries are compared in order, so their sequence must match the sample
            // rows.
            Assert.Equal(new[] { "BP001_MAX.CSV", "BP001_00060.CSV", "BP001_00120.CSV" }, file.Entity.FloodDatas.Select(f => f.FileName));
            Assert.Equal("BP001_00120m", file.Entity.FloodDatas[2].LayerName);
            // The static LoadDataCsvList must list the same file names, in the same order, as the
            // parsed entity.
            Assert.Equal(file.Entity.FloodDatas.Select(f => f.FileName), CsvBreakpointFile.LoadDataCsvList(path));
        }

        [Fact]
        public void CsvBreakpointFile_FormatErrorsAreReportedPerLine()
        {
            var path = Path.Combine(Samples.BreakPoint(TestUtil.NewFolder()), "BREAK_POINT.CSV");
            var lines = File.ReadAllLines(path, Samples.Sjis);
            lines[1] = "139.763000,35.675500,9";
            lines[5] = "3,,";
            lines[8] = "地点_00120分,BP001_00120m,BP001_00120.TXT";
            Samples.Write(path, lines);

            var results = new CsvBreakpointFile(path).CheckFormat().Where(r => r.Result == ResultCode.NG).ToList();

            // Rows 1 and 8 are reported at column 2, followed by one file-level result at line and
            // column -1; the edit at index 5 adds no row-level entry of its own.
            Assert.Equal(new[] { (1, 2), (8, 2), (-1, -1) }, results.Select(r => (r.LineNo, r.ColNo)));
            Assert.Contains("一致しません", results[2].Message);
            // Every NG result names the file it came from.
            Assert.All(results, r => Assert.Equal(path, r.FilePath));
            // Keeping only the first six lines leaves a file that LoadDataCsvList rejects with
            // SinsuiToolException.
            Samples.Write(path, lines.Take(6).ToArray());
            Assert.Throws<SinsuiToolException>(() => CsvBreakpointFile.LoadDataCsvList(path));
        }

        [Fact]
        public void CsvDzoneFile_GoodAndBadFile()
        {
            var csv = Path.Combine(Samples.Dzone(TestUtil.NewFolder()), "DZONE_CSV", CsvDzoneFile.FileName);
            var file = new CsvDzoneFile(csv);
            Assert.Equal(ResultCode.OK, Assert.Single(file.CheckFormat()).Result);
            Assert.Equal(new[] { 1, 2, 3 }, file.MeshEntities.Select(m => m.ZoneType));
            // The second mesh's P1 longitude equals Lon0 plus one W, compared to nine decimal
            // places.
            Assert.Equal(Samples.Lon0 + Samples.W, file.MeshEntities[1].P1Coordinate.Lon, 9);

            var lines = File.ReadAllLines(csv, Samples.Sjis);
            lines[4] = lines[4].Replace(",2,", ",x,");
            Samples.Write(csv, lines);
            var bad = new CsvDzoneFile(csv);
            var ng = bad.CheckFormat().Where(r => r.Result == ResultCode.NG).ToList();
            Assert.Equal((4, 1), (ng[0].LineNo, ng[0].ColNo));
            Assert.Contains("一致しません", ng[1].Message);
            // The broken row is dropped, so only two of the three meshes remain.
            Assert.Equal(2, bad.MeshEntities.Count);
        }

        [Fact]
        public void CsvContourFile_SaveIsReadByContourReaderAndLoad()
        {
            var dir = TestUtil.NewFolder();
            var path = Path.Combine(dir, "MAXALL_CONTOUR", "MAXALL_CONTOUR.csv");
            var groups = new List<ContourGroupEntity>
            {
                new ContourGroupEntity(0.5, new List<ContourItemEntity>
                {
                    new ContourItemEntity(0.5, new CoordinateEntity { Lon = 139.7625, Lat = 35.675 }),
                    new ContourItemEntity(0.5, new CoordinateEntity { Lon = 139.76375, Lat = 35.6758 }),
                }),
                new ContourGroupEntity(3, new List<ContourItemEntity>
                {
                    new ContourItemEntity(3, new CoordinateEntity { Lon = 139.764, Lat = 35.676 }),
                    new ContourItemEntity(3, new CoordinateEntity { Lon = 139.765, Lat = 35.677 }),
                }),
            };

            CsvContourFile.Save(path, groups);

            // The saved file must also read cleanly with the csv2map_lib reader, so getError has
            // to stay empty.
            var reader = new csv2map_lib.ContourReader();
            var lines = reader.readContour(path);
            Assert.Empty(reader.getError);
            // Group values come back as text attributes: 0.5 is read as "0.5" and 3 as "3".
            Assert.Equal(new[] { "0.5", "3" }, lines.Select(l => l.Attr));
            Assert.Equal(139.76375, lines[0].Points[1].X);
            var back = CsvContourFile.Load(path);
            Assert.Equal(new[] { 0.5, 3 }, back.Select(g => g.GroupValue));
            Assert.Equal(35.677, back[1].Items[1].Coordinate.Lat);

            // A two-line file of this shape makes Load return null rather than throw.
            Samples.Write(path, "0.5", "0.5,139.76");
            Assert.Null(CsvContourFile.Load(path));
        }
    }
}
