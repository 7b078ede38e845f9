/*
 * netCDF data types whose labels are the CDL and NcML type keywords, used to write variable
 * headers and to match the type attribute when reading.
 */
using NetCdfLib.Attribute;

namespace NetCdfLib.Entity
{
	public enum VariableType
	{
		[LabeledEnum( "NotAType" )]
		TNat = -1,
		[LabeledEnum( "byte" )]
		TByte = 0,
		[LabeledEnum( "ubyte" )]
		TUByte = 1,
		[LabeledEnum( "char" )]
		TChar = 2,
		[LabeledEnum( "short" )]
		TShort = 3,
		[LabeledEnum( "ushort" )]
		TUShort = 4,
		[LabeledEnum( "int" )]
		TInt = 5,
		[LabeledEnum( "uint" )]
		TUInt = 6,
		[LabeledEnum( "int64" )]
		TInt64 = 7,
		[LabeledEnum( "uint64" )]
		TUInt64 = 8,
		[LabeledEnum( "double" )]
		TDouble = 9,
		[LabeledEnum( "float" )]
		TFloat = 10,
		[LabeledEnum( "string" )]
		TString = 11
	}
}
