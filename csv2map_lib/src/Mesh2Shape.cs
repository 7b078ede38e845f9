/*
 * Converts mesh CSV data into polygon shapefile sets (.shp, .shx, .dbf), one set per CSV, with
 * mesh code, elevation, depth, speed and the colour ranks of depth and speed as attributes. Each
 * overload first reads the speed and depth colour-rank files, then reads meshes through MeshReader
 * and drives ShapefileWriter in one order: open, write each polygon record, write the .shp header,
 * write the .shx records and header, write the .dbf, close. The batch overload reads a folder list
 * and calls the breach-point overload once per folder. Each call overwrites the error properties,
 * while getOutputFileList keeps growing across calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace csv2map_lib {
  /// <summary>
  /// MeshCSVをShapeFile形式に変換するクラス
  /// </summary>
  public class Mesh2Shape {
    // 実行結果取得
    public List<CsvReadError> getMeshReadError { get; private set; }
    /// <summary>
    /// Set from the ColorReader after each colour file is read. A colour read error is only
    /// recorded here and does not stop the conversion.
    /// </summary>
    public List<CsvReadError> getSpeedColorReadError { get; private set; }
    public List<CsvReadError> getDepthColorReadError { get; private set; }
    /// <summary>
    /// Set only when a writer step returns -1. A successful call does not clear it, so an old
    /// message can remain.
    /// </summary>
    public string getWriteError;

    /// <summary>
    /// Each successful shapefile set adds three paths here. Nothing in this class clears the list,
    /// so a caller reusing the instance must reset it.
    /// </summary>
    public List<string> getOutputFileList { get; set; }

    public Mesh2Shape() {
      this.getOutputFileList = new List<string>();
    }

    /// <summary>
    /// 破堤点データ用変換メソッドです
    /// </summary>
    /// <param name="breakPointPath">破堤点データディレクトリ パス</param>
    /// <param name="dirName">破堤点データディレクトリ名</param>
    /// <param name="dirDescription">破堤点説明ファイル名</param>
    /// <param name="speedcolorfilename">流速ランク設定色ファイル名</param>
    /// <param name="depthcontourcolorfilename">浸水ランク設定色ファイル名</param>
    /// <returns></returns>
    public int ConvertShape(string breakPointPath, string dirName, string dirDescription, string speedcolorfilename, string depthcontourcolorfilename) {
      // Appends a trailing separator so the "_CSV" and "_SHAPE" subfolder paths below join
      // correctly. An empty path fails here, since Substring gets a negative start.
      if (breakPointPath.Substring(breakPointPath.Length - 1) != Path.DirectorySeparatorChar.ToString())
        breakPointPath += Path.DirectorySeparatorChar;

      // Both colour files are read before any mesh, because every polygon's rank attributes come
      // from getRank on these readers.
      ColorReader scolor = new ColorReader();
      scolor.readColor(speedcolorfilename);
      this.getSpeedColorReadError = scolor.getError;
      ColorReader dcolor = new ColorReader();
      dcolor.readColor(depthcontourcolorfilename);
      this.getDepthColorReadError = dcolor.getError;

      // 破堤点データを読み込む
      MeshReader reader = new MeshReader();
      // The returned TimeSeries lists one entry per time step. Each entry names a CSV file inside
      // the "<dirName>_CSV" subfolder.
      MeshReader.BreakPointData breakpoint = reader.ReadBreakPointData(breakPointPath);
      // 取得データの件数分、データ取得
      foreach (MeshReader.BreakPointTimeData timedata in breakpoint.TimeSeries) {
        MeshReader.BreakPointMeshData meshdata = reader.ReadBreakPointTimeData(Path.Combine(breakPointPath, dirName + "_CSV", timedata.CSVFileName),timedata);
        // A time step whose CSV gives null is skipped: it gets no output folder entry and no
        // files.
        if (null != meshdata) {
          string outPath = Path.Combine(breakPointPath, dirName + "_SHAPE");
          Directory.CreateDirectory(outPath);
          // Drops the last four characters, assuming a three-letter extension: "t010.csv" becomes
          // "t010". The writer then adds .shp, .shx and .dbf to this base path.
          outPath = Path.Combine(outPath, timedata.CSVFileName.Substring(0,timedata.CSVFileName.Length-4));
          ShapefileWriter shpFile = new ShapefileWriter(outPath);
          shpFile.ShapeFileOpen();
          // Shape type 5 is the polygon type in the ESRI shapefile format.
          shpFile.ShapeType = 5;
          List<ShapePolyGon> polyGons = new List<ShapePolyGon>();
          // 取得したメッシュ数分、形状情報と属性情報を取得
          foreach (MeshReader.MeshData mdata in meshdata.MeshDataList) {
            ShapePolyGon polyGon = new ShapePolyGon();
            polyGon.Points = mdata.Polygon.Points;
            polyGon.Attr = new List<string>();
            // Attribute order must match the dbf field order set up below: mesh code, elevation,
            // depth, depth rank, speed, speed rank. For example, elevation 12.3456 is written as
            // "12.35" and depth 0.5 as "0.500".
            polyGon.Attr.Add(mdata.MeshCode.ToString());
            polyGon.Attr.Add(mdata.Elevation.ToString("f2"));
            polyGon.Attr.Add(mdata.Depth.ToString("f3"));
            polyGon.Attr.Add(dcolor.getRank(mdata.Depth).ToString());
            polyGon.Attr.Add(mdata.Speed.ToString("f3"));
            polyGon.Attr.Add(scolor.getRank(mdata.Speed).ToString());
            polyGons.Add(polyGon);
            // Last() is the polygon just added. On failure the writer is closed and -1 is returned
            // at once. Sets from earlier time steps stay on disk and in the output list, and
            // getMeshReadError is not updated.
            if (-1 == shpFile.shpDataWrite(polyGons.Last())) {
              shpFile.ShapeFileClose();
              this.getWriteError = shpFile.ErrorMessage;
              return -1;
            }
          }
          // The .shp header is written only after every record, and the .shx records only after
          // the header.
          shpFile.shpHedderWrite();
          if (-1 == shpFile.shxDataWrite()) {
            shpFile.ShapeFileClose();
            this.getWriteError = shpFile.ErrorMessage;
            return -1;
          }
          shpFile.shxHedderWrite();
          // 属性情報
          dbfSetting dbfsetting = new dbfSetting();
          dbfsetting.LastUpdate = DateTime.Now;
          // Widths and decimals match the string formats above: 13 digits for the mesh code, width
          // 10 with 2 or 3 decimals for the measured values, and width 2 for each rank. All fields
          // are numeric ('N').
          dbfsetting.FieldName.Add("MESH");       dbfsetting.FieldLength.Add(13);     dbfsetting.DecimalLength.Add(0);     dbfsetting.FieldType.Add(Convert.ToByte('N'));
          dbfsetting.FieldName.Add("標高");       dbfsetting.FieldLength.Add(10);     dbfsetting.DecimalLength.Add(2);     dbfsetting.FieldType.Add(Convert.ToByte('N'));
          dbfsetting.FieldName.Add("浸水深");     dbfsetting.FieldLength.Add(10);     dbfsetting.DecimalLength.Add(3);     dbfsetting.FieldType.Add(Convert.ToByte('N'));
          dbfsetting.FieldName.Add("浸水ランク"); dbfsetting.FieldLength.Add(2);      dbfsetting.DecimalLength.Add(0);     dbfsetting.FieldType.Add(Convert.ToByte('N'));
          dbfsetting.FieldName.Add("流速");       dbfsetting.FieldLength.Add(10);     dbfsetting.DecimalLength.Add(3);     dbfsetting.FieldType.Add(Convert.ToByte('N'));
          dbfsetting.FieldName.Add("流速ランク"); dbfsetting.FieldLength.Add(2);      dbfsetting.DecimalLength.Add(0);     dbfsetting.FieldType.Add(Convert.ToByte('N'));
          if (-1 == shpFile.dbfHedWrite(dbfsetting, polyGons.ToArray())) {
            shpFile.ShapeFileClose();
            this.getWriteError = shpFile.ErrorMessage;
            return -1;
          }
          shpFile.ShapeFileClose();
          // Paths are recorded only after the whole set, dbf included, has been written.
          this.getOutputFileList.Add(outPath + ".shp");
          this.getOutputFileList.Add(outPath + ".shx");
          this.getOutputFileList.Add(outPath + ".dbf");
        }
      }
      // 読み込みエラー取得
      this.getMeshReadError = reader.getError;
      // Read errors are collected over all time steps and published once at the end.
      return 0;
    }

    /// <summary>
    /// Max時系列用メッシュCSV単体変換
    ///  出力フォルダを指定して出力するメソッド
    /// </summary>
    /// <param name="csvFilePath">変換元のCSVファイル名</param>
    /// <param name="destFolderPath">出力先フォルダ</param>
    /// <param name="speedcolorfilename">流速ランク設定色ファイル名</param>
    /// <param name="depthcontourcolorfilename">浸水ランク設定色ファイル名</param>
    /// <returns></returns>
    public int ConvertShape(string csvFilePath, string destFolderPath, string speedcolorfilename, string depthcontourcolorfilename) {
      ColorReader scolor = new ColorReader();
      scolor.readColor(speedcolorfilename);
      this.getSpeedColorReadError = scolor.getError;
      ColorReader dcolor = new ColorReader();
      dcolor.readColor(depthcontourcolorfilename);
      this.getDepthColorReadError = dcolor.getError;

      // shpファイル出力フォルダを作成
      string shpFolder = Path.Combine(destFolderPath, Path.GetFileName(destFolderPath) + "_SHAPE");
      if (!Directory.Exists(shpFolder)) {
        Directory.CreateDirectory(shpFolder);
      }

      // ファイル名はメッシュCSVのファイル名と同じにする
      string outFile = Path.GetFileNameWithoutExtension(csvFilePath);

      // 出力ファイルパス作成
      string outPath = Path.Combine(shpFolder, outFile);

      // csvファイルを読み込む
      MeshReader reader = new MeshReader();
      // All meshes of the one CSV are read at once, then written as a single shapefile set named
      // after the CSV file.
      List<MeshReader.MeshData> meshDataList = reader.ReadMaxAllData(csvFilePath);
      ShapefileWriter shpFile = new ShapefileWriter(outPath);
      shpFile.ShapeFileOpen();
      shpFile.ShapeType = 5;
      List<ShapePolyGon> polyGons = new List<ShapePolyGon>();
      // 取得したメッシュ数分、形状情報と属性情報を取得
      foreach (MeshReader.MeshData mdata in meshDataList) {
        ShapePolyGon polyGon = new ShapePolyGon();
        polyGon.Points = mdata.Polygon.Points;
        polyGon.Attr = new List<string>();
        polyGon.Attr.Add(mdata.MeshCode.ToString());
        polyGon.Attr.Add(mdata.Elevation.ToString("f2"));
        polyGon.Attr.Add(mdata.Depth.ToString("f3"));
        polyGon.Attr.Add(dcolor.getRank(mdata.Depth).ToString());
        polyGon.Attr.Add(mdata.Speed.ToString("f3"));
        polyGon.Attr.Add(scolor.getRank(mdata.Speed).ToString());
        polyGons.Add(polyGon);
        if (-1 == shpFile.shpDataWrite(polyGons.Last())) {
          shpFile.ShapeFileClose();
          this.getWriteError = shpFile.ErrorMessage;
          return -1;
        }
      }
      // Same write order and failure handling as the breach-point overload: header after records,
      // .shx after .shp, .dbf last.
      shpFile.shpHedderWrite();
      if (-1 == shpFile.shxDataWrite()) {
        shpFile.ShapeFileClose();
        this.getWriteError = shpFile.ErrorMessage;
        return -1;
      }
      shpFile.shxHedderWrite();
      // 属性情報
      dbfSetting dbfsetting = new dbfSetting();
      dbfsetting.LastUpdate = DateTime.Now;
      dbfsetting.FieldName.Add("MESH"); dbfsetting.FieldLength.Add(13); dbfsetting.DecimalLength.Add(0); dbfsetting.FieldType.Add(Convert.ToByte('N'));
      dbfsetting.FieldName.Add("標高"); dbfsetting.FieldLength.Add(10); dbfsetting.DecimalLength.Add(2); dbfsetting.FieldType.Add(Convert.ToByte('N'));
      dbfsetting.FieldName.Add("浸水深"); dbfsetting.FieldLength.Add(10); dbfsetting.DecimalLength.Add(3); dbfsetting.FieldType.Add(Convert.ToByte('N'));
      dbfsetting.FieldName.Add("浸水ランク"); dbfsetting.FieldLength.Add(2); dbfsetting.DecimalLength.Add(0); dbfsetting.FieldType.Add(Convert.ToByte('N'));
      dbfsetting.FieldName.Add("流速"); dbfsetting.FieldLength.Add(10); dbfsetting.DecimalLength.Add(3); dbfsetting.FieldType.Add(Convert.ToByte('N'));
      dbfsetting.FieldName.Add("流速ランク"); dbfsetting.FieldLength.Add(2); dbfsetting.DecimalLength.Add(0); dbfsetting.FieldType.Add(Convert.ToByte('N'));
      if (-1 == shpFile.dbfHedWrite(dbfsetting, polyGons.ToArray())) {
        shpFile.ShapeFileClose();
        this.getWriteError = shpFile.ErrorMessage;
        return -1;
      }
      shpFile.ShapeFileClose();
      this.getOutputFileList.Add(outPath + ".shp");
      this.getOutputFileList.Add(outPath + ".shx");
      this.getOutputFileList.Add(outPath + ".dbf");
      // 読み込みエラー取得
      this.getMeshReadError = reader.getError;
      return 0;
    }

    /// <summary>
    /// Max時系列用メッシュCSV一括変換
    /// </summary>
    /// <param name="meshdir">変換元のメタファイルがあるフォルダ（パス末尾は\\）</param>
    /// <param name="speedcolorfilename">流速ランク設定色ファイル名</param>
    /// <param name="depthcontourcolorfilename">浸水ランク設定色ファイル名</param>
    /// <returns></returns>
    public int ConvertShape(string meshdir, string speedcolorfilename, string depthcontourcolorfilename) {
      ColorReader scolor = new ColorReader();
      scolor.readColor(speedcolorfilename);
      this.getSpeedColorReadError = scolor.getError;
      ColorReader dcolor = new ColorReader();
      dcolor.readColor(depthcontourcolorfilename);
      this.getDepthColorReadError = dcolor.getError;

      // メタデータを読み込む
      MeshReader reader = new MeshReader();
      // meshdir is joined to each folder name by plain concatenation below, so it must end with a
      // separator.
      MeshReader.MetaData metadata = reader.ReadMetaData(meshdir);
      // 取得データの件数分、データ取得
      foreach (MeshReader.FolderDescription folder in metadata.Folders) {
        // Each folder goes through the breach-point overload. That overload re-reads both colour
        // files and overwrites the error properties, so each folder's read errors are gathered
        // here. The first failure stops the whole batch.
        if (-1 == this.ConvertShape( meshdir + folder.DirName, folder.DirName, folder.Description, speedcolorfilename, depthcontourcolorfilename)) {
          return -1;
        }
        reader.getError.AddRange(this.getMeshReadError);
      }
      // The combined list is this method's reader errors plus each folder's errors appended in the
      // loop. It replaces the value the last inner call left.
      this.getMeshReadError = reader.getError;
      return 0;
    }
  }
}
