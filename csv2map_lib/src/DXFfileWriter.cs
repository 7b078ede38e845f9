/*
 * Writes DXF group-code/value pairs to a writer the caller owns. Each entity is written as
 * entityWrite's header, then its points from pointWrite and any further groups. Numbers use the
 * invariant culture and round-trip format. The static helpers convert a date to the Julian form
 * used in DXF headers and turn ASCII text into full-width characters.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace csv2map_lib
{
    /// <summary>
    /// Writes DXF entities (LINE, TEXT, SOLID) into the ENTITIES section that data.dxfHed opens.
    /// X is longitude and Y is latitude; the colour is written as a true colour (group 420).
    /// </summary>
    public class DXFfileWriter
    {
        /// <summary>
        /// Julian date, as the DXF header variables $TDCREATE and $TDUPDATE hold it.
        /// </summary>
        public static double DateTime2Julian(DateTime dt)
        {
            // An OLE Automation date of 0 is midnight on 30 December 1899, whose Julian date is
            // 2415018.5. Adding the offset converts one to the other, so 0 gives 2415018.5.
            return dt.ToOADate() + 2415018.5;
        }

        /// <summary>
        /// 半角英数記号を全角に変換する
        /// </summary>
        public static string han2zen(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c == ' ')
                {
                    // A space maps to the ideographic space U+3000, because adding the offset to
                    // U+0020 does not give a full-width space.
                    sb.Append('\u3000');
                }
                else if (c >= '!' && c <= '~')
                {
                    // Shifting by 0xFEE0 moves '!'..'~' (0x21–0x7E) onto the full-width forms
                    // U+FF01–U+FF5E, so 'A' (0x41) becomes U+FF21.
                    sb.Append((char)(c + 0xFEE0));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public void lineWrite(StreamWriter sw, string layerName, RGBAColor color, double lat1, double long1, double lat2, double long2)
        {
            entityWrite(sw, "LINE", layerName, color);
            pointWrite(sw, 0, long1, lat1);
            pointWrite(sw, 1, long2, lat2);
        }

        public void textWrite(StreamWriter sw, string layerName, RGBAColor color, string text, double size, double lat, double lon)
        {
            entityWrite(sw, "TEXT", layerName, color);
            pointWrite(sw, 0, lon, lat);
            groupWrite(sw, 40, num(size));
            groupWrite(sw, 1, text);
        }

        /// <summary>
        /// A filled rectangle between two opposite corners.
        /// </summary>
        public void solidWrite(StreamWriter sw, string layerName, RGBAColor color, double lat1, double long1, double lat2, double long2)
        {
            entityWrite(sw, "SOLID", layerName, color);
            pointWrite(sw, 0, long1, lat1);
            // DXF SOLID joins its third and fourth corners in reverse order. Writing them as
            // (x1,y1), (x2,y1), (x1,y2), (x2,y2) therefore fills a rectangle rather than a crossed
            // shape.
            pointWrite(sw, 1, long2, lat1);
            pointWrite(sw, 2, long1, lat2);
            pointWrite(sw, 3, long2, lat2);
        }

        private void entityWrite(StreamWriter sw, string entity, string layerName, RGBAColor color)
        {
            groupWrite(sw, 0, entity);
            groupWrite(sw, 8, layerName);
            // The colour is packed as 24-bit RGB and alpha is not written. For example, red 255,
            // green 128 and blue 0 give 16744448.
            groupWrite(sw, 420, ((color.Red << 16) | (color.Green << 8) | color.Blue).ToString(CultureInfo.InvariantCulture));
        }

        private void pointWrite(StreamWriter sw, int index, double x, double y)
        {
            // Point n uses group codes 10+n, 20+n and 30+n for x, y and z. z is always written as
            // 0.
            groupWrite(sw, 10 + index, num(x));
            groupWrite(sw, 20 + index, num(y));
            groupWrite(sw, 30 + index, "0.0");
        }

        private void groupWrite(StreamWriter sw, int code, string value)
        {
            sw.WriteLine(code.ToString(CultureInfo.InvariantCulture));
            sw.WriteLine(value);
        }

        private static string num(double d)
        {
            // The "R" format in the invariant culture keeps a '.' decimal point and lets the value
            // read back to the same double.
            return d.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
