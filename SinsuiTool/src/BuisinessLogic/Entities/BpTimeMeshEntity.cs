using SinsuiTool.Utility;

namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// 破堤点時間メッシュ情報クラス
    /// </summary>
    public class BpTimeMeshEntity : MeshEntity
    {
        /// <summary>
        /// 氾濫開始時刻
        /// </summary>
        public int FloodStartTime { get; set; }

        /// <summary>
        /// 最高水位
        /// </summary>
        public double FloodMaxDepth { get; set; }

        /// <summary>
        /// 最高水時刻
        /// </summary>
        public int FloodMaxDepthTime { get; set; }

        /// <summary>
        /// 浸水深0.5m以下到達時間
        /// </summary>
        public int DrainTime05 { get; set; }

        /// <summary>
        /// 浸水深0.3m以下到達時間
        /// </summary>
        public int DrainTime03 { get; set; }

        /// <summary>
        /// 浸水深0.05m以下到達時間
        /// </summary>
        public int DrainTime005 { get; set; }

        /// <summary>
        /// 浸水深0.01m以下到達時間
        /// </summary>
        public int DrainTime001 { get; set; }

        /// <summary>
        /// 浸水深：0.5m以下継続時間
        /// </summary>
        public int DrainContinueTime05 { get; set; }

        /// <summary>
        /// 最大流速
        /// </summary>
        public double MaxFlowSpeed { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BpTimeMeshEntity() { }
    }
}
