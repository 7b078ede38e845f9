namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// メッシュ情報クラス
    /// </summary>
    public class MeshEntity
    {
        /// <summary>
        /// メッシュコード
        /// </summary>
        public string MeshCode { get; set; }

        /// <summary>
        /// ファイルの値
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// 左下座標
        /// </summary>
        public CoordinateEntity P1Coordinate { get; set; }

        /// <summary>
        /// 右下座標
        /// </summary>
        public CoordinateEntity P2Coordinate { get; set; }

        /// <summary>
        /// 右上座標
        /// </summary>
        public CoordinateEntity P3Coordinate { get; set; }

        /// <summary>
        /// 左上座標
        /// </summary>
        public CoordinateEntity P4Coordinate { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MeshEntity() { }

        /// <summary>
        /// コンストラクタ（引数付き）
        /// </summary>
        /// <param name="val">ファイルの値</param>
        /// <param name="p1">左下座標</param>
        /// <param name="p2">右下座標</param>
        /// <param name="p3">右上座標</param>
        /// <param name="p4">左上座標</param>
        public MeshEntity(double val, CoordinateEntity p1, CoordinateEntity p2, CoordinateEntity p3, CoordinateEntity p4)
        {
            this.Value = val;
            this.P1Coordinate = p1;
            this.P2Coordinate = p2;
            this.P3Coordinate = p3;
            this.P4Coordinate = p4;
        }

        /// <summary>
        /// メッシュの指定位置の線分を取得する。
        /// </summary>
        /// <param name="direct">取得方向</param>
        /// <returns>線分情報</returns>
        public LineEntity GetLine(Direction direct)
        {
            // Lines follow the corner order P1 lower-left, P2 lower-right, P3 upper-right, P4
            // upper-left, going counter-clockwise.
            switch (direct)
            {
                case Direction.West:
                    return new LineEntity(this.P4Coordinate, this.P1Coordinate);
                case Direction.East:
                    return new LineEntity(this.P2Coordinate, this.P3Coordinate);
                case Direction.South:
                    return new LineEntity(this.P1Coordinate, this.P2Coordinate);
                // Any value other than West, East or South gives the north edge.
                default:
                    return new LineEntity(this.P3Coordinate, this.P4Coordinate);

            }
        }
    }
}
