using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// メタデータ要素を格納するクラス
    /// 例：fo_data.xml
    /// </summary>
    public class MetadataEntity : BaseEntity
    {
        /// <summary>
        /// 情報コード
        /// 例：<MDFileIdentifier>の値
        /// </summary>
        public string FileIdentifier { get; set; }

        /// <summary>
        /// 西側境界経度
        /// 例：<westBoundLongitude>の値
        /// </summary>
        public double IdentifierInfoWest { get; set; }

        /// <summary>
        /// 東側境界経度
        /// 例：<eastBoundLongitude>の値
        /// </summary>
        public double IdentifierInfoEast { get; set; }

        /// <summary>
        /// 南側境界緯度
        /// 例：<southBoundLatitude>の値
        /// </summary>
        public double IdentifierInfoSouth { get; set; }

        /// <summary>
        /// 北側境界緯度
        /// 例：<northBoundLatitude>の値
        /// </summary>
        public double IdentifierInfoNorth { get; set; }

        /// <summary>
        /// 格納フォルダ（BPフォルダ）の個数
        /// 例：<totalRowNumber> × <totalColumnNumber> の値
        /// </summary>
        public int FolderCount { get; set; }

        /// <summary>
        /// 左下座標の経緯度
        /// </summary>
        public CoordinateEntity LeftLowerCoordinate
        {
            // A new CoordinateEntity is built on every read, so changing the returned object
            // leaves IdentifierInfoWest and IdentifierInfoSouth unchanged.
            get
            {
                // The lower-left corner pairs the west bound as longitude with the south bound as
                // latitude. If either bound changes, the next read shows the new value.
                return new CoordinateEntity() { Lon = this.IdentifierInfoWest, Lat = this.IdentifierInfoSouth };
            }
        }

        /// <summary>
        /// 右上座標の経緯度
        /// </summary>
        public CoordinateEntity RightUpperCoordinate
        {
            // Like the lower-left corner, this builds a fresh object on every read, so set the
            // bound properties themselves to move the corner.
            get
            {
                // The upper-right corner pairs the east bound as longitude with the north bound as
                // latitude.
                return new CoordinateEntity() { Lon = this.IdentifierInfoEast, Lat = this.IdentifierInfoNorth };
            }
        }

        /// <summary>
        /// Bp(格納)フォルダのリスト
        /// </summary>
        public List<BpFolderEntity> BpFolders { get; set; } = new List<BpFolderEntity>();
    }
}
