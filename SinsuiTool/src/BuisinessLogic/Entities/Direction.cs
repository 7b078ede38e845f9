namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// 方角
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// 西
        /// </summary>
        West,

        /// <summary>
        /// 東
        /// </summary>
        East,

        /// <summary>
        /// 南
        /// </summary>
        South,

        /// <summary>
        /// 北
        /// </summary>
        North
    }
}
