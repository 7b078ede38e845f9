using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr
{
	namespace interop
	{
		/// <summary>
		/// This context node marshals a String to a native wide-character string.
		/// </summary>
		internal class UnicodeStringMarshaler : context_node_base, IDisposable
		{
			public unsafe UnicodeStringMarshaler( char** _to_object, String _from_object )
			{
				// Allocates unmanaged UTF-16 memory that this object owns until disposal or
				// finalization.
				_ip = Marshal.StringToHGlobalUni( _from_object );

				*_to_object = (char*) _ip.ToPointer();
			}

			// Perform cleanup of unmanaged resources.
			private void CleanUp()
			{
				Release();
			}

			// Perform cleanup of unmanaged resources, from Dispose or the finalizer.
			private void Release()
			{
                // The pointer is never reset after being freed, so the memory must be released at
                // most once per instance.
                if (_ip != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal( _ip );
                }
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
			/// The finalizer frees the buffer if the owner never called Dispose.
			/// </summary>
			~UnicodeStringMarshaler()
			{
				Dispose(false);
			}

			private IntPtr _ip;
		}
	}
}
