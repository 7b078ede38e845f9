/*
 * Lets an enum field carry a text label and reads it back through reflection, giving each enum
 * value its CDL keyword.
 */
using System;

namespace NetCdfLib.Attribute
{
	[AttributeUsage( AttributeTargets.Field, AllowMultiple = false, Inherited = false )]
	public class LabeledEnumAttribute : System.Attribute
	{
		private string Label;
		
		public LabeledEnumAttribute( string label )
		{
			this.Label = label;
		}

		public static string GetLabel( Enum value )
		{
			Type type = value.GetType();
			string name = Enum.GetName( type, value );
			var attr = (LabeledEnumAttribute[])type
				.GetField( name )
				.GetCustomAttributes( typeof( LabeledEnumAttribute ), false );
			// A field without the attribute leaves the array empty, so this indexing throws.
			return attr[0].Label;
		}
	}
}
