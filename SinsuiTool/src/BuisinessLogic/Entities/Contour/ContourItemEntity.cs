/*
 * Pairs one numeric value with the coordinate where it lies on a contour line.
 */
namespace SinsuiTool.BuisinessLogic.Entities.Contour
{
    /// <summary>
    /// 等値線上のアイテムを表すクラス
    /// </summary>
    public class ContourItemEntity : BaseEntity
    {
        /// <summary>
        /// 数値
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// 座標
        /// </summary>
        public CoordinateEntity Coordinate { get; set; }

        /// <summary>
        /// The only constructor, so both parts must be given; the coordinate is kept as passed,
        /// even if null.
        /// </summary>
        public ContourItemEntity(double val, CoordinateEntity coord)
        {
            this.Value = val;
            this.Coordinate = coord;
        }
    }
}
