/*
 * Holds one breakpoint's coordinate, symbol and flood data sets, and derives the map extent from
 * the meshes of the single data set whose file name contains "_max.csv" in any letter case and at
 * any position. Both extent properties recompute on every read, so they follow later changes to
 * FloodDatas or its meshes. With no matching data set they return a new coordinate left at 0,0.
 */
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Entities
{
    /// <summary>
    /// 破堤点エンティティクラス
    /// </summary>
    public class BreakPointEntity : BaseEntity
    {
        /// <summary>
        /// 破堤点座標
        /// </summary>
        public CoordinateEntity BreakpointCoordinate { get; set; }

        /// <summary>
        /// 範囲左下座標
        /// </summary>
        public CoordinateEntity LeftLowerCoordinate
        {
            get
            {
                // SingleOrDefault throws InvalidOperationException when two or more data sets
                // match, and IsMaxFile needs each FileName to be non-null.
                var bpEntity = this.FloodDatas.SingleOrDefault(f => IsMaxFile(f.FileName));

                var result = new CoordinateEntity();

                if (bpEntity != null)
                {
                    // Longitude and latitude are minimized separately over every mesh's P1 corner,
                    // so the two minimums may come from different meshes; an empty Meshs list
                    // makes Min throw.
                    result.Lon = bpEntity.Meshs.Min(m => m.P1Coordinate.Lon);
                    result.Lat = bpEntity.Meshs.Min(m => m.P1Coordinate.Lat);
                }

                return result;
            }
        }

        /// <summary>
        /// 範囲右上座標
        /// </summary>
        public CoordinateEntity RightUpperCoordinate
        {
            get
            {
                var bpEntity = this.FloodDatas.SingleOrDefault(f => IsMaxFile(f.FileName));

                var result = new CoordinateEntity();

                if (bpEntity != null)
                {
                    // Mirrors the lower-left case with the maxima of each mesh's P3 corner, e.g.
                    // P3 corners at (140.1, 36.2) and (140.3, 36.0) give (140.3, 36.2).
                    result.Lon = bpEntity.Meshs.Max(m => m.P3Coordinate.Lon);
                    result.Lat = bpEntity.Meshs.Max(m => m.P3Coordinate.Lat);
                }

                return result;
            }
        }

        /// <summary>
        /// 破堤点に付与するシンボルマークNo
        /// </summary>
        public SymbolMark SymbolMarkNo { get; set; } = SymbolMark.Cross;

        /// <summary>
        /// 破堤点洪水データ
        /// </summary>
        public List<BpEntity> FloodDatas { get; set; } = new List<BpEntity>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BreakPointEntity()
        {
        }

        /// <summary>
        /// コンストラクタ（引数付き）
        /// </summary>
        /// <param name="symbol">破堤点に付与するシンボルマーク</param>
        /// <param name="floods">破堤点洪水データ</param>
        public BreakPointEntity(SymbolMark symbol, List<BpEntity> floods)
        {
            this.SymbolMarkNo = symbol;
            this.FloodDatas = floods;
        }

        /// <summary>
        /// 最大値ファイルかどうかを判定する。
        /// </summary>
        /// <param name="file">ファイル名</param>
        /// <returns>判定</returns>
        private bool IsMaxFile(string file)
        {
            return file.ToLower().IndexOf("_max.csv") >= 0;
        }
    }
}
