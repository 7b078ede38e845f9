namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// 氾濫ゾーンメッシュ情報クラス
    /// </summary>
    public class DzoneMeshEntity : MeshEntity
    {
        /// <summary>
        /// 氾濫ゾーン分類
        /// </summary>
        public int ZoneType { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DzoneMeshEntity()
        {
        }
    }
}
