/*
 * Calendar kinds, each labelled with the text written as a variable's calendar attribute.
 */
using NetCdfLib.Attribute;

namespace NetCdfLib.Entity
{
	public enum CalendarType
	{
		[LabeledEnum( "none" )]
		None = 0
	}
}
