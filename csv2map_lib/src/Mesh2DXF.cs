/*
 * Turns mesh CSV data into DXF files, one file per time step. The three-argument ConvertDXF reads
 * the metadata and calls the five-argument ConvertDXF for each listed folder, then for MAXALL.
 * That overload passes each time step to writeDXF. writeDXF writes the header and fills every mesh
 * cell twice as solids, once coloured by speed and once by depth. It then frames the bounding box
 * that meshDXFWirte returns and places the depth and speed legends from the frame's maximum-Y,
 * maximum-X corner. The public layer names, colours, margins and legend sizes are read while
 * writing, so they must be set before a conversion starts.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace csv2map_lib
{
    // メッシュをDXFに変換
    public class Mesh2DXF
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

        // 流速コンター
        public string SpeedLayerName = "ryusoku_Map";
        // 浸水深コンター
        public string DepthLayerName = "sinsui_Map";
        // 外枠
        public string OutlineLayerName = "outline";
        /// <summary>
        /// Red, green and blue components, in that order, which outlineDXFWrite copies into the
        /// frame colour.
        /// </summary>
        public int[] OutlineColor = { 255, 255, 255 };
        /// <summary>
        /// Index 0 is added to the maximum Y, 1 to the maximum X, 2 is taken from the minimum Y and
        /// 3 from the minimum X. Indexes 0 and 1 also give the legend origin, so the legend starts
        /// at the frame's corner.
        /// </summary>
        public double[] OutlineMargin = { 0.005, 0.005, 0.005, 0.005};
        // 流速凡例
        public string SpeedLegendLayerName = "hanrei_ryusoku";
        // 浸水深凡例
        public string DepthLegendLayerName = "hanrei_sinsui";

        /// <summary>
        /// Used both as the text height and as the side of each legend colour square, in the same
        /// units as the mesh coordinates, since it is added to them directly.
        /// </summary>
        public double LegendTextSize = 0.00063;
        public int[] LegendTextColor = { 255, 255, 255 };
        /// <summary>
        /// Moves the legend caption right of the frame corner and indents the entries by the same
        /// amount again; twice this value separates the depth block from the speed block
        /// vertically.
        /// </summary>
        public double LegendMargin = 0.00063;
        /// <summary>
        /// Gap between legend rows, and between a colour square and its label.
        /// </summary>
        public double LegendTextMargin = 0.0001;
        public string SpeedLegendCaption = "流速＿凡例";
        public string DepthLegendCaption = "浸水深＿凡例";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Mesh2DXF()
        {
            // Only the output list is created here, so writeDXF can add to it; the error
            // properties stay null until a ConvertDXF call assigns them.
            getOutputFileList = new List<string>();
        }

        /// <summary>
        /// 単一フォルダをDXFに変換
        /// </summary>
        /// <param name="breakPointPath">抽出基準のフォルダ</param>
        /// <param name="speedcolorfilename">流速カラーCSVファイル名</param>
        /// <param name="depthcontourcolorfilename">浸水深カラーCSVファイル名</param>
        /// <returns>0:正常終了、0以外：異常終了</returns>
        public int ConvertDXF(string breakPointPath, string dirName, string dirDescription, string speedcolorfilename, string depthcontourcolorfilename)
        {
            // A trailing separator is added because later paths are built from
            // it, such as dirName + "_CSV". An empty path would throw here, since
            // Substring(-1) is out of range.
            if (breakPointPath.Substring(breakPointPath.Length - 1) != Path.DirectorySeparatorChar.ToString())
            {
                breakPointPath += Path.DirectorySeparatorChar;
            }
            // カラーファイル読み込み
            ColorReader cr1 = new ColorReader();
            // Both colour tables are read once per call and shared by every time step; read errors
            // go into the properties and do not stop the conversion.
            cr1.readColor(speedcolorfilename);
            getSpeedColorReadError = cr1.getError;
            ColorReader cr2 = new ColorReader();
            cr2.readColor(depthcontourcolorfilename);
            getDepthColorReadError = cr2.getError;

            // This reader collects its errors across all reads of the call; they are copied out
            // once at the end.
            MeshReader mr = new MeshReader();
            // MAXALLフォルダを実行
            if (dirName == "MAXALL")
            {
                // MAXALL_TIME is listed, but the check below skips it, so only MAXALL.CSV is
                // converted.
                string[] maxall = { "MAXALL", "MAXALL_TIME" };
                for (int i = 0; i < maxall.Length; i++)
                { 
                    // 「MAXALL_TIME.csv」は処理をスキップする
                    if (maxall[i].IndexOf("MAXALL_TIME") >= 0)
                    {
                        continue;
                    }
                    // breakpointの最大浸水
                    string csvpath = Path.Combine(breakPointPath, dirName + "_CSV", maxall[i] + ".CSV");
                    MeshReader.BreakPointTimeData breakPointdata = new MeshReader.BreakPointTimeData();
                    // A non-null result means the file loaded; writeDXF then reads the same path
                    // again with this descriptor.
                    if (null != mr.ReadBreakPointTimeData(csvpath, breakPointdata))
                    {
                        // CSVFileName sets both the path that writeDXF reads and the output name,
                        // here MAXALL.dxf. Time is set to -1 for this maximum data.
                        breakPointdata.CSVFileName = string.Format("{0}.CSV", maxall[i]);
                        breakPointdata.DataName = "";
                        breakPointdata.LayerName = "";
                        breakPointdata.Time = -1;
                        writeDXF(mr, breakPointdata, dirName, breakPointPath, cr1, cr2);
                    }
                }
            }
            // 通常フォルダを実行
            else
            {
                // Other folders list their time steps in the breakpoint data, and each step
                // becomes its own DXF file.
                MeshReader.BreakPointData bpd = mr.ReadBreakPointData(breakPointPath);
                foreach (MeshReader.BreakPointTimeData bpdCS in bpd.TimeSeries)
                {
                    writeDXF(mr, bpdCS, dirName, breakPointPath, cr1, cr2);
                }
            }
            // Only this call's reader errors are exposed; the three-argument overload appends them
            // per folder.
            getMeshReadError = mr.getError;
            // Every path that gets this far returns 0; failures show up as exceptions or as
            // entries in the error lists.
            return 0;
        }

        /// <summary>
        /// メッシュCSVファイルをDXFに変換
        /// </summary>
        /// <param name="meshdir">抽出基準のフォルダ、フォルダ構成はMetaDataによる</param>
        /// <param name="speedcolorfilename">流速カラーCSVファイル名</param>
        /// <param name="depthcontourcolorfilename">浸水深カラーCSVファイル名</param>
        /// <returns>0:正常終了、0以外：異常終了</returns>
        public int ConvertDXF(string meshdir, string speedcolorfilename, string depthcontourcolorfilename)
        {
            // The same trailing-separator rule applies here, because folder names are appended
            // directly to meshdir.
            if (meshdir.Substring(meshdir.Length - 1) != Path.DirectorySeparatorChar.ToString())
            {
                meshdir += Path.DirectorySeparatorChar;
            }
            MeshReader mr = new MeshReader();
            MeshReader.MetaData md = new MeshReader.MetaData();
            // The metadata gives the folders to convert, each with a name and a description.
            md = mr.ReadMetaData(meshdir);
            // フォルダ毎に出力
            List<string> files = new List<string>();
            foreach (MeshReader.FolderDescription fd in md.Folders)
            {
                // meshdir already ends in a separator, so plain concatenation gives the folder
                // path; the called overload adds its own trailing separator.
                if (-1 == ConvertDXF(meshdir + fd.DirName, fd.DirName, fd.Description, speedcolorfilename, depthcontourcolorfilename))
                {
                    return -1;
                }
                // The property holds only the last folder's errors, so they are appended to this
                // reader's list after each folder to keep them all.
                mr.getError.AddRange(getMeshReadError);
            }
            // 最大浸水深ファイル出力
            if (-1 == ConvertDXF(Path.Combine(meshdir, "MAXALL"), "MAXALL", "", speedcolorfilename, depthcontourcolorfilename))
            {
                return -1;
            }
            // The metadata, folder and MAXALL read errors are all kept.
            mr.getError.AddRange(getMeshReadError);
            getMeshReadError = mr.getError;
            return 0;
        }

        /// <summary>
        /// DXFファイル書き込み
        /// </summary>
        /// <param name="mr">メッシュリーダ</param>
        /// <param name="bptd">時系列データ</param>
        /// <param name="dirName">ファルダ名</param>
        /// <param name="breakPointPath">一時ファイル保存用フォルダ</param>
        /// <param name="speedColorReader">流速変換データコラクション</param>
        /// <param name="depthColorReader">水深変換データコラクション</param>
        private void writeDXF(MeshReader mr, MeshReader.BreakPointTimeData bptd, string dirName, string breakPointPath, ColorReader speedColorReader, ColorReader depthColorReader)
        {
            // ブレークポイント時系列ファイルの1ステップを読み込む
            MeshReader.BreakPointMeshData bpmd = mr.ReadBreakPointTimeData(
                                                    Path.Combine(breakPointPath, dirName + "_CSV", bptd.CSVFileName),  // csvファイル名
                                                    bptd                                                    // 時系列情報
                                                );
            // A file that fails to read is skipped, and no output file or directory is created for
            // it.
            if (bpmd == null)
            {
                return;
            }

            // 出力ファイル名を決める
            string wFileName = Path.Combine(breakPointPath, dirName + "_DXF");
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(wFileName);
            // The last three characters are replaced by dxf, so MAXALL.CSV becomes MAXALL.dxf;
            // this relies on a three-letter extension.
            wFileName = Path.Combine(wFileName, bptd.CSVFileName.Substring(0, bptd.CSVFileName.Length - 3) + "dxf");
            // Opened with append false, so an existing file is overwritten. Shift_JIS is used
            // because the legend text is Japanese.
            StreamWriter sw = new StreamWriter(wFileName,
                false,
                System.Text.Encoding.GetEncoding("Shift_JIS"));
            // ヘッダを書き込む
            string hed = data.dxfHed;
            // Both header timestamps get the current time as a Julian date, substituted for the
            // placeholders in the template.
            double julian = DXFfileWriter.DateTime2Julian(DateTime.Now);

            hed = hed.Replace("{TDCREATE}", julian.ToString());
            hed = hed.Replace("{TDUPDATE}", julian.ToString());
            sw.Write(hed);
            // 流速コンター
            List<PolyGon> plList = new List<PolyGon>();
            // Speed is stored as one-decimal text, so meshDXFWirte colours the rounded value; for
            // example 0.96 becomes "1.0" and takes 1.0's colour.
            foreach (MeshReader.MeshData md in bpmd.MeshDataList)
            {
                PolyGon pl = new PolyGon();
                pl.Points = md.Polygon.Points;
                pl.Attr = md.Speed.ToString("f1");
                plList.Add(pl);
            }
            // The speed pass's bounding box is not kept. The depth pass below covers the same
            // polygons, so it yields the same box.
            meshDXFWirte(sw, plList, SpeedLayerName, speedColorReader);

            // 浸水深コンター
            plList = new List<PolyGon>();
            foreach (MeshReader.MeshData md in bpmd.MeshDataList)
            {
                PolyGon pl = new PolyGon();
                pl.Points = md.Polygon.Points;
                pl.Attr = md.Depth.ToString("f1");
                plList.Add(pl);
            }
            maxBox bibox = meshDXFWirte(sw, plList, DepthLayerName, depthColorReader);

            // アウトライン
            outlineDXFWrite(sw, bibox.minY, bibox.minX, bibox.maxY, bibox.maxX);
            // 凡例
            hanreiDXFWirte(sw, depthColorReader, speedColorReader, bibox.maxY + OutlineMargin[0], bibox.maxX + OutlineMargin[1]);
            // ファイル終端
            sw.Write(data.dxfFut);
            sw.Close();
            // A file is listed as output only after it has been fully written and closed.
            getOutputFileList.Add(wFileName);
        }

        /// <summary>
        /// Bounding-box accumulator. The maximums start at 0, so they only move for positive
        /// coordinates. With no polygons the box stays at 0 and MaxValue.
        /// </summary>
        private class maxBox
        {
            public double maxX = 0;
            public double maxY = 0;
            public double minX = Double.MaxValue;
            public double minY = Double.MaxValue;
        }

        /// <summary>
        /// メッシュ情報をDXFへ書き込み
        /// </summary>
        /// <param name="sw">出力ファイルポインタ</param>
        /// <param name="plList">メッシュ配列</param>
        /// <param name="layerName">レイヤー名</param>
        /// <param name="colorReader">色変換テーブル</param>
        /// <returns></returns>
        private maxBox meshDXFWirte(StreamWriter sw, List<PolyGon> plList, string layerName, ColorReader colorReader)
        {
            maxBox bibox = new maxBox();
            DXFfileWriter dfw = new DXFfileWriter();
            foreach (PolyGon pl in plList)
            {
                // Attr is parsed back from the one-decimal text. The same current culture formats
                // and parses it, so the round trip matches.
                RGBAColor ci = colorReader.getColor(double.Parse(pl.Attr));
                // Each cell is drawn as one solid from its first point to its third, as opposite
                // corners of a rectangle. Every point still updates the bounding box.
                dfw.solidWrite(sw, layerName, ci, pl.Points[0].Y, pl.Points[0].X, 
                                pl.Points[2].Y, pl.Points[2].X);
                for (int i = 0; i < pl.Points.Count; i++)
                {
                    if (bibox.maxX < pl.Points[i].X)
                    {
                        bibox.maxX = pl.Points[i].X;
                    }
                    if (bibox.maxY < pl.Points[i].Y)
                    {
                        bibox.maxY = pl.Points[i].Y;
                    }
                    if (pl.Points[i].X < bibox.minX)
                    {
                        bibox.minX = pl.Points[i].X;
                    }
                    if (pl.Points[i].Y < bibox.minY)
                    {
                        bibox.minY = pl.Points[i].Y;
                    }
                }
            }
            return bibox;
        }

        /// <summary>
        /// アウトライン枠の書き込み
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="lat1"></param>
        /// <param name="long1"></param>
        /// <param name="lat2"></param>
        /// <param name="long2"></param>
        /// <returns></returns>
        private int outlineDXFWrite(StreamWriter sw, double lat1, double long1, double lat2, double long2)
        {
            // The box is widened on all four sides. For example, with X from 139.70 to 139.80 and
            // margins of 0.005, the frame runs from 139.695 to 139.805.
            lat1 -= OutlineMargin[2];
            long1 -= OutlineMargin[3];
            lat2 += OutlineMargin[0];
            long2 += OutlineMargin[1];

            DXFfileWriter dfw = new DXFfileWriter();
            RGBAColor ci = new RGBAColor();
            ci.Red = OutlineColor[0];
            ci.Green = OutlineColor[1];
            ci.Blue = OutlineColor[2];
            // Four lines trace the frame: the top edge from minimum to maximum X, down the
            // maximum-X edge, back along the bottom, and up the minimum-X edge.
            dfw.lineWrite(sw, OutlineLayerName, ci,
                lat2, long1, lat2, long2);
            dfw.lineWrite(sw, OutlineLayerName, ci,
                lat2, long2, lat1, long2);
            dfw.lineWrite(sw, OutlineLayerName, ci,
                lat1, long2, lat1, long1);
            dfw.lineWrite(sw, OutlineLayerName, ci,
                lat1, long1, lat2, long1);
            return 0;
        }

        /// <summary>
        /// 凡例を書き込む
        /// </summary>
        /// <param name="sw">出力ファイルポインタ</param>
        /// <param name="depthColorReader">浸水深カラーリスト</param>
        /// <param name="speedColorReader">流速カラーリスト</param>
        /// <param name="lat1"></param>
        /// <param name="long1"></param>
        /// <returns></returns>
        private int hanreiDXFWirte(StreamWriter sw,ColorReader depthColorReader, ColorReader speedColorReader, double lat1, double long1)
        {
            DXFfileWriter dfw = new DXFfileWriter();
            RGBAColor ci2 = new RGBAColor();
            ci2.Red = LegendTextColor[0];
            ci2.Green = LegendTextColor[1];
            ci2.Blue = LegendTextColor[2];

            // The caption is placed LegendMargin to the right of the given corner, at the corner's
            // Y.
            long1 += LegendMargin;
            List<ColorReader.ColorBox> depthclList = depthColorReader.getColorList();
            dfw.textWrite(sw, DepthLegendLayerName, ci2,
                DepthLegendCaption,
                LegendTextSize, lat1, long1);
            long1 += LegendMargin;
            // The loop starts at index 1, so entry 0 of the colour list gets no legend row.
            for (int i = 1; i < depthclList.Count; i++)
            {
                // Each row steps down before drawing, so the first row sits just below the
                // caption; with the defaults each step is 0.00063 + 0.0001 = 0.00073.
                lat1 -= LegendTextSize + LegendTextMargin;
                RGBAColor ci = depthclList[i];

                // The colour square has side LegendTextSize; its label starts one text size plus
                // LegendTextMargin to the right.
                dfw.solidWrite(sw, DepthLegendLayerName, ci,
                    lat1, long1, lat1 + LegendTextSize, long1 + LegendTextSize);
                string s;
                // A ToRange of Double.MaxValue marks the open-ended top class, so the label shows
                // only the lower bound.
                if (depthclList[i].ToRange == Double.MaxValue)
                {
                    s = depthclList[i].FromRange.ToString("f1") + "ｍ～";
                }
                else
                {
                    s = depthclList[i].FromRange.ToString("f1") + "～" + depthclList[i].ToRange.ToString("f1") + "ｍ";
                }
                s = DXFfileWriter.han2zen(s);
                // Labels use the class's own colour; only the caption uses LegendTextColor.
                dfw.textWrite(sw, DepthLegendLayerName, ci,
                    s, LegendTextSize, lat1, long1 + LegendTextSize + LegendTextMargin);
            }

            // Two margins of vertical space separate the blocks. X is moved back one margin, so
            // the speed caption lines up with the depth caption.
            lat1 -= (LegendMargin * 2);
            long1 -= LegendMargin;
            List<ColorReader.ColorBox> speedlclList = speedColorReader.getColorList();
            dfw.textWrite(sw, SpeedLegendLayerName, ci2,
                SpeedLegendCaption,
                LegendTextSize, lat1, long1);
            long1 += LegendMargin;
            // The same layout as the depth block, with entry 0 again skipped and speed units in
            // the label.
            for (int i = 1; i < speedlclList.Count; i++)
            {
                lat1 -= LegendTextSize + LegendTextMargin;
                RGBAColor ci = speedlclList[i];

                dfw.solidWrite(sw, SpeedLegendLayerName, ci,
                    lat1, long1, lat1 + LegendTextSize, long1 + LegendTextSize);
                string s;
                if (speedlclList[i].ToRange == Double.MaxValue)
                {
                    s = speedlclList[i].FromRange.ToString("f1") + "（ｍ／ｓ）～";
                }
                else
                {
                    s = speedlclList[i].FromRange.ToString("f1") + "～" + speedlclList[i].ToRange.ToString("f1") + "（ｍ／ｓ）";
                }
                s = DXFfileWriter.han2zen(s);
                dfw.textWrite(sw, SpeedLegendLayerName, ci,
                    s, LegendTextSize, lat1, long1 + LegendTextSize + LegendTextMargin);
            }
            return 0;
        }
    }
}
