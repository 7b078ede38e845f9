/*
 * Saves and loads contour groups as delimited text. A one-column line starts a group with its
 * value, and each three-column line after it adds a point (value, longitude, latitude) to the
 * latest group. Load reads back what Save writes and rejects the whole file on the first line that
 * breaks this shape.
 */
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Entities.Contour;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Files
{
    /// <summary>
    /// コンターファイルクラス
    /// 1列の行で線を開始(値)、3列の行で点を追加(値,経度,緯度)。csv2map_lib の ContourReader が読む形式
    /// </summary>
    internal class CsvContourFile : CsvFile
    {
        public CsvContourFile(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// コンターを保存する
        /// </summary>
        public static void Save(string path, List<ContourGroupEntity> groups)
        {
            // Creates the output folder first, so a new path can be written. Any existing file is
            // overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var writer = new StreamWriter(path, false, Enc))
            {
                foreach (var group in groups)
                {
                    // The group value goes alone on its line, which Load reads as the start of a
                    // new group.
                    writer.WriteLine(group.GroupValue);
                    foreach (var item in group.Items)
                    {
                        writer.WriteLine(string.Join(Delimiter.ToString(), item.Value, item.Coordinate.Lon, item.Coordinate.Lat));
                    }
                }
            }
        }

        /// <summary>
        /// コンターを読み込む。形式が不正な場合はnull
        /// </summary>
        public static List<ContourGroupEntity> Load(string path)
        {
            var groups = new List<ContourGroupEntity>();
            foreach (var line in File.ReadAllLines(path, Enc))
            {
                var cols = GetColumns(line);
                double[] values = new double[cols.Length];
                // Every column must parse as a double. values is filled by index inside the
                // Select, and one non-numeric column makes the whole load return null rather than
                // a partial list.
                if (!cols.Select((c, i) => double.TryParse(c, out values[i])).All(ok => ok))
                {
                    return null;
                }
                if (cols.Length == 1)
                {
                    groups.Add(new ContourGroupEntity(values[0], new List<ContourItemEntity>()));
                }
                else if (cols.Length == 3 && groups.Any())
                {
                    // A point is added to the most recently started group.
                    groups.Last().Items.Add(new ContourItemEntity(values[0], new CoordinateEntity { Lon = values[1], Lat = values[2] }));
                }
                else
                {
                    // This rejects any other column count, and also a three-column line that comes
                    // before the first group line.
                    return null;
                }
            }
            // An empty file gives an empty list, not null.
            return groups;
        }
    }
}
