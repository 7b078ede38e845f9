/*
 * Symbol mark shapes, with None as the default zero value.
 */
namespace SinsuiTool.Common
{
	public enum SymbolMark
	{
		None, Circle, Square, Triangle, Cross
	}
}
