/*
 * One named dimension with its length, written as one indented CDL line.
 */
using NetCdfLib.Attribute;
using System.IO;

namespace NetCdfLib.Entity
{
	public class CdlDimensions
	{
		public const string GroupName = "dimensions";
		
		public string Name { get; set; }

		public int Value { get; set; }

		public CdlDimensions( string name )
		{
			this.Name = name;
		}

		public CdlDimensions( string name, int value ) : this( name )
		{
			this.Value = value;
		}

		public void Write( StreamWriter writer )
		{
			// Example: name "time", value 12 gives "    time = 12;".
			var str = string.Format( "    {0} = {1};", this.Name, this.Value );
			writer.WriteLine( str );
		}
	}

}
