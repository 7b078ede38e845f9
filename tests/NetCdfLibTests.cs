/*
 * Exercises NetCdfUtility, which converts between CDL text and NetCDF files and reads a file
 * header into an object model. Cdl2Nc must give a deflated netCDF-4 file, and Nc2Cdl must keep
 * dimensions, attributes and data. GetNetCdfHeader must read dimensions, attributes and variable
 * types without leaving files behind. On failure the converters return a nonzero code and the
 * header reader returns null.
 */
using System.IO;
using System.Linq;
using NetCdfLib;
using Xunit;

namespace Tests
{
    public class NetCdfLibTests
    {
        [Fact]
        public void Cdl2Nc_MakesCompressedNetCdf4()
        {
            var dir = TestUtil.NewFolder();
            var cdlPath = Path.Combine(dir, "in.cdl");
            File.WriteAllText(cdlPath, TestUtil.SmallCdl);
            var ncPath = Path.Combine(dir, "out.nc");

            // The output path comes first and the CDL input second.
            Assert.Equal(0, NetCdfUtility.Cdl2Nc(ncPath, cdlPath));

            Assert.Contains("netCDF-4", TestUtil.Run("ncdump", $"-k \"{ncPath}\""));
            var hs = TestUtil.Run("ncdump", $"-hs \"{ncPath}\"");
            Assert.Contains("_DeflateLevel = 9", hs);
            Assert.Contains("v = 10, 20, 30", TestUtil.Run("ncdump", $"\"{ncPath}\""));
            // No file named after the CDL input may be left next to it.
            Assert.False(File.Exists(cdlPath + ".nc"));
        }

        [Fact]
        public void Nc2Cdl_WritesSameDimensionsAndData()
        {
            var dir = TestUtil.NewFolder();
            var ncPath = TestUtil.Ncgen(dir, "small", TestUtil.SmallCdl);
            // The sub folder does not exist yet, so Nc2Cdl is expected to create it.
            var cdlPath = Path.Combine(dir, "sub", "back.cdl");

            Assert.Equal(0, NetCdfUtility.Nc2Cdl(ncPath, cdlPath));

            var text = File.ReadAllText(cdlPath);
            Assert.Contains("x = 3 ;", text);
            Assert.Contains(":title = \"sample\" ;", text);
            Assert.Contains("v = 10, 20, 30 ;", text);
            // a bare output name is written in the working folder
            var bare = "back_" + System.Guid.NewGuid().ToString("N") + ".cdl";
            Assert.Equal(0, NetCdfUtility.Nc2Cdl(ncPath, bare));
            Assert.Contains("v = 10, 20, 30 ;", File.ReadAllText(bare));
        }

        [Fact]
        public void GetNetCdfHeader_ReadsDimensionsAttributesAndVariables()
        {
            // a relative path with a folder part
            var dir = "header_" + System.Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(dir);
            var ncPath = TestUtil.Ncgen(dir, "small", TestUtil.SmallCdl);

            var cdl = NetCdfUtility.GetNetCdfHeader(ncPath);

            var dim = Assert.Single(cdl.Dimensions);
            Assert.Equal("x", dim.Name);
            Assert.Equal(3, dim.Value);
            Assert.Equal("sample", cdl.GlobalAttributes.Single(a => a.Name == "title").ValueStr);
            // The integer attribute comes back in its text form, "7".
            Assert.Equal("7", cdl.GlobalAttributes.Single(a => a.Name == "count").ValueStr);
            var v = cdl.GetVariableByName("V");
            Assert.Equal(NetCdfLib.Entity.VariableType.TInt, v.Type);
            Assert.Equal("x", v.Dimensions.Single().Name);
            // S has no dimensions, so it is a scalar variable.
            Assert.Empty(cdl.GetVariableByName("S").Dimensions);
            // Only small.nc may remain in the folder after the header has been read.
            Assert.Equal(new[] { "small.nc" }, Directory.GetFiles(dir, "*.nc").Select(Path.GetFileName));
        }

        [Fact]
        public void FailingTool_ReturnsItsCodeAndNullHeader()
        {
            var dir = TestUtil.NewFolder();
            var missing = Path.Combine(dir, "missing.nc");
            var badCdl = Path.Combine(dir, "bad.cdl");
            File.WriteAllText(badCdl, "netcdf bad { this is not cdl }");

            // The CDL text is invalid, so the conversion must fail.
            Assert.NotEqual(0, NetCdfUtility.Cdl2Nc(Path.Combine(dir, "o.nc"), badCdl));
            Assert.NotEqual(0, NetCdfUtility.Nc2Cdl(missing, Path.Combine(dir, "o.cdl")));
            Assert.Null(NetCdfUtility.GetNetCdfHeader(missing));
            // Reading a missing file must not leave an NcML file beside it.
            Assert.False(File.Exists(missing + ".NcML"));
        }
    }
}
