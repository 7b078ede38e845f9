/*
 * A global attribute holding a string, int or double value, written as one CDL line.
 */
using System.IO;

namespace NetCdfLib.Entity
{
	public class CdlGlobalAttribute
	{
		public string Name { get; set; }

		public string ValueStr { get; set; }
		public int? ValueInt { get; set; }
		public double? ValueDouble { get; set; }

		public CdlGlobalAttribute( string name )
		{
			this.Name = name;
		}
		public CdlGlobalAttribute( string name, string value ) : this( name )
		{
			this.ValueStr = value;
		}
		public CdlGlobalAttribute( string name, int value ) : this( name )
		{
			this.ValueInt = value;
		}
		public CdlGlobalAttribute( string name, double value ) : this( name )
		{
			this.ValueDouble = value;
		}

		public void Write( StreamWriter writer )
		{
			// Starts from the quoted string; an int value wins over a double, and with neither set
			// the string is used, a null one giving empty quotes.
			string value = "\"" + this.ValueStr + "\"";
			if( this.ValueInt.HasValue )
			{
				value = this.ValueInt.ToString();
			}
			else if( this.ValueDouble.HasValue )
			{
				value = this.ValueDouble.ToString();
			}

			// Example: name "title", int 3 gives "  :title = 3;".
			var str = string.Format( "  :{0} = {1};", this.Name, value );
			writer.WriteLine( str );
		}
	}
}
