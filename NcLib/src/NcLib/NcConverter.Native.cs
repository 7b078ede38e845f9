using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace NcLib
{
	public partial class NcConverter
	{
		// convert managed names array to unmanaged ids array.
		private unsafe int* NamesToIds(string[] names, Dictionary<string, int> ids)
		{
			// Allocates 4 bytes per name for one native int id each, in the order of names; a name
			// missing from ids throws from GetId after the block is freed.
			var size = 4 * names.Length;
			var ptr = (int*)NativeMethods.malloc((uint)size);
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
			try
			{
				foreach (string n in names)
					ptr[i++] = GetId(n, ids);
			}
			catch
			{
				NativeMethods.free(ptr);
				throw;
			}

			return ptr;
		}

		// convert managed Int32 array to unmanaged Int32 array.
		private unsafe uint* ToUnmanagedSizeArray(int[] values)
		{
			// Each value is cast to uint unchecked, so a negative extent such as -1 becomes
			// 4294967295.
			var size = 4 * values.Length;
			var ptr = (uint*)NativeMethods.malloc((uint)size);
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
			var ptr = (sbyte*)NativeMethods.malloc((uint)size);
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


		// check_err for the calls below: names this class's function and, when given, the name it used.
		private unsafe void check_err(int stat, string func, string msg)
		{
			fixed (byte* file = enc.GetBytes("NcLib.cpp\0"), fn = enc.GetBytes("NcLib::NcConverter::" + func + "\0")) {
				if (msg == null)
					check_err(stat, (sbyte*)file, (sbyte*)fn, 0);
				else
					check_err(stat, (sbyte*)file, (sbyte*)fn, 0, msg);
			}
		}

		// open netCDF file for reading (nc_open). sets ncid and ncpath.
		public unsafe void Open(string path)
		{
			int id;
			var p8 = ToUtf8(path);
			try {
				check_err(NativeMethods.nc_open(p8, 0, &id), "Open", path);
			}
			finally {
				freeif(p8);
			}
			ncid	= id;
			ncpath	= path;
		}

		// close netCDF file (nc_close).
		public unsafe void Close()
		{
			check_err(NativeMethods.nc_close(ncid), "Close", null);
		}

		// inquire attribute type from variable id and name (nc_inq_atttype).
		public unsafe int InqVarAttType(int varid, string name)
		{
			int type;
			var name8 = ToUtf8(name);
			try {
				check_err(NativeMethods.nc_inq_atttype(ncid, varid, name8, &type), "InqVarAttType", name);
			}
			finally {
				freeif(name8);
			}
			return type;
		}

		// retrieve character attribute from variable id and name (nc_inq_attlen, nc_get_att_text).
		public unsafe string GetVarAttString(int varid, string name)
		{
			ulong len;
			sbyte* text = null;
			var name8 = ToUtf8(name);
			try {
				check_err(NativeMethods.nc_inq_attlen(ncid, varid, name8, &len), "GetVarAttString", name);
				text = (sbyte*)Malloc(1, (int)len + 1);
				check_err(NativeMethods.nc_get_att_text(ncid, varid, name8, text), "GetVarAttString", name);
				return new string(text, 0, (int)len, enc);
			}
			finally {
				freeif(text);
				freeif(name8);
			}
		}
	}
}
