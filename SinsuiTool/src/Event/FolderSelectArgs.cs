/*
 * Carries a folder selection: the data manager, the kind of selection, the chosen data type and
 * the folder path.
 */
using System;
using System.Windows.Forms;

using SinsuiTool.BuisinessLogic;
using SinsuiTool.Common;

namespace SinsuiTool.Event
{
    public class FolderSelectArgs
    {
        public DataManager Manager { get; set; }
        public FolderSelectType Type { get; set; }

        public DataType SelectedDataType { get; set; }
        public string SelectedFolder { get; set; }
        
    }
}
