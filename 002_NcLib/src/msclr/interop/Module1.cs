using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	internal class context_node_base
	{
		public static bool _Needs_Context = true;

		public context_node_base()
		{
		}
	}

	internal class marshal_context : IDisposable
	{
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		public marshal_context()
		{
		}

		private void _Do_cleanup()
		{
			// Disposes each IDisposable node in list order; other nodes are skipped and the list
			// is not cleared, so a second cleanup repeats the disposals.
			foreach (object node in _clean_up_list)
			{
				IDisposable disposable = node as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// Cleanup runs only on explicit disposal; there is no finalizer.
			if (disposing)
				_Do_cleanup();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public class ContextHandle
		{
			public ContextHandle()
			{
			}
		}
	}

	internal class NativeBuffer : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		private unsafe void Release()
		{
			Module1.jv(_ptr);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose(bool disposing)
		{
			// Both branches free the same pointer through Module1.jv.
			if (disposing)
				Module1.jv(_ptr);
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

		public unsafe HGlobalUniString(char** _to_object, string _from_object)
		{
			// Copies the string as UTF-16 into unmanaged memory and hands the pointer to the
			// caller, which must not use it after Dispose frees it.
			IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
			_ip = ip;
			*_to_object = (char*)_ip.ToPointer();
		}

		private void Release()
		{
			// A zero handle is skipped; the handle is not reset, so a second Dispose would free it
			// again.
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
