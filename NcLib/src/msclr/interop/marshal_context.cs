using System;
using System.Collections.Generic;

namespace msclr.interop
{
	/// <summary>
	/// The marshal_context class is defined to allow easy no-GC marshaling from one
	/// type to another.  The context takes care of making sure that pointers allocated
	/// to marshal an object's data are deleted when it is disposed.
	/// </summary>
	internal class marshal_context : IDisposable
	{
		/// <summary>
		/// Empty type used only as a marker; it carries no state.
		/// </summary>
		public class ContextMarker
		{
			public ContextMarker()
			{
			}
		}

		/// <summary>
		/// _clean_up_list is used to keep track of all of the context_nodes that the marshal_context
		/// owns.  When the marshal_context is disposed these objects will all be disposed in the
		/// order they are inserted into the list.
		/// </summary>
		internal readonly LinkedList<Object> _clean_up_list = new LinkedList<Object>();

		/// <summary>
		/// Callers must dispose the context to release every node it owns; the context has no
		/// finalizer of its own.
		/// </summary>
		public marshal_context()
		{
		}

		private void CleanUp()
		{
			// Go through the list of objects that the context owns and delete them
			// The objects in the list are stored in the order they were added to 
			// the context so they will be deleted in a FIFO order
			foreach (Object obj in _clean_up_list)
			{
				// Entries that are not IDisposable are skipped silently rather than rejected.
				IDisposable tmp = obj as IDisposable;

				if (tmp != null)
					tmp.Dispose();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// Owned nodes are released only on explicit disposal; when finalized, each node relies
			// on its own finalizer.
			if (disposing)
			{
				CleanUp();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
