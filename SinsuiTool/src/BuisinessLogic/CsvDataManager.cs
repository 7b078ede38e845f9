/*
 * Shared base for CSV result-folder managers: it fixes the file type to CSV and adds a
 * metadata-check switch and a loader that subclasses can override.
 */
using csv2map_lib;
using SinsuiTool.BuisinessLogic.Convert;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Entities.Contour;
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;

namespace SinsuiTool.BuisinessLogic
{
    internal class CsvDataManager : DataManager
    {
        public override FileType TargetFileType
        {
            get
            {
                return FileType.CSV;
            }
        }

        public bool IsCheckMeta { get; set; } = true;

        public CsvDataManager(string path) : base(path)
        {
        }

        /// <summary>
        /// The base version returns null for every T, so callers get an entity only from an
        /// override.
        /// </summary>
        public virtual T LoadCsv<T>() where T : BaseEntity
        {
            return null;
        }
    }
}
