/*
 * Converts NetCDF inundation results into CSV mesh files. ConvertMesh runs ncdump to write a CDL
 * text copy of the NetCDF file, readCDL parses that text into a CDLData, and writeMesh writes
 * three kinds of output: a CSV for each time step that has wet cells, a CSV of maximum values, and
 * a BREAK_POINT.CSV index. readCDL works line by line: section headers switch its state, and in
 * the data section a shared index cursor fills each array in row-major order across continuation
 * lines. Values that fail to parse do not stop reading; each one is appended to getCdlReadError.
 * writeMesh sizes its loops from the dimensions and arrays that readCDL filled, so the calls must
 * run in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace csv2map_lib {
	public class NetCDF2Mesh {
		public List<string> getOutputFileList { get; set; } //  出力したCSVファイルリスト
		public string getWriteError;  //  出力したCSVのエラー

		/// <summary>
		/// Gets one entry for each value readCDL fails to parse. Entries are only ever added, so
		/// they build up across ConvertMesh calls on the same instance.
		/// </summary>
		public List<CdlReadError> getCdlReadError { get; private set; } // CDL読み込みの結果

		public NetCDF2Mesh() {
			getOutputFileList = new List<string>();
			getCdlReadError = new List<CdlReadError>();
		}

		public int ConvertMesh(string ncfilename, string meshdir, string cdldir, string layreStr) {
			// meshdir must be non-empty, because Substring(Length - 1) throws on an empty string.
			// The separator is appended so that plain string concatenation later builds paths
			// inside this directory.
			if (meshdir.Substring(meshdir.Length - 1) != System.IO.Path.DirectorySeparatorChar.ToString()) meshdir += System.IO.Path.DirectorySeparatorChar;
			if (cdldir.Substring(cdldir.Length - 1) != System.IO.Path.DirectorySeparatorChar.ToString()) cdldir += System.IO.Path.DirectorySeparatorChar;
			System.IO.Directory.CreateDirectory(cdldir);

			// ncファイル名からcdlファイル名を作成し、CDLファイルを作る
			string cdlFilename = System.IO.Path.GetFileName(ncfilename);
			// Swaps the last extension for .cdl: "a.b.nc" becomes "a.b.cdl". The name must contain
			// a dot, since LastIndexOf returning -1 makes Substring throw.
			cdlFilename = cdlFilename.Substring(0, cdlFilename.LastIndexOf('.')) + ".cdl";
			cdlFilename = cdldir + cdlFilename;

			// The command line sends ncdump's text output into cdlFilename with >, and both paths
			// are quoted so names with spaces stay intact. readCDL reads that file next.
			Common.CommandExec("ncdump \"" + ncfilename + "\" > \"" + cdlFilename + "\"");


			var cdl = new CDLData();
			// The CDLData built on the previous line is replaced by the one readCDL returns.
			cdl = readCDL(cdlFilename);

			writeMesh(meshdir, cdl, layreStr);


			// Always returns 0. Failures surface as exceptions or as entries in getCdlReadError.
			return 0;
		}
		private int writeMesh(string meshdir, CDLData cdl, string layreStr) {
			// breakpoint_id becomes both a directory name and a file-name prefix, so it is checked
			// before any path is built from it.
			if (!isFileNameComponent(cdl.globalattributes.breakpoint_id)) {
				throw new System.IO.InvalidDataException("breakpoint_id is not a valid file name: " + cdl.globalattributes.breakpoint_id);
			}
			// With meshdir "/m/" and breakpoint_id "B1", outpath is "/m/B1/B1_CSV/".
			string outpath = System.IO.Path.Combine(meshdir, cdl.globalattributes.breakpoint_id, cdl.globalattributes.breakpoint_id + "_CSV") + System.IO.Path.DirectorySeparatorChar;
			// An empty layer prefix falls back to breakpoint_id for the layer names in
			// BREAK_POINT.CSV.
			if (layreStr == "") layreStr = cdl.globalattributes.breakpoint_id;

			// directory作成
			System.IO.Directory.CreateDirectory(outpath);

			// 出力したCSVファイルリスト
			var outlist = new List<string>();
			// Kept parallel to outlist: entry i holds the time value of file i. BREAK_POINT.CSV
			// pairs them by index.
			var outtimelist = new List<int>();

			try {

				// The loop count comes from the parsed time array, not from dimensions.time.
				for (int time = 0; time < cdl.maindata.time.Count(); time++) {
					var meshdata = new List<string[]>();

					for (int lat = 0; lat < cdl.dimensions.lat; lat++) {
						for (int lon = 0; lon < cdl.dimensions.lon; lon++) {
							// Only cells where depth or speed is nonzero are written; dry cells
							// are left out entirely.
							if (cdl.maindata.speed[time, lat, lon] != 0D || cdl.maindata.depth[time, lat, lon] != 0D) {
								meshdata.Add(new string[12]);
								meshdata.Last()[0] = cdl.maindata.meshcode[lat, lon].ToString();	// メッシュコード
								meshdata.Last()[1] = cdl.maindata.glev[lat, lon].ToString();		// 標高
								meshdata.Last()[2] = cdl.maindata.depth[time, lat, lon].ToString();	// 浸水深
								meshdata.Last()[3] = cdl.maindata.speed[time, lat, lon].ToString();	// 流速

								// メッシュ頂点lonlat計算
								var lon0 = 0.0;
								var lat0 = 0.0;
								var p0 = 0;
								// mesh2lonlat fills lon0, lat0 and p0 from the mesh code string.
								// The cell's extent is Mesh3rdWidth and Mesh3rdHeight divided by
								// p0.
								Common.mesh2lonlat(meshdata.Last()[0], ref lon0, ref lat0, ref p0);
								// The corners run around the cell from (lon0, lat0). P2 adds the
								// width to the longitude, P3 adds both the width and the height,
								// and P4 adds the height to the latitude.
								meshdata.Last()[4] = lon0.ToString();
								meshdata.Last()[5] = lat0.ToString();
								meshdata.Last()[6] = (lon0 + (Common.Mesh3rdWidth / p0)).ToString();
								meshdata.Last()[7] = lat0.ToString();
								meshdata.Last()[8] = (lon0 + (Common.Mesh3rdWidth / p0)).ToString();
								meshdata.Last()[9] = (lat0 + (Common.Mesh3rdHeight / p0)).ToString();
								meshdata.Last()[10] = lon0.ToString();
								meshdata.Last()[11] = (lat0 + (Common.Mesh3rdHeight / p0)).ToString();
							}
						}
					}

					// CSVファイル作成
					if (meshdata.Count > 0) {
						// A time value of 60 with id B1 gives "B1_00060.CSV". A time step with no
						// wet cells gets no file.
						string outfile = outpath + cdl.globalattributes.breakpoint_id + "_" + cdl.maindata.time[time].ToString("00000") + ".CSV";
						System.IO.StreamWriter _aSw = new System.IO.StreamWriter(outfile, false, Encoding.GetEncoding("Shift_JIS"));
						// Each file has a title row, then the cell count, then the column header,
						// then one row per cell.
						_aSw.WriteLine("浸水メッシュ数,,,,,,,,,,,");
						_aSw.WriteLine(meshdata.Count);
						_aSw.WriteLine("メッシュコード,標高,浸水深,流速,P1経度,P1緯度,P2経度,P2緯度,P3経度,P3緯度,P4経度,P4緯度");
						foreach(var outline in meshdata) {
							_aSw.WriteLine(String.Join(",", outline));
						}
						_aSw.Close();
						// Only the bare file name is kept, because BREAK_POINT.CSV lists the files
						// relative to its own location.
						outlist.Add(System.IO.Path.GetFileName(outfile));	// フルパスから、ファイル名だけ取得
						outtimelist.Add(cdl.maindata.time[time]);
					}
				}

				// 最大値メッシュCSVファイル作成
				var meshmaxdata = new List<string[]>();
				for (int lat = 0; lat < cdl.dimensions.lat; lat++) {
					for (int lon = 0; lon < cdl.dimensions.lon; lon++) {
						// Uses the same nonzero filter as the per-time files, but applies it to
						// the lat×lon maximum arrays.
						if (cdl.maindata.speedMax[lat, lon] != 0D || cdl.maindata.depthMax[lat, lon] != 0D) {
							meshmaxdata.Add(new string[12]);
							meshmaxdata.Last()[0] = cdl.maindata.meshcode[lat, lon].ToString();	// メッシュコード
							meshmaxdata.Last()[1] = cdl.maindata.glev[lat, lon].ToString();		// 標高
							meshmaxdata.Last()[2] = cdl.maindata.depthMax[lat, lon].ToString();	// 浸水深
							meshmaxdata.Last()[3] = cdl.maindata.speedMax[lat, lon].ToString();	// 流速

							// メッシュ頂点lonlat計算
							var lon0 = 0.0;
							var lat0 = 0.0;
							var p0 = 0;
							Common.mesh2lonlat(meshmaxdata.Last()[0], ref lon0, ref lat0, ref p0);
							meshmaxdata.Last()[4] = lon0.ToString();
							meshmaxdata.Last()[5] = lat0.ToString();
							meshmaxdata.Last()[6] = (lon0 + (Common.Mesh3rdWidth / p0)).ToString();
							meshmaxdata.Last()[7] = lat0.ToString();
							meshmaxdata.Last()[8] = (lon0 + (Common.Mesh3rdWidth / p0)).ToString();
							meshmaxdata.Last()[9] = (lat0 + (Common.Mesh3rdHeight / p0)).ToString();
							meshmaxdata.Last()[10] = lon0.ToString();
							meshmaxdata.Last()[11] = (lat0 + (Common.Mesh3rdHeight / p0)).ToString();
						}
					}
				}

				// The MAX file is written only when at least one cell has a nonzero maximum.
				if (0 < meshmaxdata.Count) {
					System.IO.StreamWriter _aSw = new System.IO.StreamWriter(outpath + cdl.globalattributes.breakpoint_id + "_MAX.CSV", false, Encoding.GetEncoding("Shift_JIS"));
					_aSw.WriteLine("浸水メッシュ数,,,,,,,,,,,");
					_aSw.WriteLine(meshmaxdata.Count);
					_aSw.WriteLine("メッシュコード,標高,浸水深,流速,P1経度,P1緯度,P2経度,P2緯度,P3経度,P3緯度,P4経度,P4緯度");
					foreach (var outline in meshmaxdata) {
						_aSw.WriteLine(String.Join(",", outline));
					}
					_aSw.Close();
				}

				// BREAK_POINT.CSV
				var breakpointSw = new System.IO.StreamWriter(System.IO.Path.Combine(meshdir, cdl.globalattributes.breakpoint_id, "BREAK_POINT.CSV"), false, Encoding.GetEncoding("Shift_JIS"));
				breakpointSw.WriteLine("破堤点座標_経度,破堤点座標_緯度,シンボルマーク番号");
				breakpointSw.WriteLine(cdl.globalattributes.breakpoint_position_center_lon + "," + cdl.globalattributes.breakpoint_position_center_lat + ",4");
				breakpointSw.WriteLine("名称,レイヤー名,浸水深データファイル名");
				// The MAX row is written whether or not the MAX file was created above.
				breakpointSw.WriteLine("最大値,MAX," + cdl.globalattributes.breakpoint_id + "_MAX.CSV");
				breakpointSw.WriteLine("浸水深データ数,,");
				breakpointSw.WriteLine(outlist.Count + ",,");
				breakpointSw.WriteLine("名称,レイヤー名,浸水深データファイル名");
				for (int i = 0; i < outlist.Count; i++) {
					// With name "X", layer "L" and time 60, the row is
					// "X_00060分,L_00060m,B1_00060.CSV".
					breakpointSw.WriteLine(cdl.globalattributes.breakpoint_position_name + "_" + outtimelist[i].ToString("00000") + "分," + layreStr + "_" + outtimelist[i].ToString("00000") + "m," + outlist[i]);
				}
				breakpointSw.Close();
			} catch (Exception err) {
				// Any I/O or indexing failure propagates to ConvertMesh's caller.
				throw err;
			}
			return 0;
		}

		/// <summary>
		/// 浸水計算結果が格納されたCDLファイルを読み込みます
		/// </summary>
		/// <param name="cdlFilename">CDLファイル名</param>
		/// <returns>浸水計算結果が格納されたCDLデータ</returns>
		private CDLData readCDL(string cdlFilename) {
			// Parses the text output of ncdump. The dimensions section has to come before the data
			// section, because each data array is sized from the dimensions when its first line
			// arrives.
			var cdl = new CDLData();

			var sr = new System.IO.StreamReader(cdlFilename, Encoding.GetEncoding("Shift_JIS"));
			string _inbuf;

			// valName carries over between lines. A data line with no "=" keeps appending to the
			// variable most recently named.
			string valName = "";
			string val = "";
			int _line = 0;
			// Stays 0 until the first header is seen. Lines before that, and every line in the
			// variables section, fall into the default case and are skipped.
			int secNum = 0; // dimensions:1, variables:2, // global attributes:3, data:4
			// A shared write cursor for the data section. It is reset only when an array is first
			// allocated, which relies on each variable's values being contiguous.
			int[] cdlNum = new int[3];

			while ((_inbuf = sr.ReadLine()) != null) {

				_line++;
				_inbuf = _inbuf.Trim();
				if (_inbuf == "dimensions:") {
					secNum = 1;
					continue;
				} else if (_inbuf == "variables:") {
					secNum = 2;
					continue;
				} else if (_inbuf == "// global attributes:") {
					secNum = 3;
					continue;
				} else if (_inbuf == "data:") {
					secNum = 4;
					continue;
				} else if (-1 < _inbuf.IndexOf('{') || -1 < _inbuf.IndexOf('}') || _inbuf == "") {
					continue;
				} else if (-1 < _inbuf.IndexOf('=')) {
					var _namevalBuf = _inbuf.Split(new char[] { '=' });
					// Only the text between the first and second "=" becomes the value; anything
					// after a second "=" is dropped.
					valName = _namevalBuf[0].Trim();
					val = _namevalBuf[1].Trim();
				} else {
					// A continuation line: the whole line is a value list for the current valName.
					val = _inbuf;
				}
				// valName has already been set at this point. A header such as "depth =" with its
				// values on later lines names the variable and is then skipped here.
				if (val == "") continue; // valが取得できなかったら、すっとばす

				// 末尾の,を削除し、;と"を削除する
				if (val.Substring(val.Length - 1) == ",") val = val.Substring(0, val.Length - 1);
				val = val.Replace(";", "");
				val = val.Replace( "\"", "" );
				val = val.Trim();

				switch (secNum) {
					case 1:	// dimensions:
						switch (valName) {
							case "lon":
								// On failure TryParse leaves the field at 0 and error 211 is
								// recorded. A 0 dimension then gives a zero-length array in the
								// data section.
								if (!int.TryParse(val, out cdl.dimensions.lon)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							case "lat":
								if (!int.TryParse(val, out cdl.dimensions.lat)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							case "time":
								if (!int.TryParse(val, out cdl.dimensions.time)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							case "nv":
								if (!int.TryParse(val, out cdl.dimensions.nv)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							case "ctime":
								if (!int.TryParse(val, out cdl.dimensions.ctime)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							case "depth_threshold":
								if (!int.TryParse(val, out cdl.dimensions.depth_threshold)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							case "depth_threshold50":
								if (!int.TryParse(val, out cdl.dimensions.depth_threshold50)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							case "meshcode_level":
								if (!int.TryParse(val, out cdl.dimensions.meshcode_level)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							case "strlen":
								if (!int.TryParse(val, out cdl.dimensions.strlen)) addError(cdlFilename, _line, 0, _inbuf, 211);
								break;
							default:
								break;
						}
						break;
					case 3: // global attributes:
						switch (valName) {
							// ncdump writes global attribute names with a leading ":", and the
							// cases match that exactly.
							case ":title":
								cdl.globalattributes.title = val;
								break;
							case ":Conventions":
								cdl.globalattributes.Conventions = val;
								break;
							case ":institution":
								cdl.globalattributes.institution = val;
								break;
							case ":history":
								cdl.globalattributes.history = val;
								break;
							case ":source":
								cdl.globalattributes.source = val;
								break;
							case ":references":
								cdl.globalattributes.references = val;
								break;
							case ":breakpoint_id":
								cdl.globalattributes.breakpoint_id= val;
								break;
							case ":breakpoint_position_center_lat":
								cdl.globalattributes.breakpoint_position_center_lat = val;
								break;
							case ":breakpoint_position_center_lon":
								cdl.globalattributes.breakpoint_position_center_lon = val;
								break;
							case ":breakpoint_position_name":
								cdl.globalattributes.breakpoint_position_name = val;
								break;
							case ":breakpoint_waterlevelobservatory_name":
								cdl.globalattributes.breakpoint_waterlevelobservatory_name = val;
								break;
							case ":breakpoint_waterlevelobservatory_office_code":
								cdl.globalattributes.breakpoint_waterlevelobservatory_office_code = val;
								break;
							case ":breakpoint_waterlevelobservatory_code":
								cdl.globalattributes.breakpoint_waterlevelobservatory_code = val;
								break;
							case ":breakpoint_waterlevelobservatory_river_name":
								cdl.globalattributes.breakpoint_waterlevelobservatory_river_name = val;
								break;
							default:
								break;
						}
						break;
					case 4: // data:
						break;
					default:
						continue;
				}

				// Only data-section lines reach the array filling below.
				if (secNum != 4) continue;

				switch (valName) {
					case "lon":
						// 初めてのlonのとき配列作成
						if (cdl.maindata.lon == null) {
							cdl.maindata.lon = new double[cdl.dimensions.lon];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var vallon = val.Split(new char[] { ',' });
						for (int i = 0; i < vallon.Length; i++) {
							// cdlNum[0] is the running index into the 1-D array, continuing from
							// earlier lines of the same variable.
							if (!double.TryParse(vallon[i], out cdl.maindata.lon[cdlNum[0]])) addError(cdlFilename, _line, i, _inbuf, 210);
							cdlNum[0]++;
						}
						break;
					case "lat":
						// 初めてのlatのとき配列作成
						if (cdl.maindata.lat == null) {
							cdl.maindata.lat = new double[cdl.dimensions.lat];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var vallat = val.Split(new char[] { ',' });
						for (int i = 0; i < vallat.Length; i++) {
							if (!double.TryParse(vallat[i], out cdl.maindata.lat[cdlNum[0]])) addError(cdlFilename, _line, i, _inbuf, 210);
							cdlNum[0]++;
						}
						break;
					case "time":
						// 初めてのtimeのとき配列作成
						if (cdl.maindata.time == null) {
							cdl.maindata.time = new int[cdl.dimensions.time];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var valtime = val.Split(new char[] { ',' });
						for (int i = 0; i < valtime.Length; i++) {
							if(!int.TryParse(valtime[i], out cdl.maindata.time[cdlNum[0]])) addError(cdlFilename, _line, i, _inbuf, 211);
							cdlNum[0]++;
						}
						break;
					case "depth":
						// 初めてのdepthのとき配列作成
						if (cdl.maindata.depth == null) {
							// Indexed [time, lat, lon]. The values arrive with lon varying
							// fastest, so the cursor carries lon into lat and lat into time.
							cdl.maindata.depth = new double[cdl.dimensions.time, cdl.dimensions.lat, cdl.dimensions.lon];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var valdepth = val.Split(new char[] { ',' });
						for (int i = 0; i < valdepth.Length; i++) {
							if(!double.TryParse(valdepth[i], out cdl.maindata.depth[cdlNum[0], cdlNum[1], cdlNum[2]])) addError(cdlFilename, _line, i, _inbuf, 210);
							cdlNum[2]++;
							// With lon=3 and lat=2, the 6th value goes to [0,1,2], and the cursor
							// then wraps to [1,0,0].
							if (cdl.dimensions.lon <= cdlNum[2]) {
								cdlNum[2] = 0;
								cdlNum[1]++;
							}
							if (cdl.dimensions.lat <= cdlNum[1]) {
								cdlNum[1] = 0;
								cdlNum[0]++;
							}
						}
						break;
					case "speed":
						// 初めてのspeedのとき配列作成
						if (cdl.maindata.speed == null) {
							cdl.maindata.speed = new double[cdl.dimensions.time, cdl.dimensions.lat, cdl.dimensions.lon];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var valspeed = val.Split(new char[] { ',' });
						for (int i = 0; i < valspeed.Length; i++) {
							if(!double.TryParse(valspeed[i], out cdl.maindata.speed[cdlNum[0], cdlNum[1], cdlNum[2]])) addError(cdlFilename, _line, i, _inbuf, 210);
							cdlNum[2]++;
							if (cdl.dimensions.lon <= cdlNum[2]) {
								cdlNum[2] = 0;
								cdlNum[1]++;
							}
							if (cdl.dimensions.lat <= cdlNum[1]) {
								cdlNum[1] = 0;
								cdlNum[0]++;
							}
						}
						break;
					case "depthMax":
						// 初めてのdepthMaxのとき配列作成
						if (cdl.maindata.depthMax == null) {
							// 2-D arrays use cdlNum[0] as lat and cdlNum[1] as lon.
							cdl.maindata.depthMax = new double[cdl.dimensions.lat, cdl.dimensions.lon];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var valdepthMax = val.Split(new char[] { ',' });
						for (int i = 0; i < valdepthMax.Length; i++) {
							if(!double.TryParse(valdepthMax[i], out cdl.maindata.depthMax[cdlNum[0], cdlNum[1]])) addError(cdlFilename, _line, i, _inbuf, 210);
							cdlNum[1]++;
							if (cdl.dimensions.lon <= cdlNum[1]) {
								cdlNum[1] = 0;
								cdlNum[0]++;
							}
						}
						break;
					case "speedMax":
						// 初めてのspeedMaxのとき配列作成
						if (cdl.maindata.speedMax == null) {
							cdl.maindata.speedMax = new double[cdl.dimensions.lat, cdl.dimensions.lon];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var valspeedMax = val.Split(new char[] { ',' });
						for (int i = 0; i < valspeedMax.Length; i++) {
							if(!double.TryParse(valspeedMax[i], out cdl.maindata.speedMax[cdlNum[0], cdlNum[1]])) addError(cdlFilename, _line, i, _inbuf, 210);
							cdlNum[1]++;
							if (cdl.dimensions.lon <= cdlNum[1]) {
								cdlNum[1] = 0;
								cdlNum[0]++;
							}
						}
						break;
					case "glev":
						// 初めてのglevのとき配列作成
						if (cdl.maindata.glev == null) {
							cdl.maindata.glev = new double[cdl.dimensions.lat, cdl.dimensions.lon];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var valglev = val.Split(new char[] { ',' });
						for (int i = 0; i < valglev.Length; i++) {
							if(!double.TryParse(valglev[i], out cdl.maindata.glev[cdlNum[0], cdlNum[1]])) addError(cdlFilename, _line, i, _inbuf, 210);
							cdlNum[1]++;
							if (cdl.dimensions.lon <= cdlNum[1]) {
								cdlNum[1] = 0;
								cdlNum[0]++;
							}
						}
						break;
					case "meshcode":
						// 初めてのmeshcodeのとき配列作成
						if (cdl.maindata.meshcode == null) {
							// meshcode is stored as lat×lon, but its values come as successive
							// lat×lon slices counted by cdlNum[0]. The slices are joined into one
							// number per cell.
							cdl.maindata.meshcode = new long[cdl.dimensions.lat, cdl.dimensions.lon];
							cdlNum = new int[] { 0, 0, 0 };
						}
						var valmeshcode = val.Split(new char[] { ',' });
						for (int i = 0; i < valmeshcode.Length; i++) {
							long meshcodeBuf;
							// On a parse failure meshcodeBuf is 0 and is still stored or added
							// below.
							if(!long.TryParse(valmeshcode[i], out meshcodeBuf)) addError(cdlFilename, _line, i, _inbuf, 211);
							if (cdlNum[0] == 0) {
								cdl.maindata.meshcode[cdlNum[1], cdlNum[2]] = meshcodeBuf;
							} else {
								// 5桁分シフトして加算
								cdl.maindata.meshcode[cdlNum[1], cdlNum[2]] = (cdl.maindata.meshcode[cdlNum[1], cdlNum[2]] * 100000) + meshcodeBuf;
							}
							cdlNum[2]++;
							if (cdl.dimensions.lon <= cdlNum[2]) {
								cdlNum[2] = 0;
								cdlNum[1]++;
							}
							if (cdl.dimensions.lat <= cdlNum[1]) {
								cdlNum[1] = 0;
								cdlNum[0]++;
							}
						}
						break;
					default:
						continue;
				}
			}
			sr.Close();

			return cdl;
		}

		private static bool isFileNameComponent(string name) {
			// Null or empty passes. "." and ".." are rejected. Otherwise the name must contain
			// none of the platform's invalid file-name characters, and the directory separator is
			// among those.
			if (string.IsNullOrEmpty(name)) return true;
			if (name == "." || name == "..") return false;
			return name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// Maps a numeric code to its message and records it. Any unknown code gets the generic
		/// message.
		/// </summary>
		private void addError(string errfile, int line, int column, string data, int errorcode) {
			var _errstr = "";
			switch (errorcode) {
				case 100:
					_errstr = "要素数が異なります。";
					break;
				case 200:
					_errstr = "不正な値です。";
					break;
				case 210:
					_errstr = "実数[999.999999]形式で入力してください。";
					break;
				case 211:
					_errstr = "整数[9]形式で入力してください。";
					break;
				case 900:
					_errstr = "ファイルが存在しません。";
					break;
				default:
					_errstr = "エラー";
					break;
			}
			addError( errfile, line, column, data, _errstr );
		}

		private void addError( string errfile, int line, int column, string data, string errmessage ) {
			// Builds the entry and fills it through Last(). The column is the index of the failing
			// value within the line.
			getCdlReadError.Add( new CdlReadError() );

			getCdlReadError.Last().ErrorFile = errfile;
			getCdlReadError.Last().ErrorLine = line;
			getCdlReadError.Last().ErrorColumn = column;
			getCdlReadError.Last().ErrorMessage = errmessage;
			getCdlReadError.Last().ErrorData = data;
		}
	}

	/// <summary>
	/// The constructor creates all three parts, so readCDL can assign their fields directly.
	/// </summary>
	public class CDLData {
		public cdlDimensions dimensions;
		public cdlGlobalAttributes globalattributes;
		public cdlMainData maindata;

		public CDLData() {
			dimensions = new cdlDimensions();
			globalattributes = new cdlGlobalAttributes();
			maindata = new cdlMainData();
		}
	}
	/// <summary>
	/// Sizes read from the dimensions section. They stay 0 when absent or unparsable.
	/// </summary>
	public class cdlDimensions {
		public int lon;
		public int lat;
		public int time;
		public int nv;
		public int ctime;
		public int depth_threshold;
		public int depth_threshold50;
		public int meshcode_level;
		public int strlen;
	}
	public class cdlGlobalAttributes {
		public string title;
		public string Conventions;
		public string institution;
		public string history;
		public string source;
		public string references;
		public string breakpoint_id;
		public string breakpoint_position_center_lat;
		public string breakpoint_position_center_lon;
		public string breakpoint_position_name;
		public string breakpoint_waterlevelobservatory_name;
		public string breakpoint_waterlevelobservatory_office_code;
		public string breakpoint_waterlevelobservatory_code;
		public string breakpoint_waterlevelobservatory_river_name;
	}
	/// <summary>
	/// Each array stays null until the first data line for it arrives. The 3-D arrays are [time,
	/// lat, lon] and the 2-D arrays are [lat, lon].
	/// </summary>
	public class cdlMainData {
		public double[] lon;
		public double[] lat;
		public int[] time;
		public double[,,] depth;
		public double[,,] speed;
		public double[,] depthMax;
		public double[,] speedMax;
		public double[,] glev;
		public Int64[,] meshcode;
	}
}
