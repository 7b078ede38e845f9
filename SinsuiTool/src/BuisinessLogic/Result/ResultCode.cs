/*
 * Two-value outcome code, OK or NG, for business logic results.
 */
namespace SinsuiTool.BuisinessLogic.Result
{
	public enum ResultCode
	{
		OK, NG
	}
}
