/*
 * Fills each BP mesh quadrilateral on a bitmap, coloured by its flood depth or flow speed through
 * the legend bands, then marks the break point if there is one. The base class turns coordinates
 * into pixels and sizes the image, and ChangeType, ChangeDatas or ChangeScale redraw it through
 * GetImage. The valueType field decides which mesh value selects the band.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

using SinsuiTool.Common;
using SinsuiTool.Config;
using SinsuiTool.BuisinessLogic.Entities;

namespace SinsuiTool.Graphic
{
    public class MeshsDrawer : DrawerBase
    {
        public enum ValueType { FloodDepth, FlowSpeed }
        
        /// <summary>
        /// When null, GetImage draws no break point symbol.
        /// </summary>
        private CoordinateEntity breakPoint; // Nullable

        private ValueType valueType;

        private const int xlength = 10;

        private MeshsDrawer() { }

        public MeshsDrawer(CoordinateEntity leftLower, CoordinateEntity rightUpper, Size imageSize, List<Legend> legends, List<BpMeshEntity> meshs, ValueType valueType, CoordinateEntity breakPoint)
            : base(leftLower, rightUpper, imageSize, legends, meshs)
        {
            this.breakPoint = breakPoint;
            this.valueType = valueType;
        }

        /// <summary>
        /// 浸水深・流速のメッシュ区画の画像を作成するクラス
        /// <para>GIS Viewer表示でのみ使用（kmlでは使わない）</para>
        /// </summary>
        public override Bitmap GetImage()
        {
            // CalcAspect can truncate the width or height to zero or less, and Bitmap throws on
            // sizes below 1, so a 1x1 image is returned instead.
            if (ImageSize.Width <= 0 || ImageSize.Height <= 0)
            {
                return new Bitmap(1, 1);
            }

            Bitmap bmp = new Bitmap(this.ImageSize.Width, this.ImageSize.Height);

            // Returns a blank image of the right size when there is no data or either corner is
            // invalid.
            if (datas == null || LeftLower.IsInvalid || RightUpper.IsInvalid)
            {
                return bmp;
            }

            using (Graphics g = Graphics.FromImage(bmp))
            {
                foreach (BpMeshEntity mesh in (List<BpMeshEntity>)datas)
                {
                    //塗る色の決定
                    double value = 0;
                    switch (this.valueType)
                    {
                        case ValueType.FloodDepth:
                            value = mesh.FloodDepth;
                            break;

                        case ValueType.FlowSpeed:
                            value = mesh.FlowSpeed;
                            break;
                    }

                    // Takes the last band whose threshold is strictly below the value, so a value
                    // equal to a threshold gets the band beneath it. With the default flood depth
                    // legend, 0.5 is coloured 230,255,102 and 0 gets the transparent min band. A
                    // value below every threshold is transparent too.
                    using (SolidBrush sb = new SolidBrush(legends.LastOrDefault(p => value > p.Value)?.LegendColor ?? Color.Transparent))
                    {
                        //メッシュを塗る
                        PointF left = convCoord2Point(mesh.P1Coordinate);
                        // Corners P1 to P4 are taken as left, lower, right and upper, and the
                        // polygon repeats left to close.
                        PointF lower = convCoord2Point(mesh.P2Coordinate);
                        PointF right = convCoord2Point(mesh.P3Coordinate);
                        PointF upper = convCoord2Point(mesh.P4Coordinate);

                        PointF[] pts = { left, lower, right, upper, left };

                        // A mesh whose first corner converts to an infinite pixel coordinate is
                        // skipped without being filled.
                        if (float.IsInfinity(left.X) || float.IsInfinity(left.Y))
                            continue;

                        g.FillPolygon(sb, pts);

                        sb.Dispose();
                    }
                }

                // Drawn after all meshes so that the symbol sits on top of them.
                if (this.breakPoint != null)
                {
                    var breakpoint = convCoord2Point(this.breakPoint);
                    //決壊地点が指定されているとき
                    DrawSymbol(g, breakpoint, Symbol);
                }
            }

            return bmp;
        }

        /// <summary>
        /// Draws a red outline about 10 pixels across centred on the point; a SymbolMark with no
        /// case here draws nothing.
        /// </summary>
        private void DrawSymbol(Graphics gra, PointF breakpoint, SymbolMark sym)
        {
            using (Pen p = new Pen(Color.Red))
            {
                switch (sym)
                {
                    case SymbolMark.Circle:
                        var rect = new RectangleF(breakpoint.X - 5f, breakpoint.Y - 5f, 10f, 10f);
                        gra.DrawEllipse(p, rect);
                        break;
                    case SymbolMark.Square:
                        var rect2 = new RectangleF(breakpoint.X - 5f, breakpoint.Y - 5f, 10f, 10f);
                        gra.DrawRectangle(p, rect2.X, rect2.Y, rect2.Width, rect2.Height);
                        break;
                    case SymbolMark.Triangle:
                        // The triangle's base is 10 pixels wide and 3 pixels below the centre, and
                        // its apex is 6 pixels above.
                        var p1 = new PointF(breakpoint.X - 5f, breakpoint.Y + 3f);
                        var p2 = new PointF(breakpoint.X + 5f, breakpoint.Y + 3f);
                        var p3 = new PointF(breakpoint.X, breakpoint.Y - 6f);

                        gra.DrawLine(p, p3, p2);
                        gra.DrawLine(p, p2, p1);
                        gra.DrawLine(p, p1, p3);
                        break;
                    case SymbolMark.Cross:
                        float dist = 5f;
                        // Two diagonals from corner to corner of a square that reaches 5 pixels
                        // each way from the centre.
                        var lefttop = new PointF(breakpoint.X + dist, breakpoint.Y + dist);
                        var righttop = new PointF(breakpoint.X + dist, breakpoint.Y - dist);
                        var rightlower = new PointF(breakpoint.X - dist, breakpoint.Y - dist);
                        var leftlower = new PointF(breakpoint.X - dist, breakpoint.Y + dist);

                        gra.DrawLine(p, lefttop, rightlower);
                        gra.DrawLine(p, righttop, leftlower);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 塗る値のタイプを変更する（現在浸水深を表示しているのか、流速を表示しているのか
        /// </summary>
        /// <param name="vtype"></param>
        public Bitmap ChangeType(ValueType vtype, List<Legend> legends)
        {
            // Colours come from the legends passed in, so they should match the new value type.
            this.valueType = vtype;
            this.legends = legends;
            return GetImage();
        }
    }
}
