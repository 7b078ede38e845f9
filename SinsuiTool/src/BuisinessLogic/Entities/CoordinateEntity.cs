namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// 座標情報クラス
    /// </summary>
    public class CoordinateEntity : BaseEntity
    {
        /// <summary>
        /// 経度
        /// </summary>
        public double Lon { get; set; }

        /// <summary>
        /// 緯度
        /// </summary>
        public double Lat { get; set; }

        /// <summary>
        /// 無効な座標かどうか
        /// </summary>
        public bool IsInvalid
        {
            get
            {
                // Only exactly (0, 0) counts as invalid, which is also the default of a new
                // instance.
                if (Lon != 0) return false;
                if (Lat != 0) return false;

                return true;
            }
        }

        /// <summary>
        /// 等価チェック
        /// </summary>
        /// <param name="entity">座標エンティティ</param>
        /// <returns>検査結果</returns>
        public bool Equals(CoordinateEntity entity)
        {
            // Exact floating-point comparison; values differing by rounding are not equal. A null
            // argument throws.
            if (this.Lon != entity.Lon) return false;
            if (this.Lat != entity.Lat) return false;

            return true;
        }
    }
}
