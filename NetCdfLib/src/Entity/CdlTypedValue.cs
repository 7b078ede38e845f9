/*
 * A number tagged with its netCDF type, parsed from a CDL literal whose suffix or decimal point
 * picks the type.
 */
using System;

namespace NetCdfLib.Entity
{
	public class CdlTypedValue
	{
		public VariableType Type { get; set; }
		public double Value { get; set; }

		public CdlTypedValue( VariableType type, double value )
		{
			this.Type = type;
			this.Value = value;
		}
	
		public CdlTypedValue( string value )
		{
			// Example: "2.5f" is TFloat 2.5, "3s" TShort 3, "1.5" TDouble, "7" TInt; TrimEnd
			// removes every repeat of the suffix letter.
			string sval = value;
			if( value.EndsWith( "b" ) )
			{
				this.Type = VariableType.TByte;
				sval = value.TrimEnd( 'b' );
			}
			else if( value.EndsWith( "s" ) )
			{
				this.Type = VariableType.TShort;
				sval = value.TrimEnd( 's' );
			}
			else if( value.EndsWith( "f" ) )
			{
				this.Type = VariableType.TFloat;
				sval = value.TrimEnd( 'f' );
			}
			else if( value.IndexOf( '.' ) >= 0 )
			{
				this.Type = VariableType.TDouble;
			}
			else
			{
				this.Type = VariableType.TInt;
			}
			this.Value = double.Parse( sval );
		}
	}
}
