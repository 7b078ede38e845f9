/*
 * Pairs two file path strings, a source and a destination.
 */
namespace SinsuiTool.BuisinessLogic.Result
{
    public class MakeContourResult
    {
        public string SourceFile { get; set; }

        public string DestFile { get; set; }
    }
}
