using SinsuiTool.Common;

namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// Breakpoint folder name and its description text.
    /// </summary>
    public class BpFolderEntity : BaseEntity
    {
        /// <summary>
        /// 破堤点名（BP000）
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 破堤点の説明（BP000-000+0.4㎞　下黒野　－　小貝川）
        /// </summary>
        public string Description { get; set; }

    }
}
