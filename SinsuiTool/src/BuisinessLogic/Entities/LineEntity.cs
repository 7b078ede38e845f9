namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// 線分クラス
    /// </summary>
    public class LineEntity : BaseEntity
    {
        /// <summary>
        /// 線分の始点座標
        /// </summary>
        public CoordinateEntity P1Coordinate { get; set; }

        /// <summary>
        /// 線分の終点座標
        /// </summary>
        public CoordinateEntity P2Coordinate { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="p1">始点座標</param>
        /// <param name="p2">終点座標</param>
        public LineEntity(CoordinateEntity p1, CoordinateEntity p2)
        {
            this.P1Coordinate = p1;
            this.P2Coordinate = p2;
        }

        /// <summary>
        /// 始点と終点を反転する。
        /// </summary>
        public void Reverse()
        {
            // Swaps in place, so a line shared by two meshes is reversed for both.
            CoordinateEntity buf = this.P1Coordinate;
            this.P1Coordinate = this.P2Coordinate;
            this.P2Coordinate = buf;
        }
    }
}
