using System;

namespace SinsuiTool.BuisinessLogic.Convert
{
    /// <summary>
    /// 作画データ格納・保持クラス
    /// </summary>
    public class MeshConvertInfo : ConvertInfo
    {
        /// <summary>
        /// 変換前データフォルダパス
        /// </summary>
        public string SourceFolder { get; set; }

        /// <summary>
        /// 変換後データフォルダパス
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// 変換後データ作成時の説明データ文字列
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 浸水深ダイアログ読み込みデータ
        /// </summary>
        public string FloodDepthLegendPath { get; set; }

        /// <summary>
        /// 流速ダイアログ読み込みデータ
        /// </summary>
        public string FlowSpeedLegendPath { get; set; }

        /// <summary>
        /// All paths and the description start as null until the caller sets them.
        /// </summary>
        public MeshConvertInfo()
        {
        }
    }
}
