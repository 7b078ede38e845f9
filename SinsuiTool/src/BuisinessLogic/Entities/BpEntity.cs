using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// 破堤点情報クラス
    /// </summary>
    public class BpEntity : BaseEntity
    {
        /// <summary>
        /// 破堤点名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 最大浸水深・最大流速のレイヤ名
        /// </summary>
        public string LayerName { get; set; }

        /// <summary>
        /// NCファイル名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 破堤点メッシュ情報リスト
        /// </summary>
        public List<BpMeshEntity> Meshs { get; set; } = new List<BpMeshEntity>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BpEntity() { }

        /// <summary>
        /// コンストラクタ（破堤点情報）
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="meshs">メッシュ</param>
        public BpEntity(string fileName, List<BpMeshEntity> meshs)
        {
            // The list is stored by reference; null replaces the default empty list.
            this.FileName = fileName;
            this.Meshs = meshs;
        }
    }
}
