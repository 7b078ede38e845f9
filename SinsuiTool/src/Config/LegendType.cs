/*
 * Legend kinds, where FloodDepth is the default zero value.
 */
namespace SinsuiTool.Config
{
	public enum LegendType
	{
		FloodDepth, FlowSpeed, FloodTime, Dzone
	}
}
