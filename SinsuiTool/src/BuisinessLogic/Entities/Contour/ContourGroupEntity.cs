/*
 * Groups contour items that share one numeric value, keeping that value beside the list of items.
 */
using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Entities.Contour
{
    /// <summary>
    /// 同じ数値をもつ等値線群を表すクラス
    /// </summary>
    public class ContourGroupEntity : BaseEntity
    {
        /// <summary>
        /// グループ化の基準、この値を持つ等値線
        /// </summary>
        public double GroupValue { get; set; }

        /// <summary>
        /// 等値線の座標リスト
        /// </summary>
        public List<ContourItemEntity> Items { get; set; } = new List<ContourItemEntity>();

        public ContourGroupEntity()
        {
        }

        /// <summary>
        /// Runs the parameterless constructor first, then replaces the default empty list with the
        /// passed list itself, so a null argument leaves Items null.
        /// </summary>
        public ContourGroupEntity(double val, List<ContourItemEntity> items) : this()
        {
            this.GroupValue = val;
            this.Items = items;
        }
    }
}
