using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using SinsuiTool.Common;
using SinsuiTool.Config;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Entities.Contour;
using System.Drawing.Drawing2D;

namespace SinsuiTool.Graphic
{
    /// <summary>
    /// Draws each contour group as a polyline, coloured by the group's value.
    /// </summary>
    public class ContourDrawer : DrawerBase
    {
        private ContourDrawer() { }

        /// <summary>
        /// 浸水深・流速のコンター線の画像を作成するクラス
        /// <para>gisviewer表示と、kml出力の２つの用途があります</para>
        /// </summary>
        /// <param name="leftLower">画像の左下</param>
        /// <param name="rightUpper">画像の右上</param>
        /// <param name="imageSize">画像サイズ</param>
        /// <param name="legends">凡例リスト</param>
        /// <param name="datas">浸水深・流速データ</param>
        public ContourDrawer(CoordinateEntity leftLower, CoordinateEntity rightUpper, Size imageSize, List<Legend> legends, List<ContourGroupEntity> datas)
            : base(leftLower, rightUpper, imageSize, legends, datas)
        {
        }

        public override Bitmap GetImage()
        {
            Bitmap bmp = new Bitmap(ImageSize.Width, ImageSize.Height);

            using (Graphics g = Graphics.FromImage(bmp))
            {
                // datas must be a List<ContourGroupEntity>, as this constructor passes it in.
                foreach (ContourGroupEntity contourGroup in (List<ContourGroupEntity>)datas)
                {
                    double contourValue = contourGroup.GroupValue;

                    // Takes the last legend whose threshold is at or below the value, so legends
                    // must be sorted ascending. A value equal to a threshold takes that band, for
                    // example 0.5 takes the 0.5 colour. A value below every threshold is
                    // transparent.
                    var rgb = legends.LastOrDefault(p => contourValue >= p.Value)?.LegendColor ?? Color.Transparent;

                    using (Pen p = new Pen(rgb))
                    {
                        // Joins each pair of consecutive points. A group with fewer than two
                        // points draws nothing.
                        for (int i = 0; i < contourGroup.Items.Count - 1; i++)
                        {
                            PointF point1 = convCoord2Point(contourGroup.Items[i].Coordinate);
                            PointF point2 = convCoord2Point(contourGroup.Items[i + 1].Coordinate);

                            g.DrawLine(p, point1, point2);
                        }
                    }
                }
            }

            return bmp;
        }
    }
}
