using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace NcLib
{
	public partial class NcConverter
	{
		public enum NcType { SHORT = 0x00000003, INT = 0x00000004 }

		/// <summary>
		/// Name used to refer to global attributes rather than a variable.
		/// </summary>
		public static readonly string NcGlobal = "GlobalAttribute";

		private static readonly Encoding enc = Encoding.UTF8;

		private int ncid;

		private string ncpath;

		private Dictionary<string, int> dimension_ids;

		private Dictionary<string, int> variable_ids;

		public string NcCopyPath;

		public string DeflationLevel;

		//default constracotr. retat default path for copy.
		public NcConverter()
		{
			ncid = 0;
			NcCopyPath = "nccopy";
			DeflationLevel = "d9";
		}

		// check error inside nc functions.
		// macro version of check_err function.
		private unsafe void check_err(int stat, sbyte* file, sbyte* func, int line, string msg)
		{
			// Any non-zero status throws; the extra message is appended on a new line after two
			// tabs.
			if (stat != 0) {
				NcException e = new NcException();
				e.Result		= NcException.NcCode.NC_ERR;
				e.NcStatus		= stat;
				e.NcMessage		= new string(Module1.nc_strerror(stat)) + "\r\n" + '\t' + '\t' + msg;
				e.File			= new string(file);
				e.Func			= new string(func);
				e.Line			= line;
				throw e;
			}
		}

		private unsafe void freeif(void* p)
		{
			if (p != null)
				Module1.free(p);
		}

		// macro version of check_err function.
		private unsafe void check_err(int stat, sbyte* file, sbyte* func, int line)
		{
			if (stat != 0) {
				NcException e = new NcException();
				e.Result		= NcException.NcCode.NC_ERR;
				e.NcStatus		= stat;
				e.NcMessage		= new string(Module1.nc_strerror(stat));
				e.File			= new string(file);
				e.Func			= new string(func);
				e.Line			= line;
				throw e;
			}
		}

		// rertieve the id of specified name from cache.
		private int GetId(string name, Dictionary<string, int> ids)
		{
			if (ids.ContainsKey(name))
				return ids[name];

			NcException e = new NcException();
			e.Result		= NcException.NcCode.NATIVE_ERR;
			e.NcMessage		= "\"" + name + "\" does not exist.";
			e.File			= "NcLib.cpp";
			e.Func			= "NcLib::NcConverter::GetId";
			e.Line			= 974;
			throw e;
		}

		// convert managed names array to unmanaged ids array.
		private unsafe int* NamesToIds(string[] names, Dictionary<string, int> ids)
		{
			// Allocates 4 bytes per name for one native int id each, in the order of names; a name
			// missing from ids throws from GetId and the block is not freed.
			var size = 4 * names.Length;
			var ptr = (int*)Module1.malloc((uint)size);
			if (ptr == null) {
				NcException e = new NcException();
				e.Result		= NcException.NcCode.NATIVE_ERR;
				e.NcMessage		= "can not malloc " + size + ".";
				e.File			= "NcLib.cpp";
				e.Func			= "NcLib::NcConverter::NamesToIds";
				e.Line			= 982;
				throw e;
			}

			int i = 0;
			foreach (string n in names)
				ptr[i++] = GetId(n, ids);

			return ptr;
		}

		// convert managed Int32 array to unmanaged Int32 array.
		private unsafe uint* ToUnmanagedSizeArray(int[] values)
		{
			// Each value is cast to uint unchecked, so a negative extent such as -1 becomes
			// 4294967295.
			var size = 4 * values.Length;
			var ptr = (uint*)Module1.malloc((uint)size);
			if (ptr == null) {
				NcException e = new NcException();
				e.Result		= NcException.NcCode.NATIVE_ERR;
				e.NcMessage		= "can not malloc " + size + ".";
				e.File			= "NcLib.cpp";
				e.Func			= "NcLib::NcConverter::ToUnmanagedSizeArray";
				e.Line			= 1019;
				throw e;
			}

			int i = 0;
			foreach (int v in values)
				ptr[i++] = (uint)v;

			return ptr;
		}

		// convert to unmanaged Utf8 from UTF8 array.
		private unsafe sbyte* ToUnmanagedCharArray(byte[] values)
		{
			// An empty array asks malloc for 0 bytes, which may return null and then throws here.
			var size = values.Length;
			var ptr = (sbyte*)Module1.malloc((uint)size);
			if (ptr == null) {
				NcException e = new NcException();
				e.Result		= NcException.NcCode.NATIVE_ERR;
				e.NcMessage		= "can not malloc " + size + ".";
				e.File			= "NcLib.cpp";
				e.Func			= "NcLib::NcConverter::ToUnmanagedCharArray";
				e.Line			= 1032;
				throw e;
			}

			int i = 0;
			foreach (byte v in values)
				ptr[i++] = (sbyte)v;

			return ptr;
		}

		// convert to unmanaged Utf8 from managed string.
		private unsafe sbyte* ToUtf8(string value)
		{
			// attach null character at end.
			var v		= value + "\0";
			// The appended "\0" is encoded too, so the native buffer ends in a zero byte; "ab"
			// gives 3 bytes.
			var u8s		= enc.GetBytes(v.ToCharArray());
			return ToUnmanagedCharArray(u8s);
		}

		// execute command line inside disihard process.
		private void Execute(string cmd)
		{
			var p = new Process();
			try
			{
				p.StartInfo.FileName					= Environment.GetEnvironmentVariable("ComSpec");
				p.StartInfo.UseShellExecute				= false;
				p.StartInfo.RedirectStandardError		= true;
				p.StartInfo.RedirectStandardOutput		= true;
				p.StartInfo.RedirectStandardInput		= false;
				p.StartInfo.CreateNoWindow				= true;
				p.StartInfo.Arguments					= "/c " + cmd;
				p.Start();
				// Both output streams are read only after exit, so a child that fills a redirected
				// pipe buffer can block before it exits.
				p.WaitForExit();

				// retrieve return code and error outputs.
				var code	= p.ExitCode;
				var err		= p.StandardError.ReadToEnd();
				// Failure is judged by text on standard error, not by the exit code; a non-zero
				// code with no error text does not throw.
				if (!string.IsNullOrEmpty(err)) {
					NcException e = new NcException();
					e.Result		= NcException.NcCode.MANAGE_ERR;
					e.NcMessage		= "execute error(" + code + ":" + err + ").[" + cmd + "]";
					e.File			= "NcLib.cpp";
					e.Func			= "NcLib::NcConverter::Execute";
					e.Line			= 1073;
					throw e;
				}
			}
			finally
			{
				p.Close();
			}
		}

		// calcurate element count from extent.
		private int CalcCount(int[] countset)
		{
			// An empty countset gives 1, the count of a scalar.
			var count	= 1;
			for (var i = 0; i < countset.Length; i++)
				count		*= countset[i];
			return count;
		}

		// malloc memory from countset.
		private unsafe void* Malloc(int typeSize, int count)
		{
			// The product is not checked for overflow; 4 bytes times 600000000 elements wraps past
			// int range before the cast to uint.
			var size	= typeSize * count;
			var ptr		= Module1.malloc((uint)size);
			if (ptr == null) {
				NcException e = new NcException();
				e.Result		= NcException.NcCode.NATIVE_ERR;
				e.NcMessage		= "can not malloc " + size + ".";
				e.File			= "NcLib.cpp";
				e.Func			= "NcLib::NcConverter::Malloc";
				e.Line			= 1100;
				throw e;
			}
			return ptr;
		}

		// execude nccopy.
		public void Compress()
		{
			var ocpath			= System.IO.Path.GetDirectoryName(ncpath);
			var temporaryName	= System.IO.Path.GetFileNameWithoutExtension(ncpath) + "_TMP" + System.IO.Path.GetExtension(ncpath);
			var temporaryPath	= System.IO.Path.Combine(ocpath, temporaryName);

			try {
				// rename original file.
				if (System.IO.File.Exists(temporaryPath))
					System.IO.File.Delete(temporaryPath);
				// The file is moved aside first so the copy tool can write the compressed result
				// under the original name.
				System.IO.File.Move(ncpath, temporaryPath);

				// execute nccopy.
				var cmd = string.Format("{0} -{1} \"{2}\" \"{3}\"", NcCopyPath, DeflationLevel, temporaryPath, ncpath);
				Execute(cmd);
			}
			catch {
				// restore original file.
				if (System.IO.File.Exists(temporaryPath)) {
					if (System.IO.File.Exists(ncpath))
						System.IO.File.Delete(ncpath);
					System.IO.File.Move(temporaryPath, ncpath);
				}
				throw;
			}
			finally {
				// delete original file.
				if (System.IO.File.Exists(temporaryPath))
					System.IO.File.Delete(temporaryPath);
			}
		}

		// inquire global attribute type from name.
		public int InqGlobalAttType(string name)
		{
			// Id -1 addresses global attributes in the netCDF calls.
			return InqVarAttType(-1, name);
		}

		// retrieve character attribute from name.
		public string GetGlobalAttString(string name)
		{
			return GetVarAttString(-1, name);
		}
	}
}
