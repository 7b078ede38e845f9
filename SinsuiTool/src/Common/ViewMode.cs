/*
 * Screen modes, with None first as the default zero value.
 */
namespace SinsuiTool.Common
{
	public enum ViewMode
	{
		None, FolderSelect, FormatCheck, CsvNetCdfConvert , Viewer, MakeContour, DataConvert
	}
}
