/*
 * Conversion kind: None, Mesh or Contour, with None as default.
 */
namespace SinsuiTool.Common
{
	public enum DataConvertType
	{
		None, Mesh, Contour
	}
}
