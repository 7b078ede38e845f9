/*
 * Turns a contour file and a palette into a PNG image and a KML file that places it on the map.
 * ConvertKML reads both inputs, returns -1 if there are no lines, then calls Contour2PNG, which
 * finds the points' bounding box, scales it to pixels with Common.getBitmapRatio and draws each
 * polyline in its band colour. The box comes back by ref and goes with the PNG path to
 * KMLWriter.KmlfileWriter. Per-line read errors land in the two public lists, while exceptions are
 * rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;


namespace csv2map_lib
{
    public class Contour2KML
    {
        /// <summary>
        /// Set only for the empty-input case.
        /// </summary>
        public string getWriteError;

        public List<CsvReadError> getContoreReadError { get; private set; }
        public List<CsvReadError> getContourColorReadError { get; private set; }

        /// <summary>
        /// Writes name.png and name.kml next to each other from the given base name. Returns -1
        /// when there are no lines or the image fails.
        /// </summary>
        public int ConvertKML(string contourfilename, string kmlfilename, string contourcolorfilename,int imagesize)
        {
            try
            {
                int rtn = 0;

                ColorReader colorReader = new ColorReader();
                // Palette errors are collected but do not stop the conversion.
                colorReader.readColor(contourcolorfilename);
                getContourColorReadError = colorReader.getError;

                ContourReader contourReader = new ContourReader();
                List<PolyLine> list = contourReader.readContour(contourfilename);
                getContoreReadError = contourReader.getError;

                // An empty line list returns -1 before any output file is touched.
                if (list.Count == 0)
                {
                    getWriteError = "出力する内容がありません。";
                    return -1;
                }

                // The base name gets both extensions, so "out" yields out.png and out.kml, while a
                // name already ending in .kml gives out.kml.kml.
                string pngfilename = kmlfilename + ".png";

                // Contour2PNG overwrites all four before it can return.
                double north = 0;
                double south = 0;
                double east = 0;
                double west = 0;

                rtn = Contour2PNG(list, colorReader, pngfilename, ref north, ref south, ref east, ref west,imagesize);
                if (rtn == -1)
                {
                    return rtn;
                }

                // The KML gets the PNG path exactly as built above, together with the bounding
                // box.
                rtn = csv2map_lib.KMLWriter.KmlfileWriter(kmlfilename + ".kml", pngfilename, north, south, east, west);
                if (rtn == -1)
                {
                    return rtn;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return 0;
        }

        /// <summary>
        /// Replaces any existing PNG, clearing read-only first, and creates a missing folder. The
        /// bounds are returned by ref so the KML overlay can place the image.
        /// </summary>
        private int Contour2PNG(List<PolyLine> list, ColorReader colorReader, string outFile, ref double north, ref double south, ref double east, ref double west,int imagesize)
        {
            int rtn = 0;

            try
            {
                // GetFullPath comes first so that a bare file name still yields a folder, the
                // current directory.
                string dir = Path.GetDirectoryName(Path.GetFullPath(outFile));

                try
                {
                    if (Directory.Exists(dir))
                    {
                        FileInfo file = new FileInfo(outFile);

                        if (file.Exists)
                        {
                            //ReadOnly解除
                            if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                // Deleting a read-only file fails, so the attribute is reset
                                // first.
                                file.Attributes = FileAttributes.Normal;
                            }
                            file.Delete();
                        }
                    }
                    else
                    {
                        Directory.CreateDirectory(dir);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // Starting at the opposite extremes lets the first point set all four; north and
                // south come from Y, east and west from X.
                north = double.MinValue;
                south = double.MaxValue;
                east = double.MinValue;
                west = double.MaxValue;

                foreach (PolyLine polyline in list)
                {
                    foreach (dPoint p in polyline.Points)
                    {
                        north = Math.Max(north, p.Y);
                        south = Math.Min(south, p.Y);
                        east = Math.Max(east, p.X);
                        west = Math.Min(west, p.X);
                    }
                }

                // A ratio of 0 is treated as failure and returns -1 without drawing or saving an
                // image.
                double ratio = Common.getBitmapRatio(north, south, east, west, imagesize);
                if (ratio == 0)
                {
                    rtn = -1;
                    return rtn;
                }

                int width = 0;
                int height = 0;

                // The width and height are truncated to int. A single-point extent gives a zero
                // size and the Bitmap constructor throws.
                width = (int)((east - west) * ratio);
                // Example: X from 0 to 2 and Y from 10 to 12 with ratio 500 give a 1000 by 1000
                // image.
                height = (int)((north - south) * ratio);

                // A new Bitmap is 32-bit ARGB with every pixel zero, so areas without lines stay
                // transparent in the PNG.
                Bitmap bmpOut = new Bitmap(width, height);
                Graphics g = Graphics.FromImage(bmpOut);

                foreach (PolyLine polyline in list)
                {
                    // These starting values are all replaced by the palette colour below.
                    int A = 255;
                    int R = 0;
                    int G = 0;
                    int B = 0;

                    // A depth outside every band gets alpha 0, so its line is drawn fully
                    // transparent.
                    RGBAColor rgbaColor = colorReader.getColor(double.Parse(polyline.Attr));
                    A = rgbaColor.Alpha;
                    R = rgbaColor.Red;
                    G = rgbaColor.Green;
                    B = rgbaColor.Blue;

                    foreach (dPoint p in polyline.Points)
                    {
                        // Drawing repeats once per point, redrawing the same whole line each time.
                        // DrawLines needs at least two points.
                        Pen pen = new Pen(Color.FromArgb(A, R, G, B));
                        pen.Width = 5.0F;

                        Point[] points = new Point[polyline.Points.Count];
                        for (int i = 0; i < polyline.Points.Count; i++)
                        {
                            // Continuing the example, X 0.5 maps to (0.5 − 0) × 500 = 250,
                            // truncated toward zero.
                            int x = (int)((polyline.Points[i].X - west) * ratio);
                            // Image y increases downward, so the latitude offset is flipped
                            // against the height.
                            int y = height - (int)((polyline.Points[i].Y - south) * ratio);
                            // Continuing the example, Y 11.5 gives an offset of 750 and y = 1000 −
                            // 750 = 250; north maps to 0 and south to the height.
                            points[i] = new Point(x, y);
                        }

                        g.DrawLines(pen, points);
                        pen.Dispose();
                    }
                }

                try
                {
                    // Written as PNG to the path cleared at the start.
                    bmpOut.Save(outFile, ImageFormat.Png);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // The Graphics is released before the Bitmap it draws on.
                g.Dispose();
                bmpOut.Dispose();

            }
            catch (Exception ex)
            {
                throw ex;
            }

            // 0 here means the image was saved.
            return rtn;
        }

    }
}
