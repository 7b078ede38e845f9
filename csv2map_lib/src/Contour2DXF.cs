/*
 * Converts a contour file and a palette file into one DXF drawing written in Shift_JIS. ConvertDXF
 * reads both inputs, writes the header with its creation and update times filled in, then the
 * contour body, then the footer. contourDXFWirte draws each polyline segment in its band colour
 * and tracks the extent of all points. That extent feeds outlineDXFWrite, which draws a
 * margin-padded rectangle, and hanreiDXFWirte, which places a caption and one colour row per band
 * from the rectangle's upper corner. The public fields set layers, colours and sizes and are read
 * during ConvertDXF, so they must be set before it; per-line read errors are collected in the two
 * lists instead of stopping the run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace csv2map_lib
{
    public class Contour2DXF
    {
        /// <summary>
        /// Used for the contour segments and also for the legend caption; the band rows go to
        /// sinsuiLegendName instead.
        /// </summary>
        public string ContourLayerName = "horaku_contour";
        public string OutlineLayerName = "outline";

        public int[] OutlineColor = { 255, 255, 255 };
        /// <summary>
        /// Order: added to the upper first coordinate, added to the upper second, subtracted from
        /// the lower first, subtracted from the lower second. Indexes 0 and 1 also place the legend
        /// at the outline's upper corner.
        /// </summary>
        public double[] OutlineMargin = { 0.005, 0.005, 0.005, 0.005 };

        public string sinsuiLegendName = "hanrei_sinsui";
        /// <summary>
        /// Serves both as the text height and as the side of each colour square, and together with
        /// LegendTextMargin it sets the row step.
        /// </summary>
        public double LegendTextSize = 0.00063;
        public int[] LegendTextColor = { 255, 255, 255 };
        /// <summary>
        /// Added to the second coordinate twice, once before the caption and once after it, so band
        /// rows start two margins past the anchor.
        /// </summary>
        public double LegendMargin = 0.00063;
        public double LegendTextMargin = 0.0001;
        public string sinsuiLegendCaption = "浸水深＿凡例";

        public string getWriteError;

        /// <summary>
        /// Null until ConvertDXF has run, then the same list object the reader filled.
        /// </summary>
        public List<CsvReadError> getContoreReadError { get; private set; }
        public List<CsvReadError> getColorReadError { get; private set; }

        /// <summary>
        /// 等高線ファイルから DXFファイルを生成する
        /// </summary>
        /// <param name="contourfilename">等高線ファイル名</param>
        public int ConvertDXF(string contourfilename,string dxffilename,string colorfilename)
        {
            // Nothing below changes rtn, so the method returns 0 whenever it returns; line-level
            // problems show only in the two error lists.
            int rtn = 0;

            ColorReader colorReader = new ColorReader();
            // The one-argument overload reads the palette as ASCII, and the bands are sorted and
            // chained before any lookup below.
            colorReader.readColor(colorfilename);
            getColorReadError = colorReader.getError;

            ContourReader contourReader = new ContourReader();
            List<PolyLine> plList = contourReader.readContour(contourfilename);
            getContoreReadError = contourReader.getError;

            // false overwrites an existing file, and the whole file, including the Japanese
            // caption and range strings, is encoded as Shift_JIS.
            StreamWriter sw_dxf = new StreamWriter(dxffilename, false, Encoding.GetEncoding("Shift_JIS"));

            //dxfファイルHeader
            string dxfHed = data.dxfHed;
            // Both placeholders get this same value, computed once from the current local time.
            double dt = DXFfileWriter.DateTime2Julian(System.DateTime.Now);
            dxfHed = dxfHed.Replace("{TDCREATE}", dt.ToString());
            dxfHed = dxfHed.Replace("{TDUPDATE}", dt.ToString());

            sw_dxf.Write(dxfHed);

            //等高線データ纏め
            contourDXFWirte(sw_dxf, plList, colorReader);

            //dxfファイルFooter
            sw_dxf.Write(data.dxfFut);

            sw_dxf.Close();
            
            return rtn;
        }

        /// <summary>
        /// DXFファイルへ等高線を出力する
        /// </summary>
        /// <param name="sw">StreamWriter</param>
        /// <param name="plList">編集済み等高線リスト</param>
        /// <param name="colorReader">配色パレット</param>
        /// <returns>0 正常終了</returns>
        private int contourDXFWirte(StreamWriter sw, List<PolyLine> plList,ColorReader colorReader)
        {
            // The maximums start at MinValue and the minimums at MaxValue. With no points they
            // stay there.
            double lat2 = double.MinValue,
                   long2 = double.MinValue;
            double lat1 = double.MaxValue,
                   long1 = double.MaxValue;

            DXFfileWriter dxw = new DXFfileWriter();

            foreach (PolyLine polyline in plList)
            {
                // Attr was checked as numeric by ContourReader. Each pair of consecutive points
                // becomes one DXF line.
                RGBAColor rgbacolor = colorReader.getColor(double.Parse(polyline.Attr));
                // A polyline with a single point draws nothing but still counts toward the extent.
                for (int i = 0; i < polyline.Points.Count; i++)
                {
                    if (0 < i)
                    {
                        //dxf書き込み
                        dxw.lineWrite(sw,ContourLayerName,rgbacolor,polyline.Points[i - 1].Y, polyline.Points[i - 1].X, polyline.Points[i].Y, polyline.Points[i].X);
                    }
                    //外枠設定用に最大値・最小値を取得
                    if (lat2 < polyline.Points[i].X)
                    {
                        // lat1 and lat2 track X while long1 and long2 track Y; the outline and
                        // legend calls pass the long values first, keeping the same (Y, X) order
                        // as lineWrite above.
                        lat2 = polyline.Points[i].X;
                    }
                    if (long2 < polyline.Points[i].Y)
                    {
                        long2 = polyline.Points[i].Y;
                    }
                    if (polyline.Points[i].X < lat1)
                    {
                        lat1 = polyline.Points[i].X;
                    }
                    if (polyline.Points[i].Y < long1)
                    {
                        long1 = polyline.Points[i].Y;
                    }
                }
            }

            //外枠
            outlineDXFWrite(sw, long1, lat1, long2, lat2);

            //凡例
            hanreiDXFWirte(sw, colorReader, long2 + OutlineMargin[0], lat2 + OutlineMargin[1]);

            // ConvertDXF ignores this result.
            return 0;
        }

        /// <summary>
        /// 外枠データ出力
        /// </summary>
        /// <param name="sw">StreamWriter</param>
        /// <param name="lat1">緯度１</param>
        /// <param name="long1">経度１</param>
        /// <param name="lat2">緯度２</param>
        /// <param name="long2">経度２</param>
        private int outlineDXFWrite(StreamWriter sw,double lat1,double long1, double lat2,double long2)
        {
            //外枠マージン追加
            lat1 -= OutlineMargin[2];
            // Example with the default 0.005 margins: a first-coordinate range of 35.000 to 35.010
            // widens to 34.995 to 35.015.
            long1 -= OutlineMargin[3];
            lat2 += OutlineMargin[0];
            long2 += OutlineMargin[1];

            DXFfileWriter dxw = new DXFfileWriter();

            //色設定
            RGBAColor rgbaColor = new RGBAColor();
            // Only three channels are copied; alpha is not assigned here.
            rgbaColor.Red = OutlineColor[0];
            rgbaColor.Green = OutlineColor[1];
            rgbaColor.Blue = OutlineColor[2];
            //順繰りに線を引く
            dxw.lineWrite(sw, OutlineLayerName, rgbaColor, lat2, long1, lat2, long2);
            // With the call above, the edges run from (lat2,long1) through (lat2,long2),
            // (lat1,long2) and (lat1,long1) back to the start, each beginning where the last
            // ended.
            dxw.lineWrite(sw, OutlineLayerName, rgbaColor, lat2, long2, lat1, long2);
            dxw.lineWrite(sw, OutlineLayerName, rgbaColor, lat1, long2, lat1, long1);
            dxw.lineWrite(sw, OutlineLayerName, rgbaColor, lat1, long1, lat2, long1);

            return 0;
        }

        /// <summary>
        /// 凡例データ出力
        /// </summary>
        /// <param name="sw">StreamWriter</param>
        /// <param name="colorReader">配色パレット</param>
        /// <param name="lat1">緯度１</param>
        /// <param name="long1">経度１</param>
        private int hanreiDXFWirte(StreamWriter sw, ColorReader colorReader, double lat1, double long1)
        {
            // The reader's live sorted list, so rows follow ascending lower bounds.
            List<ColorReader.ColorBox> colorBoxes = colorReader.getColorList();

            DXFfileWriter dxw = new DXFfileWriter();

            //タイトル
            RGBAColor rgbaColor = new RGBAColor();
            // Only the caption uses this colour; each band row is drawn in the band's own colour.
            rgbaColor.Red = LegendTextColor[0];
            rgbaColor.Green = LegendTextColor[1];
            rgbaColor.Blue = LegendTextColor[2];
            long1 += LegendMargin;
            dxw.textWrite(sw, ContourLayerName, rgbaColor, sinsuiLegendCaption, LegendTextSize, lat1, long1);
            long1 += LegendMargin;

            //色の塗りつぶし
            for (int i = 1; i < colorBoxes.Count; i++)
            {
                // Each row moves one text height plus the gap further down.
                lat1 -= (LegendTextSize + LegendTextMargin);
                //カラーボックス
                RGBAColor rgbacolor = colorBoxes[i];
                // The loop starts at index 1, so the lowest band after sorting gets no row. With
                // the defaults each row lowers the first coordinate by 0.00073, so the third row
                // starts 0.00219 under the anchor.
                dxw.solidWrite(sw, sinsuiLegendName, rgbacolor,
                               lat1, long1,
                               lat1 + LegendTextSize, long1 + LegendTextSize);

                //カラー範囲の文字列
                string tmp;
                // Only the last band has the MaxValue upper bound and is shown open-ended, as
                // "from m～".
                if (colorBoxes[i].ToRange == double.MaxValue)
                {
                    // Example: a last band starting at 2 gives "2.0ｍ～" before han2zen.
                    tmp = colorBoxes[i].FromRange.ToString("f1") + "ｍ～";
                }
                else
                {
                    // Example: a band from 0.5 to 1.0 gives "0.5～1.0ｍ"; "f1" rounds to one
                    // decimal, so close bounds can print alike.
                    tmp = colorBoxes[i].FromRange.ToString("f1") + "～" + colorBoxes[i].ToRange.ToString("f1") + "ｍ";
                }
                tmp = DXFfileWriter.han2zen(tmp);

                // The label begins one text height plus the gap past the square's start on the
                // second coordinate, just clear of the square.
                dxw.textWrite(sw, sinsuiLegendName, rgbacolor, tmp, LegendTextSize, lat1, long1 + LegendTextSize + LegendTextMargin);
            }

            return 0;
        }

    }
}
