/*
 * Base for NetCDF managers, fixing TargetFileType to NetCDF for every subclass.
 */
using SinsuiTool.Common;

namespace SinsuiTool.BuisinessLogic
{
    abstract class NcDataManager : DataManager
    {
        public override FileType TargetFileType => FileType.NetCDF;

        public NcDataManager(string path)
            : base(path)
        {
        }
    }
}
