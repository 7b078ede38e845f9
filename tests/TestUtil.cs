using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Temporary folders and tool runs shared by the tests.
    /// </summary>
    static class TestUtil
    {
        static readonly object configLock = new object();

        /// <summary>Loads the program's settings once (legend CSVs are written with defaults).</summary>
        public static void LoadConfig()
        {
            lock (configLock)
            {
                if (SinsuiTool.Config.SinsuiToolConfig.Instance == null)
                {
                    SinsuiTool.Config.SinsuiToolConfig.Load(Directory.GetCurrentDirectory());
                }
            }
        }

        public static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "sinsui_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs a tool and returns its standard output; throws on a non-zero exit.</summary>
        public static string Run(string file, string args)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
            var output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new Exception($"{file} {args} exited {p.ExitCode}");
            return output;
        }

        /// <summary>Writes CDL text and makes it into a netCDF file with ncgen.</summary>
        public static string Ncgen(string folder, string name, string cdl)
        {
            var cdlPath = Path.Combine(folder, name + ".cdl");
            File.WriteAllText(cdlPath, cdl);
            var ncPath = Path.Combine(folder, name + ".nc");
            Run("ncgen", $"-o \"{ncPath}\" \"{cdlPath}\"");
            return ncPath;
        }

        public const string SmallCdl = @"netcdf small {
dimensions:
	x = 3 ;
variables:
	int v(x) ;
		v:units = ""m"" ;
	double s ;

// global attributes:
		:title = ""sample"" ;
		:count = 7 ;
data:

 v = 10, 20, 30 ;
 s = 3.5 ;
}
";
    }
}
