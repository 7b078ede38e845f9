/*
 * Renders mesh CSV data as PNG images coloured by depth and by speed, and wraps them in KML files.
 * ConvertKML reads the metadata, runs ConvertKMLBreakpoint for each listed folder and then
 * ConvertKMLMaxAll for the MAXALL folder, gathering the errors of every reader. Both converters
 * first fix the image extent with getBitmpInfo, which scans the mesh corners for north, south,
 * east and west bounds and gets a pixels-per-unit scale from Common.getBitmapRatio. They then call
 * Mesh2PNG for each layer, which maps each polygon into that pixel grid. Time-step images are
 * grouped into one time-series KML per layer, maximum data gets its own KML, and a -1 from any
 * step stops the conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;

namespace csv2map_lib
{
    /// <summary>
    /// Unlike Mesh2DXF, this class has no layout settings: the image size comes from the caller and
    /// the file names come from the folder names.
    /// </summary>
    public class Mesh2KML
    {
        // 読み込みエラー
        public List<CsvReadError> getMeshReadError { get; private set; }
        // 出力ファイル一覧
        public List<string> getOutputFileList { get; set; }
        // 流速カラー読み込みエラー
        public List<CsvReadError> getSpeedColorReadError { get; private set; }
        // 浸水深カラー読み込みエラー
        public List<CsvReadError> getDepthColorReadError { get; private set; }
        // 書き込みエラー
        public string getWriteError = null;

        /// <summary>
        /// メッシュ画像ファイルをkmlファイルに
        /// </summary>
        /// <param name="meshdir"></param>
        /// <param name="speedcolorfilename"></param>
        /// <param name="depthcontourcolorfilename"></param>
        /// <param name="imagesize"></param>
        /// <returns></returns>
        public int ConvertKML(string meshdir, string speedcolorfilename, string depthcontourcolorfilename, int imagesize)
        {
            // 末尾が'\'でない場合は付加する
            if (meshdir.Substring(meshdir.Length - 1) != Path.DirectorySeparatorChar.ToString())
            {
                meshdir += Path.DirectorySeparatorChar;
            }

            MeshReader mr = new MeshReader();
            MeshReader.MetaData md = new MeshReader.MetaData();
            // The metadata lists the breakpoint folders to convert; this reader's own errors start
            // the combined error list.
            md = mr.ReadMetaData(meshdir);
            // カラーファイル読み込み
            ColorReader cr1 = new ColorReader();
            // Each sub-converter reads the colour files again and overwrites these error
            // properties with its own results.
            cr1.readColor(speedcolorfilename);
            getSpeedColorReadError = cr1.getError;
            ColorReader cr2 = new ColorReader();
            cr2.readColor(depthcontourcolorfilename);
            getDepthColorReadError = cr2.getError;

            string[] layerNames = { "depth", "speed" };
            ColorReader[] cr = { cr2, cr1 };

            foreach (MeshReader.FolderDescription fd in md.Folders)
            {
                // 末尾が'\'でない場合は付加する
                string bpmdir = meshdir + fd.DirName;
                // meshdir already ends in a separator, so the folder path needs its own trailing
                // separator before it is passed on.
                if (bpmdir.Substring(bpmdir.Length - 1) != Path.DirectorySeparatorChar.ToString())
                {
                    bpmdir += Path.DirectorySeparatorChar;
                }
                // A non-zero result stops the remaining folders and MAXALL as well.
                if (0 != ConvertKMLBreakpoint(bpmdir, speedcolorfilename, depthcontourcolorfilename, imagesize))
                {
                    return -1;
                }
                // The property holds only the last sub-converter's reader errors, so they are
                // appended after each folder.
                mr.getError.AddRange(getMeshReadError);
            }
            // 最大浸水深ファイル出力
            string maxAllFolderPath = Path.Combine(meshdir, "MAXALL");
            // This path has no trailing separator; ConvertKMLMaxAll builds its file paths with
            // Path.Combine.
            if (0 != ConvertKMLMaxAll(maxAllFolderPath, speedcolorfilename, depthcontourcolorfilename, imagesize))
            {
                return -1;
            }
            mr.getError.AddRange(getMeshReadError);

            // Each sub-method overwrites the property with its own reader's errors, so they are
            // gathered after the metadata reader's errors.
            getMeshReadError = mr.getError;
            return 0;
        }

        /// <summary>
        /// ブレークポイント情報（CSVディレクトリおよびJSONファイル）からPNG,KMLファイルを生成する
        /// </summary>
        /// <param name="breakpointFolderPath"></param>
        /// <param name="speedcolorfilename"></param>
        /// <param name="depthcontourcolorfilename"></param>
        /// <param name="imagesize"></param>
        /// <returns></returns>
        public int ConvertKMLBreakpoint(string breakpointFolderPath, string speedcolorfilename, string depthcontourcolorfilename, int imagesize)
        {
            // A fresh reader per breakpoint folder, whose errors this method exposes at the end.
            MeshReader mr = new MeshReader();
            // カラーファイル読み込み
            ColorReader cr1 = new ColorReader();
            cr1.readColor(speedcolorfilename);
            getSpeedColorReadError = cr1.getError;
            ColorReader cr2 = new ColorReader();
            cr2.readColor(depthcontourcolorfilename);
            getDepthColorReadError = cr2.getError;

            string[] layerNames = { "depth", "speed" };
            // Index t selects both the layer name and its table: depth goes with the depth table
            // cr2, speed with cr1.
            ColorReader[] cr = { cr2, cr1 };

            // breakpointのフォルダ読み込み
            MeshReader.BreakPointData bpd = mr.ReadBreakPointData(breakpointFolderPath);
            // 画像座標用情報
            double ratio = 0;
            double north = 0, south = 0, east = 0, west = 0;
            int width = 0, height = 0;

            // A trailing separator, as ConvertKML passes, is dropped so that the name is the
            // folder's own.
            string breakpointFolderName = Path.GetFileName(breakpointFolderPath.TrimEnd(Path.DirectorySeparatorChar));

            // The extent covers all time steps together, so every image of this folder shares one
            // pixel size and one geographic box.
            if (0 != getBitmpInfo(breakpointFolderPath, mr, breakpointFolderName, bpd, imagesize, out ratio, out north, out south, out east, out west, out width, out height))
            {
                return -1;
            }
            // Images and KML files go into a _KML folder inside the breakpoint folder, next to the
            // _CSV folder.
            string kmlFolderPath = Path.Combine(breakpointFolderPath, breakpointFolderName + "_KML");
            // The outer loop is per layer, so each time step's CSV is read once per layer.
            for (int t = 0; t < layerNames.Length; t++)
            {
                List<KMLWriter.kmldata> oneKmlTimeSerises = new List<KMLWriter.kmldata>();
                foreach (MeshReader.BreakPointTimeData bptd in bpd.TimeSeries)
                {
                    string csvFilePath = Path.Combine(breakpointFolderPath, breakpointFolderName + "_CSV", bptd.CSVFileName);
                    MeshReader.BreakPointMeshData bpmd = mr.ReadBreakPointTimeData(csvFilePath, bptd);
                    // A step that fails to read is skipped and produces no image.
                    if (bpmd != null)
                    {
                        // メッシュ画像出力
                        string pngFile = string.Empty;
                        // A negative Time marks maximum data, whose image is named with _max_
                        // instead of a time; for folder BP1 this gives BP1_max_depth.png rather
                        // than BP1_depth_30.png.
                        if (bpmd.Time < 0)
                        {
                            pngFile = Path.Combine(kmlFolderPath, string.Format("{0}_max_{1}.png", breakpointFolderName, layerNames[t]));
                        }
                        else
                        {
                            pngFile = Path.Combine(kmlFolderPath, string.Format("{0}_{1}_{2}.png", breakpointFolderName, layerNames[t], bpmd.Time));
                        }
                        // Mesh2PNG creates the _KML folder if needed before it saves.
                        if (0 != Mesh2PNG(bpmd, cr[t], pngFile, layerNames[t], north, south, east, west, width, height, ratio))
                        {
                            return -1;
                        }
                        // 最大浸水深でないのでkmlデータに登録
                        if (0 <= bpmd.Time)
                        {
                            // Time steps are collected here and written together after the loop,
                            // each with the shared bounds.
                            oneKmlTimeSerises.Add(new KMLWriter.kmldata());
                            oneKmlTimeSerises.Last().pngfilename = pngFile;
                            oneKmlTimeSerises.Last().north = north;
                            oneKmlTimeSerises.Last().south = south;
                            oneKmlTimeSerises.Last().east = east;
                            oneKmlTimeSerises.Last().west = west;
                            oneKmlTimeSerises.Last().time = bpmd.Time;
                        }
                        // 最大浸水深の場合は個別にkmlを作る
                        else
                        {
                            // Maximum data is written at once as a single-image KML with the same
                            // bounds.
                            KMLWriter.KmlfileWriter(Path.Combine(kmlFolderPath, string.Format("{0}_max_{1}.kml", breakpointFolderName, layerNames[t])), pngFile,
                                north, south, east, west);
                        }
                    }
                }
                // The time-series KML for the layer is written after all steps, even if no time
                // step was collected.
                KMLWriter.KmlfileWriter(Path.Combine(kmlFolderPath, string.Format("{0}_{1}.kml", breakpointFolderName, layerNames[t])), oneKmlTimeSerises);
            }
            // Only this reader's errors are exposed; ConvertKML appends them to its own list.
            getMeshReadError = mr.getError;

            return 0;
        }

        /// <summary>
        /// 最大ファイルで使われているインデックス情報MAXALL_***.jsonからPNG,KMLファイルを生成する
        /// </summary>
        /// <param name="maxAllFolderPath"></param>
        /// <param name="speedcolorfilename"></param>
        /// <param name="depthcontourcolorfilename"></param>
        /// <param name="imagesize"></param>
        /// <returns></returns>
        public int ConvertKMLMaxAll(string maxAllFolderPath, string speedcolorfilename, string depthcontourcolorfilename, int imagesize)
        {
            MeshReader mr = new MeshReader();
            // カラーファイル読み込み
            ColorReader cr1 = new ColorReader();
            cr1.readColor(speedcolorfilename);
            getSpeedColorReadError = cr1.getError;
            ColorReader cr2 = new ColorReader();
            cr2.readColor(depthcontourcolorfilename);
            getDepthColorReadError = cr2.getError;

            // MAXALLファイルは"jsonの出力名 / MAXALL_CSV / ***.csv"から読み込む
            string[] maxAllFiles = { "MAXALL" };
            // 読み込み対象のレイヤ名
            string[] layerNames = { "depth", "speed" };
            // レイヤ名と色テーブルの対応
            ColorReader[] cr = { cr2, cr1 };
            // Maxallファイル分ループ
            foreach (string maxAll in maxAllFiles)
            {
                // Only MAXALL is listed, so the loops turn one CSV into one depth image and one
                // speed image.
                for (int t = 0; t < layerNames.Length; t++)
                {
                    // "breakpointFolderのパス / MAXALL_CSV /***.csv"
                    // MAXALL系のファイル名はjsonファイルの出力名を使用
                    string csvFilePath = Path.Combine(maxAllFolderPath, "MAXALL_CSV", maxAll + ".CSV");
                    MeshReader.BreakPointTimeData bptd = new MeshReader.BreakPointTimeData();
                    // An empty descriptor is passed, whereas the breakpoint path passes the
                    // folder's time-series entry.
                    MeshReader.BreakPointMeshData bpmd = mr.ReadBreakPointTimeData(csvFilePath, bptd);
                    if (bpmd != null)
                    {
                        // 画像座標用情報
                        double ratio = 0;
                        double north = 0, south = 0, east = 0, west = 0;
                        int width = 0, height = 0;

                        // The single-file overload reads the same CSV again, so the box fits just
                        // this file.
                        if (0 != getBitmpInfo(maxAllFolderPath, mr, csvFilePath, imagesize, out ratio, out north, out south, out east, out west, out width, out height))
                        {
                            return -1;
                        }
                        string kmlFolderPath = Path.Combine(maxAllFolderPath, "MAXALL_KML");
                        // PNGファイル名は"$(csvファイル名:拡張子csvを除く) + _ + (layerNames[t]) + .png"で出力する。
                        // 拡張子csvを除くのはMAXALL_TIME.csvとMAXALLがかぶるため
                        string pngFile = Path.Combine(kmlFolderPath, string.Format("{0}_{1}.png", maxAll, layerNames[t]));

                        if (0 != Mesh2PNG(bpmd, cr[t], pngFile, layerNames[t], north, south, east, west, width, height, ratio))
                        {
                            return -1;
                        }
                        // One KML per layer, pointing at the image with the same bounds used to
                        // draw it.
                        KMLWriter.KmlfileWriter(Path.Combine(kmlFolderPath, string.Format("{0}_{1}.kml", maxAll, layerNames[t])), pngFile, north, south, east, west);
                    }
                }
            }

            getMeshReadError = mr.getError;

            return 0;
        }

        /// <summary>
        /// 指定メッシュデータからpngメッシュ画像を出力
        /// </summary>
        /// <param name="bpmd"></param>
        /// <param name="colorReader"></param>
        /// <param name="outFile"></param>
        /// <param name="attr"></param>
        /// <param name="north"></param>
        /// <param name="south"></param>
        /// <param name="east"></param>
        /// <param name="west"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        private int Mesh2PNG(MeshReader.BreakPointMeshData bpmd, ColorReader colorReader, string outFile, string attr, double north, double south, double east, double west, int width, int height, double ratio)
        {
            int returnVal = 0;
            try
            {
                string outfolder = Path.GetDirectoryName(outFile);
                try
                {
                    // A failure to create the folder returns -1 with its message in getWriteError;
                    // other failures below propagate as exceptions.
                    DirectoryInfo di = Directory.CreateDirectory(outfolder);
                }
                catch (System.Exception e)
                {
                    getWriteError = e.Message;
                    return -1;
                }
                // width and height come from getBitmpInfo, so the bitmap spans the computed box at
                // the computed scale.
                Bitmap bp = new Bitmap(width, height);
                Graphics g = Graphics.FromImage(bp);
                // CSVからMeshを作りPNGを出力する
                foreach (MeshReader.MeshData md in bpmd.MeshDataList)
                {
                    int a = 255;
                    int r = 0;
                    int gr = 0;
                    int b = 0;
                    RGBAColor retv = null;
                    // attr chooses which value is coloured; any other name ends the method with
                    // -1.
                    if (attr == "depth")
                    {
                        retv = colorReader.getColor(md.Depth);
                    }
                    else if (attr == "speed")
                    {
                        retv = colorReader.getColor(md.Speed);
                    }
                    else
                    {
                        return -1;
                    }
                    // The table's alpha is used as given, so a class with alpha 0 leaves its cells
                    // as the bitmap's initial transparent pixels.
                    a = retv.Alpha;
                    r = retv.Red;
                    gr = retv.Green;
                    b = retv.Blue;
                    SolidBrush sb = new SolidBrush(Color.FromArgb(a, r, gr, b));
                    int ip = 0;
                    Point[] ppt = new Point[md.Polygon.Points.Count];
                    foreach (dPoint rpt in md.Polygon.Points)
                    {
                        // X is offset from west and scaled. Y is flipped because image rows grow
                        // downward while north is larger: with south 35.0, ratio 10000 and height
                        // 1000, Y 35.05 maps to row 1000 - 500 = 500.
                        int x = (int)((rpt.X - west) * ratio);
                        int y = height - (int)((rpt.Y - south) * ratio);
                        ppt[ip] = new Point(x, y);
                        ip++;
                    }
                    // All points of the polygon are filled, whereas the DXF output draws a solid
                    // from two corners.
                    g.FillPolygon(sb, ppt);
                    sb.Dispose();
                }
                // png追い出し
                try
                {
                    bp.Save(outFile, System.Drawing.Imaging.ImageFormat.Png);
                }
                catch (Exception)
                {
                    throw;
                }
                // Graphics and bitmap are released only after the save has finished.
                g.Dispose();
                bp.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
            return returnVal;
        }

        // 座標を使ってビットマップのサイズを決める
        private int getBitmpInfo(string bpFolderPath, MeshReader mr, string bpName, MeshReader.BreakPointData bpd, int imagesize,
                                 out double ratio, out double north, out double south, out double east, out double west, out int width, out int height)
        {
            // Out parameters must be assigned on every path, including the early returns.
            ratio = 0;
            north = 0;
            south = 0;
            east = 0;
            west = 0;
            width = 0;
            height = 0;
            try
            {
                // The bounds start at opposite extremes, so the first corner read replaces each of
                // them.
                north = double.MinValue;
                south = double.MaxValue;
                east = double.MinValue;
                west = double.MaxValue;
                // Each time step's CSV is read once more here just to measure it.
                foreach (MeshReader.BreakPointTimeData bpdtime in bpd.TimeSeries)
                {
                    // $(ブレークポイントフォルダ / $(JSONブレークポイント名)_CSV) / $(JSON内のCSVファイル名）
                    string csvFilePath = Path.Combine(bpFolderPath, bpName + "_CSV", bpdtime.CSVFileName);
                    MeshReader.BreakPointMeshData bpmd = mr.ReadBreakPointTimeData(csvFilePath, bpdtime);
                    if (bpmd != null)
                    {
                        // Only the first four points are checked, so each polygon needs at least
                        // four points, or the indexing throws.
                        foreach (MeshReader.MeshData md in bpmd.MeshDataList)
                        {
                            // 四方
                            north = Math.Max(north, md.Polygon.Points[0].Y);
                            north = Math.Max(north, md.Polygon.Points[1].Y);
                            north = Math.Max(north, md.Polygon.Points[2].Y);
                            north = Math.Max(north, md.Polygon.Points[3].Y);
                            south = Math.Min(south, md.Polygon.Points[0].Y);
                            south = Math.Min(south, md.Polygon.Points[1].Y);
                            south = Math.Min(south, md.Polygon.Points[2].Y);
                            south = Math.Min(south, md.Polygon.Points[3].Y);
                            east = Math.Max(east, md.Polygon.Points[0].X);
                            east = Math.Max(east, md.Polygon.Points[1].X);
                            east = Math.Max(east, md.Polygon.Points[2].X);
                            east = Math.Max(east, md.Polygon.Points[3].X);
                            west = Math.Min(west, md.Polygon.Points[0].X);
                            west = Math.Min(west, md.Polygon.Points[1].X);
                            west = Math.Min(west, md.Polygon.Points[2].X);
                            west = Math.Min(west, md.Polygon.Points[3].X);
                        }
                    }
                }
                // The ratio scales the box to the requested image size; a result of 0 is treated
                // as failure and stops the caller.
                ratio = Common.getBitmapRatio(north, south, east, west, imagesize);
                // 縮尺が求まらない場合は処理終了
                if (ratio == 0)
                {
                    return -1;
                }
                // 完全なメッシュ情報であれば、縦横比のままでサイズを変える
                width = (int)((east - west) * ratio);
                // Both sides use the same ratio, which keeps the aspect ratio: a box 0.02 wide and
                // 0.01 tall at ratio 50000 gives 1000 by 500 pixels, truncated to whole pixels.
                height = (int)((north - south) * ratio);
            }
            catch (Exception)
            {
                throw;
            }
            return 0;
        }

        // 単一CSVファイルを使ってビットマップのサイズを決める
        private int getBitmpInfo(string meshdir, MeshReader mr, string csvfile, int imagesize,
                                 out double ratio, out double north, out double south, out double east, out double west, out int width, out int height)
        {
            // Same result as the overload above, but measured from one CSV file instead of a time
            // series.
            ratio = 0;
            north = 0;
            south = 0;
            east = 0;
            west = 0;
            width = 0;
            height = 0;
            try
            {
                north = double.MinValue;
                south = double.MaxValue;
                east = double.MinValue;
                west = double.MaxValue;
                MeshReader.BreakPointTimeData bpdtime = new MeshReader.BreakPointTimeData();
                // The file is read only to measure it; a read failure returns -1 and the caller
                // stops.
                MeshReader.BreakPointMeshData bpmd = mr.ReadBreakPointTimeData(csvfile, bpdtime);
                if (bpmd == null)
                {
                    return -1;
                }
                // Again only the first four points of each polygon are used, so each polygon needs
                // at least four.
                foreach (MeshReader.MeshData md in bpmd.MeshDataList)
                {
                    // 四方
                    north = Math.Max(north, md.Polygon.Points[0].Y);
                    north = Math.Max(north, md.Polygon.Points[1].Y);
                    north = Math.Max(north, md.Polygon.Points[2].Y);
                    north = Math.Max(north, md.Polygon.Points[3].Y);
                    south = Math.Min(south, md.Polygon.Points[0].Y);
                    south = Math.Min(south, md.Polygon.Points[1].Y);
                    south = Math.Min(south, md.Polygon.Points[2].Y);
                    south = Math.Min(south, md.Polygon.Points[3].Y);
                    east = Math.Max(east, md.Polygon.Points[0].X);
                    east = Math.Max(east, md.Polygon.Points[1].X);
                    east = Math.Max(east, md.Polygon.Points[2].X);
                    east = Math.Max(east, md.Polygon.Points[3].X);
                    west = Math.Min(west, md.Polygon.Points[0].X);
                    west = Math.Min(west, md.Polygon.Points[1].X);
                    west = Math.Min(west, md.Polygon.Points[2].X);
                    west = Math.Min(west, md.Polygon.Points[3].X);
                }
                // A ratio of 0 means no scale could be found and is returned as -1.
                ratio = Common.getBitmapRatio(north, south, east, west, imagesize);
                // 縮尺が求まらない場合は処理終了
                if (ratio == 0)
                {
                    return -1;
                }
                // 完全なメッシュ情報であれば、縦横比のままでサイズを変える
                width = (int)((east - west) * ratio);
                // Width and height share one ratio, so the image keeps the box's proportions.
                height = (int)((north - south) * ratio);
            }
            catch (Exception e)
            {
                throw e;
            }
            return 0;
        }
    }
}
