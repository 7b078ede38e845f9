/*
 * Picks the concrete DataManager for a folder path by asking each family's detector in a fixed
 * order and returning the first one that accepts it. The order is river data, dZone, Kensaku,
 * maximum-value, then breakpoint. Each private helper applies the requested FileType: NetCDF
 * requests skip the CSV-only dZone and Kensaku checks, CSV requests skip the NetCDF managers, and
 * Auto tries CSV before NetCDF. When no detector accepts the path the result is null, so callers
 * must handle a null manager.
 */
using SinsuiTool.Common;

namespace SinsuiTool.BuisinessLogic
{
    class DataManagerFactory
    {
        /// <summary>
        /// Order decides the outcome when a path passes more than one detector: the earlier family
        /// wins. A path that passes none, or passes only for another FileType, gives null.
        /// </summary>
        public static DataManager Factory(string path, FileType targetFileType)
        {
            // River data is checked first, so a path accepted both as river data and as another
            // kind is treated as river data.
            var dataManager = KasenCodeFactory(path, targetFileType);
            if (dataManager != null)
            {
                return dataManager;
            }

            dataManager = DzoneFactory(path, targetFileType);
            if (dataManager != null)
            {
                return dataManager;
            }

            dataManager = KensakuFactory(path, targetFileType);
            if (dataManager != null)
            {
                return dataManager;
            }

            dataManager = MaxAllFactory(path, targetFileType);
            if (dataManager != null)
            {
                return dataManager;
            }
            dataManager = BreakpointFactory(path, targetFileType);
            if (dataManager != null)
            {
                return dataManager;
            }

            // Reached when every helper rejected the path for the requested type, e.g. a NetCDF
            // request for a folder that holds only dZone CSV data.
            return null;
        }

        /// <summary>
        /// 河川データ用のDataManager生成処理
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static DataManager KasenCodeFactory(string path, FileType targetFileType)
        {

            // With Auto, the CSV form is tried first, so a folder that satisfies both checks
            // always gets the CSV manager. Any other FileType value yields null.
            switch (targetFileType)
            {
                case FileType.Auto:
                    if (CsvKasenCodeManager.IsKasenCode(path))
                    {
                        return new CsvKasenCodeManager(path);
                    }
                    else if (NcKasenCodeManager.IsKasenCode(path))
                    {
                        return new NcKasenCodeManager(path);
                    }
                    break;
                // With CSV, the NetCDF detector is never consulted, even if that form is also
                // present in the folder.
                case FileType.CSV:
                    if (CsvKasenCodeManager.IsKasenCode(path))
                    {
                        return new CsvKasenCodeManager(path);
                    }
                    break;
                // With NetCDF, a folder that passes only the CSV check is rejected here and the
                // factory moves on to the next family.
                case FileType.NetCDF:
                    if (NcKasenCodeManager.IsKasenCode(path))
                    {
                        return new NcKasenCodeManager(path);
                    }
                    break;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// dZone用のDataManager生成処理
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static DataManager DzoneFactory(string path, FileType targetFileType)
        {
            // dZone data only exists as CSV here, so a NetCDF-only request never matches; Auto and
            // CSV fall through to the CSV check.
            if (targetFileType == FileType.NetCDF)
            {
                return null;
            }
            // The guard above is an equality test, so every FileType other than NetCDF reaches
            // this check, including values that the switch-based helpers drop in their default
            // branch.
            if (CsvDzoneManager.IsDzone(path))
            {
                return new CsvDzoneManager(path);
            }

            return null;
        }

        /// <summary>
        /// Kensaku用のDataManager生成処理
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static DataManager KensakuFactory(string path, FileType targetFileType)
        {
            // Only NetCDF is excluded. As in the dZone helper, every other FileType value goes on
            // to the CSV detector.
            if (targetFileType == FileType.NetCDF)
            {
                return null;
            }
            if (CsvKensakuManager.IsKensaku(path))
            {
                return new CsvKensakuManager(path);
            }

            return null;
        }

        /// <summary>
        /// MaxAll用のDataManager生成処理
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static DataManager MaxAllFactory(string path, FileType targetFileType)
        {
            // With Auto, the CSV check runs first and wins when both forms are present.
            switch (targetFileType)
            {
                case FileType.Auto:
                    if (CsvMaxAllManager.IsMaxAll(path))
                    {
                        return new CsvMaxAllManager(path);
                    }
                    else if (NcMaxAllManager.IsMaxAll(path))
                    {
                        return new NcMaxAllManager(path);
                    }
                    break;
                // With CSV, only the CSV maximum-value form is considered.
                case FileType.CSV:
                    if (CsvMaxAllManager.IsMaxAll(path))
                    {
                        return new CsvMaxAllManager(path);
                    }
                    break;
                // With NetCDF, only the NetCDF form is considered. This is the same detector
                // NcKasenCodeManager applies to a river root's MAXALL subfolder.
                case FileType.NetCDF:
                    if (NcMaxAllManager.IsMaxAll(path))
                    {
                        return new NcMaxAllManager(path);
                    }
                    break;
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// BreakPoint用のDataManager生成処理
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static DataManager BreakpointFactory(string path, FileType targetFileType)
        {
            // Breakpoint folders are tried last, after river and maximum-value folders; with Auto
            // the CSV check runs before the NetCDF one.
            switch (targetFileType)
            {
                case FileType.Auto:
                    if (CsvBreakPointManager.IsBreakPoint(path))
                    {
                        return new CsvBreakPointManager(path);
                    }
                    else if (NcBreakPointManager.IsBreakPoint(path))
                    {
                        return new NcBreakPointManager(path);
                    }
                    break;
                case FileType.CSV:
                    if (CsvBreakPointManager.IsBreakPoint(path))
                    {
                        return new CsvBreakPointManager(path);
                    }
                    break;
                // With NetCDF, a folder passes only if its name matches the breakpoint pattern and
                // its own breakpoint file exists.
                case FileType.NetCDF:
                    if (NcBreakPointManager.IsBreakPoint(path))
                    {
                        return new NcBreakPointManager(path);
                    }
                    break;
                default:
                    break;
            }

            return null;
        }
    }
}
