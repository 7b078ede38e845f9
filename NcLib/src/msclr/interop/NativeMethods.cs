/*
 * Wraps native memory for interop calls. NativeBuffer releases a C-heap pointer through
 * NativeMethods.free, and HGlobalUniString copies a string into HGlobal UTF-16 memory, hands its
 * address to the caller and frees it on Dispose. NativeMethods binds the netCDF C calls and libc
 * malloc/free, so blocks from malloc must go back through free.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	internal class NativeBuffer : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		private unsafe void Release()
		{
			NativeMethods.free(_ptr);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose(bool disposing)
		{
			// Both branches free the same pointer through NativeMethods.free.
			if (disposing)
				NativeMethods.free(_ptr);
			else
				Release();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	internal class HGlobalUniString : context_node_base, IDisposable
	{
		private IntPtr _ip;

		/// <summary>
		/// The caller's pointer stays valid only until Dispose frees the block.
		/// </summary>
		public unsafe HGlobalUniString(char** _to_object, string _from_object)
		{
			IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
			_ip = ip;
			*_to_object = (char*)_ip.ToPointer();
		}

		private void Release()
		{
			// StringToHGlobalUni returns IntPtr.Zero for a null string, and this check skips
			// freeing in that case.
			if (_ip != IntPtr.Zero)
				Marshal.FreeHGlobal(_ip);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			Release();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

/// <summary>
/// The C++/CLI module's own functions: the netCDF C library (libnetcdf) and the C runtime's
/// malloc/free, which NcConverter and the msclr.interop nodes call.
/// </summary>
internal static unsafe class NativeMethods
{
	/// <summary>
	/// Resolved by this exact file name, so a missing library fails with DllNotFoundException at
	/// the first call.
	/// </summary>
	private const string NetCdf = "libnetcdf.so.19";

	[DllImport(NetCdf)]
	public static extern sbyte* nc_strerror(int ncerr);

	[DllImport(NetCdf)]
	public static extern int nc_open(sbyte* path, int mode, int* ncidp);

	[DllImport(NetCdf)]
	public static extern int nc_close(int ncid);

	[DllImport(NetCdf)]
	public static extern int nc_inq_atttype(int ncid, int varid, sbyte* name, int* xtypep);

	/// <summary>
	/// lenp maps to C size_t as ulong, which matches only where size_t is 64 bits.
	/// </summary>
	[DllImport(NetCdf)]
	public static extern int nc_inq_attlen(int ncid, int varid, sbyte* name, ulong* lenp);

	[DllImport(NetCdf)]
	public static extern int nc_get_att_text(int ncid, int varid, sbyte* name, sbyte* ip);

	[DllImport("libc", EntryPoint = "malloc")]
	private static extern void* c_malloc(UIntPtr size);

	[DllImport("libc", EntryPoint = "free")]
	private static extern void c_free(void* p);

	/// <summary>
	/// A null result is checked by the NcConverter converters, which throw NcException.
	/// </summary>
	public static void* malloc(ulong size)
	{
		return c_malloc(new UIntPtr(size));
	}

	public static void free(void* p)
	{
		c_free(p);
	}
}
