/*
 * Holds a netCDF header as lists of dimensions, variables and global attributes, which the header
 * reader fills.
 */
using System.Collections.Generic;
using System.Linq;

namespace NetCdfLib.Entity
{
	public class Cdl
	{
		public List<CdlDimensions> Dimensions { get; set; } = new List<CdlDimensions>();

		public List<CdlVariable> Variables { get; set; } = new List<CdlVariable>();

		public List<CdlGlobalAttribute> GlobalAttributes { get; set; } = new List<CdlGlobalAttribute>();

		public CdlVariable GetVariableByName( string name )
		{
			var lowname = name.ToLower();
			// Names match case-insensitively; Single throws when no variable or more than one
			// matches.
			return Variables.Single( v => lowname.Equals( v.Name.ToLower() ) );
		}
	}
}
