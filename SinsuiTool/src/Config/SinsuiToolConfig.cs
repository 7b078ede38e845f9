/*
 * Loads the tool's settings into a static instance: log level, legend CSV paths, legend colour
 * bands and the KML image size, each read from application settings with a built-in fallback. Load
 * must run before Instance is used, and it sets up the log first because legend loading writes
 * warnings through it. Each legend CSV line holds R,G,B,A and a threshold, where min and max stand
 * for the lowest and highest double. A missing CSV is written out from the defaults, and any bad
 * line makes that legend type fall back to its defaults.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

using LoggerLib;
using SinsuiTool.Utility;

namespace SinsuiTool.Config
{
    /// <summary>
    /// One colour band: a colour and the threshold value at which the band starts.
    /// </summary>
    public class Legend
    {
        public const string MinValueKey = "min";
        public const string MaxValueKey = "max";
        /// <summary>
        /// Sentinels for the open-ended bands; ToString and LoadLegend swap them with the min and
        /// max keys, so exact equality checks on them hold.
        /// </summary>
        public const double MinValue = double.MinValue;
        public const double MaxValue = double.MaxValue;

        public System.Drawing.Color LegendColor { get; set; }
        public double Value { get; set; }

        /// <summary>
        /// Arguments come in R,G,B,A order but FromArgb takes alpha first, so they are reordered
        /// here; for example Legend(230, 255, 102, 255, 0) is opaque with R=230, G=255, B=102.
        /// </summary>
        public Legend(byte r, byte g, byte b, byte a, double val)
        {
            this.LegendColor = System.Drawing.Color.FromArgb(a, r, g, b);
            this.Value = val;
        }

        /// <summary>
        /// Produces one CSV line in the exact layout LoadLegend reads, so SaveLegend output loads
        /// back unchanged.
        /// </summary>
        public override string ToString()
        {
            double val = this.Value;
            string valStr = string.Empty;

            if (val == Legend.MaxValue)
            {
                valStr = Legend.MaxValueKey;
            }
            else if (val == Legend.MinValue)
            {
                valStr = Legend.MinValueKey;
            }
            else
            {
                // Formatted with the current culture, which is the same culture double.TryParse
                // uses when the line is read back.
                valStr = val.ToString();
            }
            return string.Format("{0},{1},{2},{3},{4}",
                this.LegendColor.R,
                this.LegendColor.G,
                this.LegendColor.B,
                this.LegendColor.A,
                valStr);
        }

    }

    /// <summary>
    /// Singleton reached through Instance; only Load builds it, since the constructor is private.
    /// </summary>
    public class SinsuiToolConfig
    {
        /// <summary>
        /// 凡例CSVのデフォルト配置フォルダ
        /// </summary>
        private const string LegendCsvFolder = @"C:\ProgramData\SinsuiTool\legend";
        /// <summary>
        /// Code page 932, used for both reading and writing the legend CSVs so that saved defaults
        /// read back the same.
        /// </summary>
        private static readonly Encoding SjisEnc = Encoding.GetEncoding(932);

        /// <summary>
        /// Null until Load runs; each call to Load replaces it with a new instance.
        /// </summary>
        internal static SinsuiToolConfig Instance { get; private set; }

        /// <summary>
        /// 凡例CSVのファイルパスリスト
        /// </summary>
        internal Dictionary<LegendType, string> LegendCsvPaths { get; set; }

        /// <summary>
        /// 各種凡例内容
        /// </summary>
        internal Dictionary<LegendType, List<Legend>> Legends { get; set; }

		/// <summary>
		/// Kmlフォルダ内に生成したGISデータ画像サイズ
		/// </summary>
		internal int KmlImageSize { get; set; } = 5000;


		private SinsuiToolConfig()
        {
            
        }

		/// <summary>
		/// 設定情報を読み込む
		/// </summary>
		public static void Load(string folderPath)
		{
			// The order matters: Logger must exist before LoadLegends logs warnings, and
			// LegendCsvPaths must be filled before LoadLegends indexes it by type.
			Instance = new SinsuiToolConfig();

			//ログレベル
			LogWriter.Init(GetLogLevel());

			//凡例CSVファイルのパスを取得する
			Instance.LegendCsvPaths = GetLegendCsvPaths();

			//凡例を読み込む
			Instance.Legends = LoadLegends(Instance.LegendCsvPaths);

			//出力するkmlフォルダ内のGISデータのサイズ
			Instance.KmlImageSize = GetKmlImageSize();
		}

        /// <summary>
        /// ログレベルを取得する
        /// </summary>
        /// <returns></returns>
        private static LogLevel GetLogLevel()
        {
            //ログ出力レベル
            string levelStr = GetSettingString("LogLevel", string.Empty);

            // Compares names without regard to case, so a setting of warn matches a level named
            // Warn.
            foreach (var item in Logger.LogLevels)
            {
                if (item.ToString().ToUpper() == levelStr.ToUpper())
                {
                    return item;
                }
            }

            // An empty or unknown setting ends here with the enum's zero value.
            return default(LogLevel);
        }

        /// <summary>
        /// 凡例CSVファイルのパスを取得する
        /// </summary>
        /// <returns></returns>
        private static Dictionary<LegendType, string> GetLegendCsvPaths()
        {
            // Builds one entry for each of the four legend types, taken from its own app setting
            // or else from a fixed file name under LegendCsvFolder.
            var dict = new Dictionary<LegendType, string>();

            string floodDepth = GetSettingString("LegendCsvFloodDepthPath",
                Path.Combine(LegendCsvFolder, @"legend_flooddepth.csv"));
            // GetFullPath resolves a relative setting against the current working directory.
            dict.Add(LegendType.FloodDepth, Path.GetFullPath(floodDepth));

            string flowSpeed = GetSettingString("LegendCsvFlowSpeedPath",
                Path.Combine(LegendCsvFolder, @"legend_flowspeed.csv"));
            dict.Add(LegendType.FlowSpeed, Path.GetFullPath(flowSpeed));

            string floodTime = GetSettingString("LegendCsvFloodTimePath",
                Path.Combine(LegendCsvFolder, @"legend_floodtime.csv"));
            dict.Add(LegendType.FloodTime, Path.GetFullPath(floodTime));

            string dzone = GetSettingString("LegendCsvDzonePath",
                Path.Combine(LegendCsvFolder, @"legend_dzone.csv"));
            dict.Add(LegendType.Dzone, Path.GetFullPath(dzone));

            return dict;
        }

        /// <summary>
        /// 凡例CSVファイルの内容を読み込む
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        private static Dictionary<LegendType, List<Legend>> LoadLegends(Dictionary<LegendType, string> paths)
        {
            // Each type gets a built-in default list that begins with a transparent MinValue band,
            // which catches every value below the first real threshold. The defaults are already
            // in ascending order, the order the drawers rely on.
            var dict = new Dictionary<LegendType, List<Legend>>();

            List<Legend> floodDepthLegend = LoadLegend(paths[LegendType.FloodDepth],
                new List<Legend>
                {
                    new Legend(0, 0, 0, 0, Legend.MinValue),
                    new Legend(230, 255, 102, 255, 0),
                    new Legend(153, 255, 255, 255, 0.5),
                    new Legend(230, 166, 255, 255, 3),
                    new Legend(153, 64, 255, 255, 5)
                });
            dict.Add(LegendType.FloodDepth, floodDepthLegend);

            List<Legend> flowSpeedLegend = LoadLegend(paths[LegendType.FlowSpeed],
                new List<Legend>
                {
                    new Legend(0, 0, 0, 0, Legend.MinValue),
                    new Legend(0, 0, 159, 255, 0.01),
                    new Legend(0, 136, 255, 255, 0.5),
                    new Legend(127, 255, 255, 255, 1),
                    new Legend(255, 255, 127, 255, 1.5),
                    new Legend(255, 127, 127, 255, 2),
                    new Legend(255, 0, 0, 255, 2.5),
                    new Legend(255, 0, 255, 255, 3)
                });
            dict.Add(LegendType.FlowSpeed, flowSpeedLegend);

            List<Legend> floodTimeLegend = LoadLegend(paths[LegendType.FloodTime],
                new List<Legend>
                {
                    new Legend(0, 0, 0, 0, Legend.MinValue),
                    new Legend(160, 210, 255, 255, 1),
                    new Legend(0, 65, 255, 255, 720),
                    new Legend(250, 245, 0, 255, 1440),
                    new Legend(255, 153, 0, 255, 4320),
                    new Legend(255, 40, 0, 255, 10080),
                    new Legend(180, 0, 104, 255, 20160)
                });
            dict.Add(LegendType.FloodTime, floodTimeLegend);

            List<Legend> dzoneLegend = LoadLegend(paths[LegendType.Dzone],
                new List<Legend>
                {
                    new Legend(0, 0, 0, 0, Legend.MinValue),
                    new Legend(0, 0, 0, 0, 0),
                    new Legend(255, 127, 127, 255, 1),
                    new Legend(255, 63, 63, 255, 2),
                    new Legend(255, 0, 0, 255, 3),
                    new Legend(0, 0, 0, 0, 4)
                });
            dict.Add(LegendType.Dzone, dzoneLegend);

            return dict;
        }

        /// <summary>
        /// 凡例CSVファイルの内容を読み込む
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="defaultLegend"></param>
        /// <returns></returns>
        private static List<Legend> LoadLegend(string filePath, List<Legend> defaultLegend)
        {
            //ファイルが存在しない場合
            if (!File.Exists(filePath))
            {
                // Writes the defaults to the missing path, so later loads read them from the file;
                // an I/O exception here passes out through Load.
                SaveLegend(filePath, defaultLegend);
				LogWriter.Log.Write(LogLevel.Warn, $"use default value. because file is not exist.({filePath})");
				return defaultLegend;
            }

            List<Legend> legends = new List<Legend>();
            string[] lines = File.ReadAllLines(filePath, SjisEnc);
            // One bad line throws away the whole file and returns the defaults; an empty line
            // counts as bad because it splits into a single column. An empty file gives no lines
            // and so an empty list.
            foreach (string line in lines)
            {
                string[] strs = line.Split(',').Select(c => c.Trim()).ToArray();

                //カンマ区切りの数
                if (strs.Length != 5)
                {
					LogWriter.Log.Write(LogLevel.Warn, $"use default value. because column count incorrect.({filePath})");
					return defaultLegend;
                }

                // Columns 0 to 3 become R, G, B and A; each must be an integer from 0 to 255, so
                // 300 or -1 gives null.
                byte?[] rgb = strs.Where((c, index) => index <= 3).Select(c => GetRgba(c)).ToArray();
                if (rgb.Any(c => !c.HasValue))
                {
					LogWriter.Log.Write(LogLevel.Warn, $"use default value. because rgba value is out of range.({filePath})");
					return defaultLegend;
                }

                //数値としてチェックしたいので文字列か取得して数値化
                string valStr = strs[4];
                double val;

                if (string.IsNullOrEmpty(valStr))
                {
					LogWriter.Log.Write(LogLevel.Warn, $"use default value. because value is not exist.({filePath})");
					return defaultLegend;
                }

                // min and max match without regard to case; any other text must parse as a number.
                if (Legend.MinValueKey.ToLower().Equals(valStr.ToLower()))
                {
                    val = Legend.MinValue;
                }
                else if (Legend.MaxValueKey.ToLower().Equals(valStr.ToLower()))
                {
                    val = Legend.MaxValue;
                }
                else if (!double.TryParse(valStr, out val))
                {
					LogWriter.Log.Write(LogLevel.Warn, $"use default value. because value is not numeric.({filePath})");
					return defaultLegend;
                }

                var legend = new Legend(rgb[0].Value, rgb[1].Value, rgb[2].Value, rgb[3].Value, val);
                legends.Add(legend);
            }

            // Sorted ascending because the drawers take the last band whose threshold fits the
            // value; OrderBy is stable, so equal thresholds keep their file order.
            return legends.OrderBy(l => l.Value).ToList();
        }

        /// <summary>
        /// 凡例CSVファイルに内容を保存する
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="legends"></param>
        private static void SaveLegend(string filePath, List<Legend> legends)
        {
            // Creates the folder first, since StreamWriter does not create missing directories.
            string folderPath = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // append is false, so an existing file is overwritten.
            using (StreamWriter writer = new StreamWriter(filePath, false, SjisEnc))
            {
                foreach (Legend legend in legends)
                {
                    writer.WriteLine(legend);
                }
            }
        }

        /// <summary>
        /// 上下限を除いた各種凡例を取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<Legend> GetLegendsWithoutEnds(LegendType type)
        {
            // Drops the sentinel bands; for the default flood depth legend this leaves the
            // thresholds 0, 0.5, 3 and 5. Load must have run first.
            return this.Legends[type].Where(l => l.Value != Legend.MinValue && l.Value != Legend.MaxValue).ToList();
        }

        /// <summary>
        /// Kmlフォルダ内に生成するGISデータ画像サイズを取得する
        /// <para>デフォルトは5000</para>
        /// </summary>
        /// <returns></returns>
        private static int GetKmlImageSize()
        {
            // The fallback matches the property initialiser, so a missing or non-integer setting
            // gives 5000.
            return GetSettingInt("KmlImageSize", 5000);
        }

		/// <summary>
		/// 文字列のアプリケーション設定値を取得する
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		private static string GetSettingString(string name, string defaultValue)
		{
			// AppSettings returns null for a missing key, and an empty value is treated the same
			// way.
			string strValue = ConfigurationManager.AppSettings[name];

			if (string.IsNullOrEmpty(strValue))
			{
				return defaultValue;
			}

			return strValue;
		}

		/// <summary>
		/// 整数のアプリケーション設定値を取得する
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		private static int GetSettingInt(string name, int defaultValue)
		{
			string strValue = ConfigurationManager.AppSettings[name];

			if (string.IsNullOrEmpty(strValue))
			{
				return defaultValue;
			}

			int intValue;
			// Text that is not an integer, such as 5000px, falls back; there is no range check, so
			// 0 or negative values pass through.
			if (!int.TryParse(strValue, out intValue))
			{
				return defaultValue;
			}

			return intValue;
		}

		/// <summary>
		/// RGBA値を取得する
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static Nullable<byte> GetRgba(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return null;
			}

			byte byteVal;
			// byte.TryParse rejects anything outside 0 to 255 as well as non-integer text.
			if (!byte.TryParse(value, out byteVal))
			{
				return null;
			}

			return byteVal;
		}


    }
    
}
