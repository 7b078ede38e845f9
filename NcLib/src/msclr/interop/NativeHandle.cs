using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
	/// <summary>
	/// Context node that releases a native string buffer.
	/// </summary>
	internal class NativeHandle : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		// Perform cleanup of unmanaged resources.
		private unsafe void CleanUp()
		{
			// Passes the pointer on even when it is null; no null check is done here.
			NativeMethods.free(_ptr);
		}

		// Perform cleanup of unmanaged resources from the finalizer.
		private unsafe void Release()
		{
			NativeMethods.free(_ptr);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				CleanUp();
			}
			else
			{
				Release();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the buffer through the same call as Dispose when the owner skips disposal.
		/// </summary>
		~NativeHandle()
		{
			Dispose(false);
		}
	}
}
