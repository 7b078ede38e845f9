namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// 想定破堤点メッシュ情報クラス
    /// </summary>
    public class BpMeshEntity : MeshEntity
    {
        /// <summary>
        /// 標高
        /// </summary>
        public double Altitude { get; set; }

        /// <summary>
        /// 浸水深
        /// </summary>
        public double FloodDepth { get; set; }

        /// <summary>
        /// 流速
        /// </summary>
        public double FlowSpeed { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BpMeshEntity() { }

        /// <summary>
        /// コンストラクタ（メッシュ）
        /// </summary>
        /// <param name="val">ファイルの値</param>
        /// <param name="p1">左下座標</param>
        /// <param name="p2">右下座標</param>
        /// <param name="p3">右上座標</param>
        /// <param name="p4">左上座標</param>
        public BpMeshEntity(double val, CoordinateEntity p1, CoordinateEntity p2, CoordinateEntity p3, CoordinateEntity p4)
            : base(val, p1, p2, p3, p4)
        { }
    }
}
