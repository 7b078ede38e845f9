namespace msclr.interop
{
	/// <summary>
	/// Base class for context_node classes.
	/// </summary>
	internal class context_node_base
	{
		public context_node_base()
		{
		}

		/// <summary>
		/// Static and true for every node; marks these nodes as needing a marshal_context owner.
		/// </summary>
		public static bool _Needs_Context = true;
	}
}
