/*
 * A named list of values kept as text; GroupName is its CDL section keyword.
 */
using System.Collections.Generic;

namespace NetCdfLib.Entity
{
	public class CdlData
	{
		public const string GroupName = "data";

		public string Name { get; set; }

		public List<string> Values { get; set; }
	}
}
