/*
 * Input data kinds: five CSV, three NetCDF, plus None first.
 */
namespace SinsuiTool.Common
{
	public enum DataType
	{
		None, CsvKasenCode, CsvMaxAll, CsvBreakPoint,CsvKensaku,CsvDzone,
		NcKasenCode, NcMaxAll, NcBreakPoint
	}
}
