/*
 * Holds the selected view mode and target folder, which defaults to empty.
 */
using SinsuiTool.Common;

namespace SinsuiTool.Common
{
    public class SelectedInfo
    {
        public ViewMode TargetMode { get; set; }

        public string TargetFolder { get; set; } = string.Empty;
	}
}
