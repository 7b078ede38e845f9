/*
 * File format choice: Auto, CSV or NetCDF; Auto is default.
 */
namespace SinsuiTool.Common
{
	public enum FileType
	{
		Auto, CSV, NetCDF
	}
}
