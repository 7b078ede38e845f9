/*
 * Checks NcConverter on a small NetCDF file that ncgen builds from TestUtil.SmallCdl. The tests
 * cover reading a global text attribute, attribute types, compressing through nccopy, and the
 * NcException raised for a missing attribute. Each test opens its own copy and closes it at the
 * end.
 */
using System.IO;
using NcLib;
using Xunit;

namespace Tests
{
    public class NcLibTests
    {
        /// <summary>
        /// The caller owns the open converter and must call Close; ncPath returns the generated
        /// file for later ncdump checks.
        /// </summary>
        static NcConverter OpenSmall(out string ncPath)
        {
            ncPath = TestUtil.Ncgen(TestUtil.NewFolder(), "small", TestUtil.SmallCdl);
            var nc = new NcConverter();
            nc.Open(ncPath);
            return nc;
        }

        [Fact]
        public void GetGlobalAttString_ReturnsTheText()
        {
            var nc = OpenSmall(out _);
            Assert.Equal("sample", nc.GetGlobalAttString("title"));
            nc.Close();
        }

        [Fact]
        public void InqGlobalAttType_ReturnsTheNetCdfType()
        {
            var nc = OpenSmall(out _);
            Assert.Equal(2, nc.InqGlobalAttType("title"));
            Assert.Equal((int)NcConverter.NcType.INT, nc.InqGlobalAttType("count"));
            nc.Close();
        }

        [Fact]
        public void Compress_RewritesTheFileThroughNccopy()
        {
            var nc = OpenSmall(out var path);
            // The file is closed before Compress rewrites it.
            nc.Close();

            nc.Compress();

            Assert.Contains("_DeflateLevel = 9", TestUtil.Run("ncdump", $"-hs \"{path}\""));
            Assert.Contains("v = 10, 20, 30 ;", TestUtil.Run("ncdump", $"\"{path}\""));
            // No second .nc file may be left beside the original after compression.
            Assert.Equal(new[] { path }, Directory.GetFiles(Path.GetDirectoryName(path), "*.nc"));

            // a tool that exits nonzero without a message is a failure, and the file is kept
            nc.NcCopyPath = "false";
            Assert.Throws<NcException>(() => nc.Compress());
            Assert.Contains("v = 10, 20, 30 ;", TestUtil.Run("ncdump", $"\"{path}\""));
            Assert.Equal(new[] { path }, Directory.GetFiles(Path.GetDirectoryName(path), "*.nc"));
        }

        [Fact]
        public void UnknownAttribute_ThrowsNcErrWithNetCdfMessage()
        {
            var nc = OpenSmall(out _);
            var e = Assert.Throws<NcException>(() => nc.GetGlobalAttString("nothing"));
            Assert.Equal(NcException.NcCode.NC_ERR, e.Result);
            // NcStatus carries the library's status code and NcMessage its text.
            Assert.Equal(-43, e.NcStatus);
            Assert.StartsWith("NetCDF: Attribute not found", e.NcMessage);
            Assert.Throws<NcException>(() => nc.InqGlobalAttType("nothing"));
            nc.Close();
        }
    }
}
